/*
 * Drives the in-app notifications page. OnAppearingCommand loads unread notifications from the
 * source chosen by DataSource. InitializeScreen turns that list into visibility flags, item view
 * models and the toolbar state. The mark commands write read state through InAppNotificationsBL
 * and then refresh the screen. Every command runs through Execute, which toggles CanExecute, shows
 * a loading dialog and reports errors through MessagingService.
 */
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Interfaces;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Acr.UserDialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class InAppNotificationsViewModel : BaseViewModel
    {
        #region Services
        private readonly MessagingService messagingService;
        private readonly InAppNotificationsBL inAppNotificationsBL;
        #endregion

        #region Private members
        /// <summary>
        /// The last list fetched by LoadUnreadAsync; mark-all-read iterates over it and then resets
        /// it to an empty list.
        /// </summary>
        private List<GetUnreadDTO> unreadDTO;
        private bool inAppNotificationsListIsVisible;
        private bool stackNoPendingIsVisible;
        private List<GetUnreadDTOViewModel> inAppNotificationsListItemsSource;
        private GetUnreadDTOViewModel inAppNotificationsListSelectedItem;
        #endregion

        #region Public properties

        public INavigation Navigation { get; set; }

        /// <summary>
        /// Where the notifications are read from: the signed-in user or the device's notification token.
        /// </summary>
        public EDataSource DataSource { get; set; }

        /// <summary>
        /// Adds (true) or removes (false) the "mark all read" toolbar item of the page.
        /// </summary>
        public Action<bool> ToolbarItemAdd { get; set; }

        /// <summary>
        /// Shared gate for the commands. Every change re-queries the CanExecute of the appearing
        /// and mark commands, so bound controls enable and disable together.
        /// </summary>
        private bool canExecute = true;
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                MarkReadCommand.ChangeCanExecute();
                MarkAllReadCommand.ChangeCanExecute();
            }
        }

        public bool InAppNotificationsListIsVisible
        {
            get { return inAppNotificationsListIsVisible; }
            set { SetProperty(ref inAppNotificationsListIsVisible, value); }
        }

        public bool StackNoPendingIsVisible
        {
            get { return stackNoPendingIsVisible; }
            set { SetProperty(ref stackNoPendingIsVisible, value); }
        }

        public List<GetUnreadDTOViewModel> InAppNotificationsListItemsSource
        {
            get { return inAppNotificationsListItemsSource; }
            set { SetProperty(ref inAppNotificationsListItemsSource, value); }
        }

        public GetUnreadDTOViewModel InAppNotificationsListSelectedItem
        {
            get { return inAppNotificationsListSelectedItem; }
            set
            {
                SetProperty(ref inAppNotificationsListSelectedItem, value);
                // Selecting an item that has a URL opens it in a modal web view; an item without a
                // URL only updates the property. The push is not awaited, and Navigation must be
                // set before any selection.
                if (value != null && value.HasUrl)
                    Navigation.PushModalAsync(new NavigationWebView(value.Url));
            }
        }

        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command MarkReadCommand { get; }
        public Command MarkAllReadCommand { get; }
        #endregion

        public InAppNotificationsViewModel(MessagingService _messagingService = null, InAppNotificationsBL _inAppNotificationsBL = null)
        {
            this.messagingService = _messagingService;
            this.inAppNotificationsBL = _inAppNotificationsBL;

            Title = AppResources.InAppNotificationsPage_Title;

            OnAppearingCommand = new Command(async () => await Execute(LoadUnreadAsync), () => CanExecute);
            OnDisappearingCommand = new Command(() => { });
            // The item arrives as the command parameter; enablement ignores the item and follows
            // CanExecute only.
            MarkReadCommand = new Command<GetUnreadDTOViewModel>(async (item) => await Execute(() => ExecuteMarkReadCommand(item)), (item) => CanExecute);
            MarkAllReadCommand = new Command(async () => await Execute(ExecuteMarkAllReadCommand), () => CanExecute);
        }

        #region Command methods

        /// <summary>
        /// Wraps every command body. The commands are disabled and a loading dialog is shown while
        /// the action runs. A RentariaException is shown as a message and any other exception as a
        /// warning. The finally block re-enables the commands even after a failure.
        /// </summary>
        private async Task Execute(Func<Task> action)
        {
            try
            {
                CanExecute = false;
                // Disposing the loading handle closes the dialog, including when the action
                // throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await action();
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteMarkReadCommand(GetUnreadDTOViewModel item)
        {
            await inAppNotificationsBL.MarkReadAsync(item.Id);
            // Reloads from the source instead of removing the item locally, so the list reflects
            // the stored state.
            await LoadUnreadAsync();
        }

        private async Task ExecuteMarkAllReadCommand()
        {
            bool performMark = await UserDialogs.Instance.ConfirmAsync(AppResources.InAppNotificationList_ConfirmMarkAllRead, AppResources.Alert_Warning, AppResources.Ok, AppResources.Alert_Cancel);
            // Marks each notification of the last loaded list one call at a time. If one call
            // throws, the remaining ones are skipped and the local list is not cleared.
            if (performMark && unreadDTO != null)
            {
                foreach (GetUnreadDTO item in unreadDTO)
                {
                    await inAppNotificationsBL.MarkReadAsync(item.Id);
                }
                // Clears locally without reloading, so the screen switches to the empty state and
                // the badge count is set to zero. The badge call is skipped when no IAppBadge is
                // registered.
                unreadDTO = new List<GetUnreadDTO>();
                InitializeScreen();
                DependencyService.Get<IAppBadge>()?.SetNumberPendingMessages(0);
            }
        }

        #endregion

        #region Private methods

        private async Task LoadUnreadAsync()
        {
            // For any other DataSource value, unreadDTO keeps its previous contents and the screen
            // is rebuilt from them.
            switch (DataSource)
            {
                case EDataSource.ReadFromUser:
                    unreadDTO = await inAppNotificationsBL.GetUnreadAsync();
                    break;
                case EDataSource.ReadFromToken:
                    unreadDTO = await inAppNotificationsBL.GetUnreadByTokenAsync(SessionData.NotificationToken);
                    break;
            }

            InitializeScreen();
        }

        private void InitializeScreen()
        {
            // Null and empty lists both show the empty state, and a null list also leaves the
            // items source null. The toolbar action is offered only for a non-empty list read from
            // the user, so token-based reads never get mark-all-read.
            bool isNullOrEmpty = unreadDTO == null || unreadDTO.Count == 0;

            InAppNotificationsListIsVisible = !isNullOrEmpty;
            StackNoPendingIsVisible = isNullOrEmpty;
            InAppNotificationsListItemsSource = unreadDTO?.Select(GetUnreadDTOViewModel.FromGetUnreadDTO).ToList();
            ToolbarItemAdd?.Invoke(!isNullOrEmpty && DataSource == EDataSource.ReadFromUser);
        }

        #endregion
    }
}
