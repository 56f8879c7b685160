/*
 * Lists the holiday requests the logged-in user must approve for a chosen year, optionally
 * narrowed to one request status. The constructor turns on pull-to-refresh, fills the year and
 * status pickers, then starts the first load. A pull-to-refresh, a picker change or a modified
 * event from the detail page calls LoadHolidaysRequests again. That method fetches and filters on
 * a background task and updates the views on the main thread. The loader reads the year and status
 * kept in fields, and a tapped item opens a detail page.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.HolidaysRequests
{
    public partial class HolidaysApprovalsListPage : ContentPage
    {
        GlobalVariables _gv;
        private ViewCell lastCell;
        /// <summary>
        /// Holds the last fetched list, already narrowed by status unless the all-statuses entry is
        /// selected; it is replaced on every load.
        /// </summary>
        List<GetHolidaysRequestDTO> _holidaysrequests;
        int _yearSelected;
        EHolidaysRequestStatusModel _statusSelected;
        private HolidaysRequestSummaryDTO _holidaysRequestSummaryy;

        public HolidaysApprovalsListPage()
        {
            InitializeComponent();

            _gv = GlobalVariables.Instance;

            HolidaysApprovalsList.IsPullToRefreshEnabled = true;

            HolidaysApprovalsList.RefreshCommand = new Command(() => LoadHolidaysRequests(false));

            // Must run before the first load, because it sets _yearSelected and _statusSelected,
            // which LoadHolidaysRequestsAsync reads.
            LoadInitValues();
            LoadHolidaysRequests(true);
        }

        private void LoadInitValues()
        {
            // YEAR
            List<int> years = new List<int> { DateTime.Today.Year - 1, DateTime.Today.Year, DateTime.Today.Year + 1 };
            // For a current year Y the picker offers Y-1, Y and Y+1.
            PickerYear.ItemsSource = years;
            PickerYear.SelectedItem = _yearSelected = DateTime.Today.Year;
            // Handlers are attached only after the initial SelectedItem is set, so setting the
            // defaults does not start an extra load.
            PickerYear.SelectedIndexChanged += PickerYear_SelectedIndexChanged;

            // STATUS
            List<EHolidaysRequestStatusModel> status = EHolidaysRequestStatusExtension.ToList();
            // The value 99 marks the all-statuses entry; LoadHolidaysRequestsAsync skips filtering
            // when it sees it.
            status.Add(new EHolidaysRequestStatusModel { Value = 99, Text = AppResources.HolidaysApprovalsListPage_AllTheStatus });
            PickerStatus.ItemsSource = status;
            PickerStatus.ItemDisplayBinding = new Binding("Text");
            // Defaults to the status whose Value is 0; First throws if the extension list has no
            // such entry.
            PickerStatus.SelectedItem = _statusSelected = status.First(f => f.Value == 0);
            PickerStatus.SelectedIndexChanged += PickerStatus_SelectedIndexChanged;
        }

        private void LoadHolidaysRequests(bool showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // The full-page indicator appears only for the first load and picker changes;
                // pull-to-refresh relies on the list's own spinner.
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            // The fetch runs off the UI thread; any exception becomes an alert, and the finally
            // block always clears both spinners.
            Task.Run(async () =>
            {
                try
                {
                    await LoadHolidaysRequestsAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () => await DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok));
                }
                finally
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        HolidaysApprovalsList.IsRefreshing = false;
                        if (showIndicator)
                        {
                            IndicatorPanel.IsVisible = false;
                            indicator.IsRunning = false;
                        }
                    });
                }
            });
        }

        private async Task LoadHolidaysRequestsAsync()
        {
            // Detached before each reload and reattached only when items exist, so repeated loads
            // never stack several tap handlers.
            HolidaysApprovalsList.ItemTapped -= HandleItemSelected;

            _holidaysrequests = await _gv.GetHolidaysRequestBL()
                .GetHolidaysRequestsByApproverAsync(_gv.LoggedUser.Id, _yearSelected);


            // A null result skips the filter and falls through to the empty-state panel below.
            if (_statusSelected.Value != 99 && _holidaysrequests != null)
                _holidaysrequests = _holidaysrequests.Where(w=>(int)w.RequestStatusId == _statusSelected.Value).ToList();

            Device.BeginInvokeOnMainThread(() =>
            {
                if (_holidaysrequests == null || _holidaysrequests.Count == 0)
                {
                    StackNoHolidaysApprovals.IsVisible = true;
                    HolidaysApprovalsList.IsVisible = false;
                    HolidaysApprovalsList.IsRefreshing = false;
                }
                else
                {
                    StackNoHolidaysApprovals.IsVisible = false;
                    HolidaysApprovalsList.IsVisible = true;
                    HolidaysApprovalsList.ItemsSource = _holidaysrequests;
                    HolidaysApprovalsList.IsRefreshing = false;

                    HolidaysApprovalsList.ItemTapped += HandleItemSelected;
                }

            });
        }

        private void HandleItemSelected(object sender, ItemTappedEventArgs e)

        {
            var viewPage = new HolidaysApprovalsPage((GetHolidaysRequestDTO)e.Item);
            // When the detail page reports a change, the list reloads without the full-page
            // indicator.
            viewPage.HolidaysApprovalsModifiedEvent += ViewPage_HolidaysApprovalsModifiedEvent;
            Navigation.PushAsync(viewPage);
        }


        private void ViewPage_HolidaysApprovalsModifiedEvent(object sender, EventArgs e)
        {
            LoadHolidaysRequests(false);
        }

        private void PickerYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            _yearSelected = (int)PickerYear.SelectedItem;
            LoadHolidaysRequests(true);
        }

        private void PickerStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            _statusSelected = (EHolidaysRequestStatusModel)PickerStatus.SelectedItem;
            LoadHolidaysRequests(true);
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            // Tapped cells are highlighted by hand: the previous cell goes back to transparent and
            // the new one takes the ListViewSelectedColor resource.
            if (lastCell != null)
            {
                lastCell.View.BackgroundColor = Color.Transparent;
            }

            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, so returning from the detail page logs another screen
            // view.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("HolidaysApprovalsListPage", "holidaysrequests");
        }
    }
}
