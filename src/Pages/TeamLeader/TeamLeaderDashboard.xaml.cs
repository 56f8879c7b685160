/*
 * Team-leader home screen: a carousel page whose first child shows how many assigned employees are
 * working, paused or not working, plus the last ten time records of assigned users. The data loads
 * on background tasks and is pushed to the labels and list on the main thread. Tapping a record
 * opens its detail page, and that page's modification event reloads the list. Each time the page
 * appears it fetches the unread in-app notification count and, when it is above zero, draws it as
 * a badge. The constructor also starts a rating-prompt check and a periodic location check.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Dependencies;
using RalleLia.Components;
using RalleLia.Resources;
using Plugin.Geolocator;
using Xamarin.Forms;

namespace RalleLia.Pages.TeamLeader
{
    public partial class TeamLeaderDashboard : CarouselPage
    {
        /// <summary>
        /// Shared singleton that supplies the business-logic accessors used by the load methods.
        /// </summary>
        private BL.GlobalVariables _gv;
        /// <summary>
        /// Last fetched unread count, read later inside the main-thread callback that draws the
        /// badge.
        /// </summary>
        private int _numberUnreadDTOs;

        public TeamLeaderDashboard()
        {
            InitializeComponent();

            LoadStatus();

            _gv = BL.GlobalVariables.Instance;

            // Pages pushed from here show a blank back-button title instead of this page's title.
            NavigationPage.SetBackButtonTitle(this, " ");

            TimeRecordList.ItemTapped += HandleItemSelected;

            // The rate prompt and the location check run off the UI thread, so the constructor
            // returns without waiting for either.
            Task.Run(async () =>
            {
                CalculateRate();
            });

            Task.Run(async () =>
            {
                await BL.LocationUtils.CheckPeriodicLocationAsync();
            });
        }

        /// <summary>
        /// Shows the rate prompt only when the shared rate status asks for it. On Android the user
        /// first answers an alert, and only a yes opens the native dialog. On other platforms
        /// response stays true, so the dialog opens directly. Either way the status is marked as
        /// displayed afterwards.
        /// </summary>
        private async void CalculateRate()
        {
            BL.RateStatus rateStatus = BL.RateStatus.Instance;

            if(rateStatus.MustBeDisplayed)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    bool response = true;
                    if (Device.RuntimePlatform == "Android")
                    {
                        response = await DisplayAlert(AppResources.Alert_Informative, AppResources.Rate_Description, AppResources.Rate_OfCourse, AppResources.Rate_NotNow);
                    }
                    if (response == true)
                    {
                        DependencyService.Get<IRateApp>(DependencyFetchTarget.GlobalInstance).LaunchRateDialog();
                    }
                    rateStatus.Displayed();
                });
                
            }
        }

        private async void CheckNotificationsAsync()
        {
            try
            {
                _numberUnreadDTOs = await _gv.GetInAppNotificationsBL().GetNumberUnreadAsync();
            }
            catch (Exception)
            {
                return;
            }

            // Only a positive count draws a badge; a zero count leaves the toolbar as it is.
            if (_numberUnreadDTOs > 0)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The badge goes on the first toolbar item of Children[0], so the first
                    // carousel child must declare at least one toolbar item.
                    DependencyService
                            .Get<ToolBarItemBadge.IToolbarItemBadgeService>(DependencyFetchTarget.GlobalInstance)
                            .SetBadge(Children[0], Children[0].ToolbarItems[0], $"{_numberUnreadDTOs}", Color.Red, Color.White);
                });
            }
        }

        private void ViewNotifications_Clicked(object sender, System.EventArgs e)
        {
            InAppNotificationsPage inAppNotificationsPage = new InAppNotificationsPage(EDataSource.ReadFromUser);
            Navigation.PushAsync(inAppNotificationsPage);
        }

        private void LoadStatus()
        {
            // Status counts load first and time records second, in sequence, on one background
            // task.
            Task.Run(async () => {
                await LoadStatusAsync();
                await LoadLastTimeRecords();
            });
        }

        private async Task LoadStatusAsync()
        {
            // A null user list leaves all three counts at zero, so each label shows 0. A user
            // whose status matches none of the three cases is not counted anywhere.
            int numberWorking = 0, numberPaused = 0, numberNotWorking = 0;

            List<User> users = await _gv.GetUsersBL().GetAllAsync();
            if (users != null)
            {
                foreach (User u in users)
                {
                    switch (u.WorkdayStatus)
                    {
                        case EWorkDayStatus.Working:
                            ++numberWorking;
                            break;
                        case EWorkDayStatus.NotWorking:
                            ++numberNotWorking;
                            break;
                        case EWorkDayStatus.Paused:
                            ++numberPaused;
                            break;
                    }
                }
            }

            // Label updates are marshalled to the main thread because this method runs from a
            // background task.
            Device.BeginInvokeOnMainThread(() =>
            {
                LblEmployeesWorking.Text = $"{numberWorking}";
                LblEmployeesPaused.Text = $"{numberPaused}";
                LblEmployeesNotWorking.Text = $"{numberNotWorking}";
            });
        }

        private async Task LoadLastTimeRecords()
        {
            // The spinner shows and the list hides while the ten records are fetched.
            Device.BeginInvokeOnMainThread(() =>
            {
                Indicator.IsVisible = true;
                Indicator.IsRunning = true;
                TimeRecordList.IsVisible = false;
            });

            List<TimeRecordExtended> timeRecords = await _gv.GetTimeRecordBL().GetLastXByAssignedUsersAsync(10);

            Device.BeginInvokeOnMainThread(() =>
            {
                // An empty result shows the placeholder stack instead of the list. EndRefresh
                // stops any pull-to-refresh spinner once data has arrived.
                if (timeRecords.Count > 0)
                {
                    TimeRecordList.ItemsSource = timeRecords;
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

        /// <summary>
        /// Subscribing to the detail page's modification event makes edits made there reload this
        /// page's list.
        /// </summary>
        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            TimeRecordDetailPage timeRecordDetailPage = new TimeRecordDetailPage((TimeRecordExtended)e.Item);

            timeRecordDetailPage.OnTimeRecordModified += TimeRecordModified;

            Navigation.PushAsync(timeRecordDetailPage);
        }

        private void TimeRecordModified(object sender, TimeRecordExtended timeRecord)
        {
            Task.Run(async () => {
                await LoadLastTimeRecords();
            });
        }

        /// <summary>
        /// Runs on every appearance, so the badge count is fetched again after returning from
        /// pushed pages.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            Task.Run(async () =>
            {
                CheckNotificationsAsync();
            });

            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TeamLeaderDashboard", "teamleader");
        }
    }
}
