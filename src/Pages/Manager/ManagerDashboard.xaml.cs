/*
 * Shows a manager's dashboard: how many active users are working, paused or not working, the ten
 * latest time records, and a badge with the count of unread in-app notifications. The constructor
 * starts background tasks that load the status counts and then the records, may show a rating
 * prompt, and run a periodic location check. Background work sends every UI change to the main
 * thread through Device.BeginInvokeOnMainThread. Tapping a record opens a detail page, and a
 * change made there reloads the list. Each time the page appears, the unread count is checked
 * again.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Dependencies;
using RalleLia.Pages.Components.ToolBarItemBadge;
using RalleLia.Resources;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.Pages.Manager
{
    public partial class ManagerDashboard : CarouselPage
    {
        /// <summary>
        /// The last cell that was tapped; its background goes back to transparent when another cell
        /// is tapped.
        /// </summary>
        ViewCell lastCell;
        private GlobalVariables _gv;
        /// <summary>
        /// The unread count from the latest check; it becomes badge text only when it is above
        /// zero.
        /// </summary>
        private int _numberUnreadDTOs;

        public ManagerDashboard()
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;
            // The loading runs on a background task, so the constructor returns before the counts
            // and records are filled in.
            LoadStatus();
            NavigationPage.SetBackButtonTitle(this, " ");

            // Set the onCliCkNavigation
            TimeRecordList.ItemTapped += HandleItemSelected;
            Task.Run(async () =>
            {
                CalculateRate();
            });

            Task.Run(async () =>
            {
                await LocationUtils.CheckPeriodicLocationAsync();
            });
        }

        private async void CalculateRate()
        {
            RateStatus rateStatus = RateStatus.Instance;
            // The prompt appears only when the rate status asks for it, and Displayed() is called
            // whatever the user answers.
            if (rateStatus.MustBeDisplayed)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool shouldRate = true;
                    // Only Android asks first; on other platforms shouldRate stays true and the
                    // rate dialog opens directly.
                    if (Device.RuntimePlatform == Device.Android)
                        shouldRate = await DisplayAlert(AppResources.Alert_Informative, AppResources.Rate_Description, AppResources.Rate_OfCourse, AppResources.Rate_NotNow);
                    if (shouldRate)
                        DependencyService.Get<IRateApp>().LaunchRateDialog();
                    rateStatus.Displayed();
                });
            }
        }

        private async void CheckNotificationsAsync()
        {
            try
            {
                // If this call throws, the method returns without touching the badge.
                _numberUnreadDTOs = await _gv.GetInAppNotificationsBL().GetNumberUnreadAsync();
            }
            catch (Exception)
            {
                return;
            }
            if (_numberUnreadDTOs > 0)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The badge goes on the first toolbar item of the first carousel child; for
                    // example, 3 unread shows a red badge with white text "3".
                    DependencyService.Get<IToolbarItemBadgeService>().SetBadge(this.Children[0], this.Children[0].ToolbarItems[0], string.Format("{0}", _numberUnreadDTOs), Color.Red, Color.White);
                });
            }
        }

        void ViewNotifications_Clicked(object sender, EventArgs e)
        {
            var page = new InAppNotificationsPage(EDataSource.ReadFromUser);
            Navigation.PushAsync(page);
        }

        private void LoadStatus()
        {
            // The awaits run in order, so the records start loading only after the status counts
            // are done.
            Task.Run(async () =>
            {
                await LoadStatusAsync();
                await LoadLastTimeRecords();
            });
        }

        private async Task LoadStatusAsync()
        {
            try
            {
                int numberWorking = 0, numberPaused = 0, numberNotWorking = 0;
                var users = await _gv.GetUsersBL().GetAllAsync();

                // A null list leaves all three counts at zero, and those zeros are still written
                // to the labels.
                if (users != null)
                {
                    // Disabled users are skipped, and statuses other than the three below are not
                    // counted; for example, Working, Paused and a disabled Working user give 1
                    // working, 1 paused and 0 not working.
                    users = users.Where(w => !w.Disabled).ToList();
                    foreach (var user in users)
                    {
                        switch (user.WorkdayStatus)
                        {
                            case EWorkDayStatus.Working: numberWorking++; break;
                            case EWorkDayStatus.NotWorking: numberNotWorking++; break;
                            case EWorkDayStatus.Paused: numberPaused++; break;
                        }
                    }
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    LblEmployeesWorking.Text = string.Format("{0}", numberWorking);
                    LblEmployeesPaused.Text = string.Format("{0}", numberPaused);
                    LblEmployeesNotWorking.Text = string.Format("{0}", numberNotWorking);
                });
            }
            catch (Exception) { }
        }

        private async Task LoadLastTimeRecords()
        {
            // The spinner shows and the list hides while the records are fetched.
            Device.BeginInvokeOnMainThread(() =>
            {
                Indicator.IsVisible = true;
                Indicator.IsRunning = true;
                TimeRecordList.IsVisible = false;
            });

            // Asks for the ten latest time records.
            var timeRecords = await _gv.GetTimeRecordBL().GetLastXByCustomer(10);

            Device.BeginInvokeOnMainThread(() =>
            {
                // An empty result shows the placeholder stack in place of the list.
                if (timeRecords.Count > 0)
                {
                    TimeRecordList.ItemsSource =  timeRecords;
                    TimeRecordList.EndRefresh();
                    TimeRecordList.IsVisible = true;
                    StackNoTimeRecordsYet.IsVisible = false;
                }
                else
                {
                    TimeRecordList.IsVisible = false;
                    StackNoTimeRecordsYet.IsVisible = true;
                }
                Indicator.IsVisible = false;
                Indicator.IsRunning = false;
            });
        }

        void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            var page = new TimeRecordDetailPage((TimeRecordExtended)e.Item);
            // When the detail page reports a change, the recent records are reloaded.
            page.OnTimeRecordModified += TimeRecordModified; // Add event listener here
            Navigation.PushAsync(page);
        }

        void TimeRecordModified(object sender, TimeRecordExtended timeRecord)
        {
            Task.Run(async () =>
            {
                await LoadLastTimeRecords();
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Task.Run(async () =>
            {
                // The unread count is checked again every time the page appears.
                CheckNotificationsAsync();
            });
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ManagerDashboard", "manager");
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
                // The highlight uses a dynamic resource, so it follows whatever
                // ListViewSelectedColor currently resolves to.
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }
    }
}
