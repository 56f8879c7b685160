/*
 * Lists unread in-app notifications, fetched either for the logged user or for the device's
 * notification token, as chosen by the EDataSource passed in. LoadUnreadAsync fetches into
 * _unreadDTO. InitializeScreen then shows either the list or an empty panel, and adds or removes
 * the mark-all toolbar item. The constructor, pull to refresh and marking one item read all go
 * through this path. Selecting an item with a url opens InAppNotificationsDetailPage, and marking
 * all read clears the local list and the app badge without refetching.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Resources;
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Dependencies;
using Xamarin.Essentials;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Pages.Popups;
using RalleLia.ViewModels;

namespace RalleLia.Pages
{
    public partial class InAppNotificationsPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Raw results from the last load; null or empty means the empty panel is shown.
        /// </summary>
        private List<GetUnreadDTO> _unreadDTO;
        /// <summary>
        /// The mark-all item is kept in a field so it can be added and removed as the list fills
        /// and empties; it is only offered for ReadFromUser.
        /// </summary>
        private ToolbarItem _itemAdd;
        private EDataSource _dataSource;
        /// <summary>
        /// The cell highlighted by ViewCell_Tapped, kept so its background can be reset on the next
        /// tap.
        /// </summary>
        private ViewCell lastCell;
        public InAppNotificationsPage(EDataSource dataSource)
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;
            _dataSource = dataSource;

            InAppNotificationsList.IsPullToRefreshEnabled = true;
            // The command does not await the load; InitializeScreen clears IsRefreshing when the
            // load completes.
            InAppNotificationsList.RefreshCommand = new Command(() => { LoadUnreadAsync(); });
            _itemAdd = new ToolbarItem("", "multiple_select_24.png", InAppNotificationsList_MarkAllRead, ToolbarItemOrder.Primary, 0);

            LoadUnreadAsync();
        }

        private async Task LoadUnreadAsync()
        {
            // The handler is detached during the load and reattached by InitializeScreen only when
            // items exist. This keeps it subscribed at most once and stops it firing while
            // ItemsSource is replaced.
            InAppNotificationsList.ItemSelected -= InAppNotificationsList_ItemSelected;
            switch (_dataSource)
            {
                case EDataSource.ReadFromUser:
                    _unreadDTO = await _gv.GetInAppNotificationsBL().GetUnreadAsync();
                    break;
                case EDataSource.ReadFromToken:
                    string token = _gv.NotificationToken;
                    _unreadDTO = await _gv.GetInAppNotificationsBL().GetUnreadByTokenAsync(token);
                    break;
            }

            // The fetch may resume off the UI thread, so the screen update is posted to the main
            // thread.
            Device.BeginInvokeOnMainThread(
            () =>
            {
                InitializeScreen();
            });
        }

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            base.OnBindingContextChanged();
            // Token-based lists clear each cell's ContextActions, so they offer no per-item menu.
            if (_dataSource == EDataSource.ReadFromToken)
            {
                ((ViewCell)sender).ContextActions.Clear();
            }
        }

        private void InitializeScreen()
        {
            bool isNullOrEmpty = _unreadDTO == null || _unreadDTO.Count == 0;

            if (isNullOrEmpty)
            {
                InAppNotificationsList.IsVisible = false;
                StackNoPending.IsVisible = true;
                if (ToolbarItems.IndexOf(_itemAdd) >= 0)
                {
                    ToolbarItems.Remove(_itemAdd);
                }
            }
            else
            {
                InAppNotificationsList.IsVisible = true;
                StackNoPending.IsVisible = false;
                InAppNotificationsList.ItemsSource = ConvertToViewModel(_unreadDTO);

                InAppNotificationsList.ItemSelected += InAppNotificationsList_ItemSelected;

                if (_dataSource == EDataSource.ReadFromUser && ToolbarItems.IndexOf(_itemAdd) == -1)
                {
                    ToolbarItems.Add(_itemAdd);
                }
            }
            InAppNotificationsList.IsRefreshing = false;
        }

        private List<GetUnreadDTOViewModel> ConvertToViewModel(List<GetUnreadDTO> list)
        {
            // Null passes through as null; otherwise there is one view model per DTO, in the same
            // order.
            if (list == null)
            {
                return null;
            }
            List<GetUnreadDTOViewModel> result = new List<GetUnreadDTOViewModel>();
            foreach (GetUnreadDTO dto in list)
            {
                GetUnreadDTOViewModel viewModel = GetUnreadDTOViewModel.FromGetUnreadDTO(dto);
                result.Add(viewModel);
            }
            return result;
        }

        private void InAppNotificationsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            GetUnreadDTOViewModel itemSelected = (GetUnreadDTOViewModel)e.SelectedItem;
            if (itemSelected.HasUrl)
            {
                InAppNotificationsDetailPage detailPage =
                    new InAppNotificationsDetailPage(itemSelected.Url);
                Navigation.PushAsync(detailPage);
            }
        }

        private async void InAppNotificationsList_MarkRead(object sender, EventArgs e)
        {
            InAppNotificationsList.IsRefreshing = true;
            Xamarin.Forms.MenuItem itemMenu = (Xamarin.Forms.MenuItem)sender;
            // The menu item's CommandParameter carries the bound view model; its Id is marked read
            // and the list is then reloaded from the server.
            GetUnreadDTOViewModel itemSelected = (GetUnreadDTOViewModel)itemMenu.CommandParameter;

            await _gv.GetInAppNotificationsBL().MarkReadAsync(itemSelected.Id);
            await LoadUnreadAsync();
        }

        private async void InAppNotificationsList_MarkAllRead()
        {
            bool performMark = await DisplayAlert(AppResources.Alert_Warning, AppResources.InAppNotificationList_ConfirmMarkAllRead, AppResources.Ok, AppResources.Alert_Cancel);
            if (performMark && _unreadDTO != null)
            {
                InAppNotificationsList.IsRefreshing = true;
                // Marks items one call at a time, in sequence. Afterwards the list is emptied
                // locally instead of refetched, so InitializeScreen shows the empty panel and
                // removes this toolbar item.
                foreach (GetUnreadDTO unreadDTO in _unreadDTO)
                {
                    await _gv.GetInAppNotificationsBL().MarkReadAsync(unreadDTO.Id);
                }
                _unreadDTO = new List<GetUnreadDTO>();
                InitializeScreen();
                Device.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<IAppBadge>().SetNumberPendingMessages(0);
                });
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("InAppNotificationsPage", "root");
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
            {
                lastCell.View.BackgroundColor = Color.Transparent;
            }

            var viewCell = (ViewCell)sender;

            if (viewCell.View != null)
            {
                // Uses a dynamic resource so the highlight follows theme changes; the previous
                // cell was reset to transparent first.
                viewCell.View.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }

            lastCell = viewCell;
        }
    }
}
