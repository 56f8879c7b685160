/*
 * Shows the logged user's holiday requests for the year picked, with the days left under their
 * holidays policy, and opens a detail page to add or edit a request. The constructor wires the
 * toolbar, pull-to-refresh and year picker, then starts two independent background loads: a
 * summary that sets the policy flag and days-left label, and the request list. Each fetches off
 * the UI thread and applies its result with Device.BeginInvokeOnMainThread. Both read
 * _yearSelected, so changing the year or coming back from the detail page runs them again.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.HolidaysRequests
{
    [XamlFilePath("Pages\\HolidaysRequests\\HolidaysRequestListPage.xaml")]
    public partial class HolidaysRequestListPage : ContentPage
    {
        GlobalVariables _gv;
        /// <summary>
        /// The cell highlighted by ViewCell_Tapped, kept so its background can be cleared when
        /// another cell is tapped.
        /// </summary>
        ViewCell lastCell;
        List<GetHolidaysRequestDTO> _holidaysrequests;
        int _yearSelected;
        /// <summary>
        /// DaysPerYear minus DaysRequested from the last applied summary; it keeps its previous
        /// value, starting at 0, when no policy is found.
        /// </summary>
        int daysLeft;
        /// <summary>
        /// True while a summary is loading or when the user has no policy; while it is set, tapping
        /// and adding only show a warning.
        /// </summary>
        bool _NoHolidaysPolicy;
        HolidaysRequestSummaryDTO _holidaysRequestSummary;

        public HolidaysRequestListPage()
        {
            InitializeComponent();
            InitializeToolBar();
            _gv = GlobalVariables.Instance;
            // Pull-to-refresh loads without the overlay indicator because the list shows its own
            // spinner, which LoadHolidaysRequestsAsync turns off.
            HolidaysRequestsList.IsPullToRefreshEnabled = true;
            HolidaysRequestsList.RefreshCommand = new Command(() =>
            {
                LoadHolidaysRequests(false);
            });

            // This must run before both loads because it sets _yearSelected, which both of them
            // read.
            LoadInitValues();
            LoadHolidaysSummary();
            LoadHolidaysRequests(true);
        }

        private void InitializeToolBar()
        {
            ToolbarItem toolbarItemShare = new ToolbarItem(
                "", "add.png",
                AddHolidaysRequestAsync,
                 ToolbarItemOrder.Default, 0);


            ToolbarItems.Add(toolbarItemShare);
        }

        private void LoadInitValues()
        {
            // The picker offers the year before, the current year and the year after.
            List<int> YearSource = new List<int> { DateTime.Today.Year - 1, DateTime.Today.Year, DateTime.Today.Year + 1 };

            PickerYear.ItemsSource = YearSource;
            PickerYear.SelectedItem = _yearSelected = DateTime.Today.Year;
            // The handler is attached after the initial selection, so setting that selection
            // starts no extra load.
            PickerYear.SelectedIndexChanged += PickerYear_SelectedIndexChanged;
        }

        private void LoadHolidaysSummary()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = true;
                indicator.IsRunning = true;
            });

            // The continuation runs once the task ends, whether it succeeded or faulted, so the
            // indicator is hidden in both cases.
            Task.Run(async () => await LoadHolidaysSummaryAsync()).ContinueWith(t =>
            Device.BeginInvokeOnMainThread(() =>
            {
                IndicatorPanel.IsVisible = false;
                indicator.IsRunning = false;
            }));
        }

        private async Task LoadHolidaysSummaryAsync()
        {
            // This is set before the fetch so tap and add stay blocked until a summary with a
            // policy arrives.
            _NoHolidaysPolicy = true;

            // The year is captured before the await so the result can be matched to the year it
            // was fetched for.
            int year = _yearSelected;
            var summary = await _gv.GetHolidaysRequestBL().GetHolidaysRequestSummaryByUserYear(_gv.LoggedUser.Id, year);

            Device.BeginInvokeOnMainThread(() =>
            {
                // If the user picked another year while the fetch ran, the result is dropped so
                // the label never shows a different year's figures.
                if (year != _yearSelected)
                    return;
                _holidaysRequestSummary = summary;
                // A HolidaysPolicyId below 1 means no policy; the label shows a message and
                // daysLeft is left unchanged.
                if (this._holidaysRequestSummary.HolidaysPolicyId < 1)
                {
                    _NoHolidaysPolicy = true;
                    LabelDaysLeft.Text = AppResources.HolidaysRequestListPage_NoHolidaysPolicy;
                    return;
                }

                _NoHolidaysPolicy = false;
                // For example, 22 days per year with 5 requested gives 17, shown with the unit
                // from HolidaysTypeID.ToFriendlyString().
                daysLeft = _holidaysRequestSummary.DaysPerYear - _holidaysRequestSummary.DaysRequested;
                LabelDaysLeft.Text = daysLeft.ToString() + " " + _holidaysRequestSummary.HolidaysTypeID.ToFriendlyString();
                
            });
        }

        /// <summary>
        /// showIndicator is false for pull-to-refresh and after the detail page reports a change.
        /// </summary>
        private void LoadHolidaysRequests(bool showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                };
            });

            Task.Run(async () => await LoadHolidaysRequestsAsync()).ContinueWith(t =>
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = false;
                    indicator.IsRunning = false;
                }
            }));
        }


        private async Task LoadHolidaysRequestsAsync()
        {
            // Tapping is unhooked during the fetch; on an empty result it stays unhooked because
            // the list is hidden.
            HolidaysRequestsList.ItemTapped -= HandleItemSelected;
            _holidaysrequests = await _gv.GetHolidaysRequestBL().GetHolidaysRequestsByUserAsync(_gv.LoggedUser.Id, new List<int> { _yearSelected });

            Device.BeginInvokeOnMainThread(() =>
            {
                if (_holidaysrequests == null || _holidaysrequests.Count == 0)
                {
                    StackNoHolidaysRequest.IsVisible = true;
                    HolidaysRequestsList.IsVisible = false;
                    HolidaysRequestsList.IsRefreshing = false;
                }
                else
                {
                    StackNoHolidaysRequest.IsVisible = false;
                    HolidaysRequestsList.IsVisible = true;
                    HolidaysRequestsList.ItemsSource = _holidaysrequests;
                    HolidaysRequestsList.IsRefreshing = false;
                    // Removing before adding keeps exactly one subscription across repeated
                    // reloads.
                    HolidaysRequestsList.ItemTapped -= HandleItemSelected;
                    HolidaysRequestsList.ItemTapped += HandleItemSelected;
                }
            });
        }

        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            //Comprobamos si hay política.
            if (_NoHolidaysPolicy)
            {
                DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage, AppResources.Alert_Ok);
                return;
            }

            // The detail page gets the tapped request and the current summary; it raises
            // HolidaysRequestModifiedEvent when something changes.
            var viewPage = new HolidaysRequestPage((GetHolidaysRequestDTO)e.Item, _holidaysRequestSummary);

            viewPage.HolidaysRequestModifiedEvent += ViewPage_HolidaysRequestModifiedEvent;
            Navigation.PushAsync(viewPage);
        }

        private async void AddHolidaysRequestAsync()
        {
            if (_NoHolidaysPolicy)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoHolidaysPolicyMessage, AppResources.Alert_Ok);
                return;
            }

            // Adding is blocked when the balance from the summary is exactly zero.
            if (daysLeft == 0)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.HolidaysRequestListPage_NoMoreHolidaysError, AppResources.Alert_Ok);
                return;
            }

            // A null request tells the detail page to create a new one.
            var viewPage = new HolidaysRequestPage(null, _holidaysRequestSummary);
            viewPage.HolidaysRequestModifiedEvent += ViewPage_HolidaysRequestModifiedEvent;

            await Navigation.PushAsync(viewPage);
        }

        private void ViewPage_HolidaysRequestModifiedEvent(object sender, EventArgs e)
        {
            // Both loads run again so the balance and the list reflect the change.
            LoadHolidaysSummary();
            LoadHolidaysRequests(false);
        }

        private void PickerYear_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The picker items are ints, so the cast holds.
            _yearSelected = (int)PickerYear.SelectedItem;
            LoadHolidaysSummary();
            LoadHolidaysRequests(true);
        }

        /// <summary>
        /// Highlights by hand with the ListViewSelectedColor dynamic resource, so the colour
        /// follows resource changes, and clears the previous cell first.
        /// </summary>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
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
            // Logs a screen view each time the page appears, including on return from the detail
            // page.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("HolidaysRequestListPage", "holidaysrequests");
        }
        
    }
}
