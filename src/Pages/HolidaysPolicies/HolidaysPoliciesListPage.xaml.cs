/*
 * Shows the holiday policies fetched from the business layer, with pull-to-refresh, a loading
 * overlay on the first load and an empty-state panel when no policies come back. The fetch runs on
 * a background task, and every UI change is sent back to the main thread. Tapping a row or the
 * toolbar add button opens a policy page that is given the current list. When that page raises its
 * modified event, the list reloads without the overlay.
 */
using RalleLia.BL;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.HolidaysPolicies
{
    public partial class HolidaysPoliciesListPage : ContentPage
    {
        RalleLia.BL.GlobalVariables _gv;
        /// <summary>
        /// Cell highlighted by the last tap, kept so its background can be reset to transparent on
        /// the next tap.
        /// </summary>
        ViewCell lastCell;
        /// <summary>
        /// Result of the latest fetch; it is also passed to every policy page opened from here.
        /// </summary>
        private List<HolidaysPolicy> _holidayspolicies;

        public HolidaysPoliciesListPage()
        {
            InitializeComponent();
            InitializeToolBar();
            _gv = RalleLia.BL.GlobalVariables.Instance;
            HolidaysPoliciesList.IsPullToRefreshEnabled = true;

            HolidaysPoliciesList.RefreshCommand = new Command(() =>
            {
                LoadHolidaysPolicies(false);
            });
            // Only the first load shows the overlay; pull-to-refresh passes false because the list
            // already shows its own refreshing spinner.
            LoadHolidaysPolicies(true);
        }

        private void InitializeToolBar()
        {
            ToolbarItem AddEmployeeButton = new ToolbarItem("", "add.png", AddHolidaysPolicyAsync, 0, 0);
            ToolbarItems.Add(AddEmployeeButton);
        }

        private void LoadHolidaysPolicies(bool showIndicator)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (showIndicator)
                {
                    IndicatorPanel.IsVisible = true;
                    indicator.IsRunning = true;
                }
            });

            // Runs the fetch off the UI thread; the overlay is hidden only after the awaited fetch
            // finishes.
            Task.Run(async () =>
            {
                await LoadHolidaysPoliciesAsync();

                Device.BeginInvokeOnMainThread(() =>
                {
                    if (showIndicator)
                    {
                        IndicatorPanel.IsVisible = false;
                        indicator.IsRunning = false;
                    }
                });
            });
        }

        private async Task LoadHolidaysPoliciesAsync()
        {
            // Detaching before each fetch and reattaching only after a non-empty result is bound
            // keeps one subscription across repeated loads; an empty result leaves taps unhandled.
            HolidaysPoliciesList.ItemTapped -=new EventHandler<ItemTappedEventArgs>(HandleItemSelected);
            _holidayspolicies = await _gv.GetHolidaysBL().GetAllPoliciesAsync();

            Device.BeginInvokeOnMainThread(() =>
            {
                if (_holidayspolicies == null || _holidayspolicies.Count == 0)
                {
                    StackNoHolidaysPolicy.IsVisible = true;
                    HolidaysPoliciesList.IsVisible = false;
                    // Both branches clear IsRefreshing, otherwise the pull-to-refresh spinner
                    // would keep running.
                    HolidaysPoliciesList.IsRefreshing = false;
                    return;
                }
                else
                {
                    StackNoHolidaysPolicy.IsVisible = false;
                    HolidaysPoliciesList.IsVisible = true;
                }

                HolidaysPoliciesList.ItemsSource = _holidayspolicies;
                HolidaysPoliciesList.IsRefreshing = false;

                HolidaysPoliciesList.ItemTapped +=new EventHandler<ItemTappedEventArgs>(HandleItemSelected);
            });

        }

        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            // The tapped item's Id chooses which existing policy the page opens.
            HolidaysPoliciesPage holidaysPage = new HolidaysPoliciesPage(((HolidaysPolicy)e.Item).Id, this._holidayspolicies);
            holidaysPage.HolidaysPolicyModifiedEvent += ViewPage_HolidaysPolicyModifiedEvent;
            Navigation.PushAsync(holidaysPage);
        }
        private async void AddHolidaysPolicyAsync()
        {
            HolidaysPoliciesPage holidaysPage = new HolidaysPoliciesPage(this._holidayspolicies);
            holidaysPage.HolidaysPolicyModifiedEvent += ViewPage_HolidaysPolicyModifiedEvent;
            await Navigation.PushAsync(holidaysPage);
        }

        void ViewPage_HolidaysPolicyModifiedEvent(object sender, EventArgs e)
        {
            LoadHolidaysPolicies(false);
        }

        void ViewCell_Tapped(object sender, System.EventArgs e)
        {
            if (lastCell != null)
            {
                lastCell.View.BackgroundColor = Color.Transparent;
            }
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                // Uses a dynamic resource so the highlight follows the current
                // ListViewSelectedColor.
                viewCell.View.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the page appears, not just when it is created.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("HolidaysPoliciesListPage", "holidayspolicies");
        }
    }
}
