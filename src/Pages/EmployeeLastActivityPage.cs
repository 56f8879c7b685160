/*
 * Shows one user's recent time records for a date window, either as a timeline or as a list. The
 * constructor fills the header from the user and starts a timeline load. Both loaders fetch on a
 * background task via Task.Run and then switch to the main thread to replace the visible view.
 * Detail pages opened from either view report edits through TimeRecordModified. That handler
 * widens the window to include the edited record and reloads whichever view _visualizationType
 * says is current.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class EmployeeLastActivityPage : ContentPage
    {
        private GlobalVariables _gv;
        /// <summary>
        /// Window bounds passed to both queries. LoadTimeRecords resets them, and
        /// TimeRecordModified may widen them.
        /// </summary>
        private DateTime _filterStartDate;
        private DateTime _filterEndDate;

        private User _user;
        private long _userId;
        /// <summary>
        /// Records which view was loaded last. Each async loader sets it when it starts.
        /// </summary>
        private EVisualizationType _visualizationType;

        public event EventHandler EmployeeModifiedEvent;

        public EmployeeLastActivityPage(User user)
		{
			InitializeComponent();
            _gv = GlobalVariables.Instance;

            _user = user;
            _userId = user.Id;
            // Assumes Replicated and its PhotoInfo are non-null.
            this.ProfilePhoto.Photo = _user.Replicated.PhotoInfo.UrlLowResPhoto;
            this.ProfilePhoto.Status = _user.WorkdayStatus;
            this.LblName.Text = _user.Name;

            LoadTimeRecords();

            _visualizationType = EVisualizationType.TimeLine;
        }

        private void LoadTimeRecords()
        {
            // The window runs from midnight two days ago to midnight tomorrow. For a call on day D
            // at 15:30, start is D-2 00:00 and end is D+1 00:00, which covers D-2, D-1 and D.
            DateTime now = DateTime.Now.AddDays(-2);
            _filterStartDate = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            now = DateTime.Now.AddDays(1);
            _filterEndDate = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            StartLoadTimeRecords();
        }

        private void StartLoadTimeRecords()
        {
            // Runs off the UI thread. Any exception from the fetch or view build is shown as an
            // alert with its message on the main thread.
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {
                    await LoadTimeRecordsAsync();
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, ex.Message, RalleLia.Resources.AppResources.Alert_Ok);
                    });
                }
            });
        }

        private async Task GoToTimeRecordDetailAsync(long id)
        {
            // Fetches the full record by id; if none is found, nothing opens.
            ChronosApi.Models.TimeRecordExtended timeRecord = await _gv.GetTimeRecordBL().GetByTimeRecordId(id);
            if (timeRecord != null)
            {
                TimeRecordDetailPage timeRecordDetailPage = new TimeRecordDetailPage(timeRecord);
                timeRecordDetailPage.OnTimeRecordModified += this.TimeRecordModified;
                Navigation.PushAsync(timeRecordDetailPage);
            }
        }

        private async Task LoadTimeRecordsAsync()
        {
            _visualizationType = EVisualizationType.TimeLine;
            TimeRecordTimeLine timeLine = await _gv.GetTimeRecordBL().GetInTimeLineAsync(
                _userId,
                _filterStartDate,
                _filterEndDate);
            Device.BeginInvokeOnMainThread(() =>
            {

                // A new viewer is built for each load, and the old one is cleared from the stack
                // before adding it.
                TimeRecordTimeLineViewer viewer = new TimeRecordTimeLineViewer(timeLine);
                StackTimeline.Children.Clear();
                StackTimeline.Children.Add(viewer.Get());

                this.ScrollTimeLine.IsVisible = true;
                this.StackList.IsVisible = false;
                // The handler is attached to the new viewer only, so each load has one
                // subscription.
                viewer.ActionClicked += async (sender, e) =>
                {
                    await GoToTimeRecordDetailAsync(e.TimeRecordId);
                };
            });
        }

        private void LoadTimeRecordsInList()
        {
            System.Threading.Tasks.Task.Run(async () =>
            {
                await LoadTimeRecordsInListAsync();
            });
        }

        private async Task LoadTimeRecordsInListAsync()
        {
            _visualizationType = EVisualizationType.Table;
            // Uses the current window, which Handle_TableClicked does not reset, so any widening
            // from earlier edits is kept.
            List<ChronosApi.Models.TimeRecordExtended> timeRecords = await _gv.GetTimeRecordBL().GetTimeRecordByUserAsync(
                _userId,
                _filterStartDate,
                _filterEndDate);
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Removing before adding keeps exactly one ItemTapped subscription across
                    // repeated list loads.
                    TimeRecordList.ItemTapped -= HandleItemSelected;
                    TimeRecordList.ItemsSource = timeRecords;
                    this.ScrollTimeLine.IsVisible = false;
                    this.StackList.IsVisible = true;

                    TimeRecordList.ItemTapped += HandleItemSelected;
                });
            }
            catch (Exception)
            {
            }
        }

        void Handle_TimeLineClicked(object sender, System.EventArgs e)
        {
            // Switching to the timeline resets the window to its default three days.
            LoadTimeRecords();
            // The button colours mark which view is active.
            BtnGrid.BackgroundColor = RentariaColors.ButtonUnPressed;
            BtnTimeLine.BackgroundColor = RentariaColors.ButtonPressed;
        }

        void Handle_TableClicked(object sender, System.EventArgs e)
        {
            LoadTimeRecordsInList();
            BtnGrid.BackgroundColor = RentariaColors.ButtonPressed;
            BtnTimeLine.BackgroundColor = RentariaColors.ButtonUnPressed;
        }

        private void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            // Items come from the list's ItemsSource, which holds TimeRecordExtended objects.
            TimeRecordDetailPage timeRecordDetailPage = new TimeRecordDetailPage((ChronosApi.Models.TimeRecordExtended)e.Item);
            timeRecordDetailPage.OnTimeRecordModified += this.TimeRecordModified;
            Navigation.PushAsync(timeRecordDetailPage);
        }

        private void TimeRecordModified(object sender, TimeRecordExtended timeRecord)
        {
            // The window widens to the record's exact time, not to midnight. With a window of D-2
            // 00:00 to D+1 00:00, a record edited to D-5 10:00 moves the start to D-5 10:00.
            if (timeRecord.LocalTime < _filterStartDate)
                _filterStartDate = timeRecord.LocalTime;
            if (timeRecord.LocalTime > _filterEndDate)
                _filterEndDate = timeRecord.LocalTime;

            // Reloads the same kind of view that was showing.
            switch (_visualizationType)
            {
                case EVisualizationType.TimeLine:
                    StartLoadTimeRecords();
                    break;
                case EVisualizationType.Table:
                    LoadTimeRecordsInList();
                    break;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            RalleLia.BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EmployeeLastActivityPage", "root");
        }

        private enum EVisualizationType
        {
            TimeLine,
            Table
        }
    }
}
