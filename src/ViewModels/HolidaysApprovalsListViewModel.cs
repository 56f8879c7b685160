/*
 * Shows the holidays requests for which the logged-in user is the approver, filtered by year and
 * by status. On the first appearance of the page it fills the year picker with the previous,
 * current and next year. It fills the status picker with the status list plus an extra entry whose
 * value 99 means all statuses, then loads the requests through the business layer. Changing either
 * picker reloads the list. Choosing a request opens a detail page and subscribes to a message that
 * triggers one reload when the detail view model sends it. The CanExecute flag is shared: the
 * running operations clear it and restore it in finally, which disables the bound commands
 * meanwhile.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Both constructor dependencies default to null, but the load and error paths call them
    /// without a null check, so callers must supply them, and Navigation must be set before
    /// EditCommand or TapCommand runs.
    /// </summary>
    public class HolidaysApprovalsListViewModel : BaseViewModel
    {
        #region Private members
        /// <summary>
        /// Holds our messaging service
        /// </summary>
        private MessagingService messagingService;

        /// <summary>
        /// Holds our HolidaysRequestBL
        /// </summary>
        private HolidaysRequestBL holidaysRequestBL;

        /// <summary>
        /// Holds our GetHolidaysRequestDTO.
        /// </summary>
        private List<GetHolidaysRequestDTO> holidaysrequests;

        /// <summary>
        /// Holds our selected year.
        /// </summary>
        private int yearSelected;

        /// <summary>
        /// Holds our selected status.
        /// </summary>
        private EHolidaysRequestStatusModel statusSelected;

        /// <summary>
        /// Stays false after a successful first load so later appearances do nothing; the catch
        /// blocks set it back to true so the next appearance retries.
        /// </summary>
        private bool firstAppearing = true;

        /// <summary>
        /// Backing field of CanExecute, the busy flag read by the predicates of OnAppearingCommand,
        /// EditCommand and TapCommand.
        /// </summary>
        private bool canExecute = true;

        private ObservableCollection<int> pickerYearItemsSource;

        /// <summary>
        /// Nullable so the picker can have no selection; the setter only reloads for values greater
        /// than zero.
        /// </summary>
        private int? pickerYearSelectedItem;

        private ObservableCollection<EHolidaysRequestStatusModel> pickerStatusItemsSource;

        private EHolidaysRequestStatusModel pickerStatusSelectedItem;

        /// <summary>
        /// Always set together with holidaysApprovalsListIsVisible, so after a load one of the two
        /// is true and the other false.
        /// </summary>
        private bool stackNoHolidaysApprovalsIsVisible;

        private bool holidaysApprovalsListIsVisible = true;

        private ObservableCollection<GetHolidaysRequestDTO> holidaysApprovalsListItemsSource;
        #endregion

        #region Public properties
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Holds our can execute.
        /// </summary>
        public bool CanExecute
        {
            get => this.canExecute;
            set
            {
                // Raising ChangeCanExecute makes bound controls query the predicates again;
                // OnDisappearingCommand has no predicate, so it is not refreshed.
                this.SetProperty(ref this.canExecute, value);
                this.OnAppearingCommand.ChangeCanExecute();
                this.EditCommand.ChangeCanExecute();
                this.TapCommand.ChangeCanExecute();
            }
        }

        public ObservableCollection<int> PickerYearItemsSource
        {
            get => this.pickerYearItemsSource;
            set => this.SetProperty(ref this.pickerYearItemsSource, value);
        }

        public int? PickerYearSelectedItem
        {
            get => this.pickerYearSelectedItem;
            set
            {
                this.SetProperty(ref this.pickerYearSelectedItem, value);

                // A null value compares as false here, so clearing the picker does not reload.
                // ChangeYear also skips the reload when the value equals yearSelected.
                if (value > 0)
                {
                    this.ChangeYear();
                }
            }
        }

        public ObservableCollection<EHolidaysRequestStatusModel> PickerStatusItemsSource
        {
            get => this.pickerStatusItemsSource;
            set => this.SetProperty(ref this.pickerStatusItemsSource, value);
        }

        public EHolidaysRequestStatusModel PickerStatusSelectedItem
        {
            get => this.pickerStatusSelectedItem;
            set
            {
                this.SetProperty(ref this.pickerStatusSelectedItem, value);
                // ChangeStatus only reloads when the new item differs from statusSelected.
                if (value != null)
                {
                    this.ChangeStatus();
                }
            }
        }

        public bool StackNoHolidaysApprovalsIsVisible
        {
            get => this.stackNoHolidaysApprovalsIsVisible;
            set => this.SetProperty(ref this.stackNoHolidaysApprovalsIsVisible, value);
        }

        public bool HolidaysApprovalsListIsVisible
        {
            get => this.holidaysApprovalsListIsVisible;
            set => this.SetProperty(ref this.holidaysApprovalsListIsVisible, value);
        }

        public ObservableCollection<GetHolidaysRequestDTO> HolidaysApprovalsListItemsSource
        {
            get => this.holidaysApprovalsListItemsSource;
            set => this.SetProperty(ref this.holidaysApprovalsListItemsSource, value);
        }

        /// <summary>
        /// Holds our command to execute when the on appearing page event is raised.
        /// </summary>
        public Command OnAppearingCommand { get; }

        /// <summary>
        /// Holds our command to execute when the on disappearing page event is raised.
        /// </summary>
        public Command OnDisappearingCommand { get; }

        /// <summary>
        /// Holds our command to execute when the on OnEditCommand is raised.
        /// </summary>
        public Command EditCommand { get; }

        /// <summary>
        /// Holds our command to execute when the on OnTapCommand is raised.
        /// </summary>
        public Command TapCommand { get; }

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="HolidaysApprovalsListViewModel"/> class.
        /// </summary>
        public HolidaysApprovalsListViewModel(
            MessagingService _messagingService = null,
            HolidaysRequestBL _holidaysRequestBL = null)
        {
            this.messagingService = _messagingService;
            this.holidaysRequestBL = _holidaysRequestBL;

            this.Title = AppResources.HolidaysApprovalsListPage_Title;

            // OnAppearingCommand is blocked while CanExecute is false, so a repeated appearance
            // during a load does not start a second load.
            this.OnAppearingCommand = new Command(
                async () => await this.ExecuteOnAppearingCommand(),
                () => this.CanExecute);
            this.OnDisappearingCommand = new Command(
                () => this.ExecuteOnDisappearingCommand());

            // The command parameter is the request bound to the tapped or edited row and is handed
            // on to the detail page.
            this.EditCommand = new Command<GetHolidaysRequestDTO>(
                async (GetHolidaysRequestDTO holidaysRequest) => await this.ExecuteEditCommand(holidaysRequest),
                (GetHolidaysRequestDTO holidaysRequest) => this.CanExecute);
            this.TapCommand = new Command<GetHolidaysRequestDTO>(
                async (GetHolidaysRequestDTO holidaysRequest) => await this.ExecuteTapCommand(holidaysRequest),
                (GetHolidaysRequestDTO holidaysRequest) => this.CanExecute);
        }

        #region Private methods
        /// <summary>
        /// Executes the on appearing command.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            // Only the first appearance loads data. Afterwards the list is refreshed by the picker
            // setters or by the message handled in UpdateHolidaysRequest.
            if (!this.firstAppearing)
            {
                return;
            }

            this.firstAppearing = false;
            try
            {
                this.CanExecute = false;

                // The loading dialog is disposed by the using block, so it closes even when
                // LoadInitValues throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await this.LoadInitValues();
                }
            }
            catch (RentariaException exception)
            {
                // RentariaException is shown as a message and any other exception as a warning;
                // both paths re-arm firstAppearing first.
                this.firstAppearing = true;
                await this.messagingService.ShowMessageAsync(exception);
                return;
            }
            catch (Exception exception)
            {
                this.firstAppearing = true;
                await this.messagingService.ShowWarningAsync(exception);
                return;
            }
            finally
            {
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Executes the on disappearing command.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Opens the detail page for one request and arranges a single list reload when that page
        /// reports an update.
        /// </summary>
        private async Task ExecuteEditCommand(GetHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                this.CanExecute = false;

                // Unsubscribing before subscribing keeps at most one handler for this message,
                // even when the user opens several detail pages in turn.
                MessagingCenter.Unsubscribe<HolidaysApprovalsViewModel>(
                    this,
                    "HolidaysApprovals_UpdateHolidaysRequest");

                MessagingCenter.Subscribe<HolidaysApprovalsViewModel>(
                    this,
                    "HolidaysApprovals_UpdateHolidaysRequest",
                    async (HolidaysApprovalsViewModel obj) => await this.UpdateHolidaysRequest());

                // The detail view receives the selected request; its view model is expected to
                // send the message subscribed above.
                var holidaysApprovalsView = new HolidaysApprovalsView(holidaysRequest);
                await this.Navigation.PushAsync(holidaysApprovalsView);
            }
            catch (RentariaException exception)
            {
                await this.messagingService.ShowMessageAsync(exception);
                return;
            }
            catch (Exception exception)
            {
                await this.messagingService.ShowWarningAsync(exception);
                return;
            }
            finally
            {
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Delegates to ExecuteEditCommand. Its finally restores CanExecute before this method's
        /// finally sets it again.
        /// </summary>
        private async Task ExecuteTapCommand(GetHolidaysRequestDTO holidaysRequest)
        {
            try
            {
                this.CanExecute = false;

                await this.ExecuteEditCommand(holidaysRequest);
            }
            catch (RentariaException exception)
            {
                await this.messagingService.ShowMessageAsync(exception);
                return;
            }
            catch (Exception exception)
            {
                await this.messagingService.ShowWarningAsync(exception);
                return;
            }
            finally
            {
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Fills both pickers, then loads the requests. Exceptions are rethrown so
        /// ExecuteOnAppearingCommand can show them and re-arm firstAppearing.
        /// </summary>
        private async Task LoadInitValues()
        {
            try
            {
                // For current year Y the picker offers Y-1, Y and Y+1, in that order.
                var yearList = new List<int>
                {
                    DateTime.Today.AddYears(-1).Year,
                    DateTime.Today.Year,
                    DateTime.Today.AddYears(+1).Year
                };
                this.PickerYearItemsSource = new ObservableCollection<int>(yearList);
                // The assignment runs right to left: yearSelected becomes Y first, then the
                // property setter receives Y. ChangeYear therefore finds the two equal and does
                // not load a second time.
                this.PickerYearSelectedItem = this.yearSelected = DateTime.Today.Year;

                var statusList = EHolidaysRequestStatusExtension.ToList();
                // Value 99 marks the "all statuses" entry; LoadHolidaysRequests skips the status
                // filter when it is selected.
                statusList.Add(new EHolidaysRequestStatusModel
                {
                    Value = 99,
                    Text = AppResources.HolidaysApprovalsListPage_AllTheStatus
                });
                this.PickerStatusItemsSource =
                    new ObservableCollection<EHolidaysRequestStatusModel>(statusList);
                // The default selection is the Request status, and First throws if the list has no
                // such entry. As with the year, statusSelected is set before the setter runs, so
                // ChangeStatus sees the same object and skips its reload.
                this.PickerStatusSelectedItem = this.statusSelected = statusList.First(f => f.Value == (int)EHolidaysRequestStatus.Request);

                await this.LoadHolidaysRequests();
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private async Task LoadHolidaysRequests()
        {
            try
            {
                // The server returns all requests for the approver and year; the status filter is
                // applied here on the client, so every year or status change fetches again.
                this.holidaysrequests = await this.holidaysRequestBL.GetHolidaysRequestsByApproverAsync(SessionData.LoggedUser.Id, this.yearSelected);

                if (this.statusSelected.Value != 99)
                {
                    this.holidaysrequests = this.holidaysrequests
                        .Where(w => (int)w.RequestStatusId == this.statusSelected.Value)
                        .ToList();
                }

                // On an empty result the placeholder stack is shown and the list hidden.
                // HolidaysApprovalsListItemsSource keeps its previous items, which stay hidden
                // until a later non-empty load replaces them.
                if (this.holidaysrequests == null || this.holidaysrequests.Count == 0)
                {
                    this.StackNoHolidaysApprovalsIsVisible = true;
                    this.HolidaysApprovalsListIsVisible = false;
                    return;
                }

                this.StackNoHolidaysApprovalsIsVisible = false;
                this.HolidaysApprovalsListIsVisible = true;
                this.HolidaysApprovalsListItemsSource = new ObservableCollection<GetHolidaysRequestDTO>(this.holidaysrequests);
                // Index 0 exists because the empty case returned above; only the first item gets
                // the start animation flag.
                this.HolidaysApprovalsListItemsSource[0].AnimationOnStart = true;
            }
            catch (RentariaException exception)
            {
                throw exception;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// async void because it is started from the PickerYearSelectedItem setter, which cannot
        /// await. Every exception is therefore caught and shown here rather than propagated.
        /// </summary>
        private async void ChangeYear()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    this.CanExecute = false;

                    // Compares the stored year with the nullable picker value. Equal values, such
                    // as the initial assignment, skip the reload.
                    if (this.yearSelected != this.PickerYearSelectedItem)
                    {
                        this.yearSelected = this.PickerYearSelectedItem.Value;
                        await this.LoadHolidaysRequests();
                    }
                }
            }
            catch (RentariaException exception)
            {
                await this.messagingService.ShowMessageAsync(exception);
                return;
            }
            catch (Exception exception)
            {
                await this.messagingService.ShowWarningAsync(exception);
                return;
            }
            finally
            {
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Same pattern as ChangeYear, but for the status picker: it is started from the setter,
        /// shows the loading dialog and reloads only on an actual change.
        /// </summary>
        private async void ChangeStatus()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    this.CanExecute = false;

                    if (this.statusSelected != this.PickerStatusSelectedItem)
                    {
                        this.statusSelected = this.PickerStatusSelectedItem;
                        await this.LoadHolidaysRequests();
                    }
                }
            }
            catch (RentariaException exception)
            {
                await this.messagingService.ShowMessageAsync(exception);
                return;
            }
            catch (Exception exception)
            {
                await this.messagingService.ShowWarningAsync(exception);
                return;
            }
            finally
            {
                this.CanExecute = true;
            }
        }

        /// <summary>
        /// Handler for the message subscribed in ExecuteEditCommand. It removes its own
        /// subscription first, so each opened detail page causes at most one reload.
        /// </summary>
        private async Task UpdateHolidaysRequest()
        {
            try
            {
                this.CanExecute = false;

                MessagingCenter.Unsubscribe<HolidaysApprovalsViewModel>(
                    this,
                    "HolidaysApprovals_UpdateHolidaysRequest");

                // Reloads with the current yearSelected and statusSelected, so the list keeps the
                // filters the user chose.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await this.LoadHolidaysRequests();
                }
            }
            catch (RentariaException exception)
            {
                await this.messagingService.ShowMessageAsync(exception);
                return;
            }
            catch (Exception exception)
            {
                await this.messagingService.ShowWarningAsync(exception);
                return;
            }
            finally
            {
                this.CanExecute = true;
            }
        }

        #endregion
    }
}
