/*
 * Runs a manager dashboard with two pages: a status panel that counts enabled users by workday
 * status, and a list of the ten latest time records. Each refresh command sets its page's busy
 * flag and runs the load on a worker task. It shows a RentariaException through ShowMessageAsync
 * and any other exception through ShowWarningAsync, then clears the busy flag. The Load helpers
 * show a loading dialog around their work and rethrow errors, so only the commands report them.
 * The shared CanExecute flag gates all three commands, and selecting a time record pushes its
 * detail page on Navigation.
 */
using RalleLia.BL;
using RalleLia.Dependencies;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.MessageService;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    #region Classes

    public class ManagerDashboardViewModel : BaseViewModel
    {
        #region Variables

        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly TimeRecordsBL timerecordsBL;
        private readonly InAppNotificationsBL inAppNotificationsBL;

        private int numberUnreadDTOs = 0;
        private int currentPage = 0;
        private string employeesWorkingText;
        private string employeesPausedText;
        private string employeesNotWorkingText;
        private bool timeRecordListIsVisible;
        private List<TimeRecordExtended> timeRecordListItems;
        private bool stackNoTimeRecordsYetIsVisible;
        private bool isPanelBusy;
        private bool isTimeRecordsBusy;
        private TimeRecordExtended selectedTimeRecord;

        #endregion

        #region Properties

        private bool canExecute = true;

        /// <summary>
        /// Setting this re-queries the predicate of all three commands, so bound controls enable or
        /// disable as soon as the flag changes.
        /// </summary>
        public bool CanExecute
        { get { return canExecute; } set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); RefreshPanelCommand.ChangeCanExecute(); RefreshTimeRecordsCommand.ChangeCanExecute(); } }

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Switching to page 0 sets IsPanelBusy and switching to page 1 sets IsTimeRecordsBusy
        /// before the index is stored; any other index is only stored. The matching refresh
        /// command's finally block clears each flag.
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }
            set
            {
                if (value == 0)
                {
                    IsPanelBusy = true;
                }
                else if (value == 1)
                {
                    IsTimeRecordsBusy = true;
                }
                SetProperty(ref currentPage, value);
            }
        }
        public string EmployeesWorkingText
        {
            get { return employeesWorkingText; }
            set { SetProperty(ref employeesWorkingText, value); }
        }
        public string EmployeesPausedText
        {
            get { return employeesPausedText; }
            set { SetProperty(ref employeesPausedText, value); }
        }
        public string EmployeesNotWorkingText
        {
            get { return employeesNotWorkingText; }
            set { SetProperty(ref employeesNotWorkingText, value); }
        }
        public bool TimeRecordListIsVisible
        {
            get { return timeRecordListIsVisible; }
            set { SetProperty(ref timeRecordListIsVisible, value); }
        }
        public List<TimeRecordExtended> TimeRecordListItems
        {
            get { return timeRecordListItems; }
            set { SetProperty(ref timeRecordListItems, value); }
        }

        public bool StackNoTimeRecordsYetIsVisible
        {
            get { return stackNoTimeRecordsYetIsVisible; }
            set { SetProperty(ref stackNoTimeRecordsYetIsVisible, value); }
        }

        public bool IsPanelBusy
        {
            get { return isPanelBusy; }
            set { SetProperty(ref isPanelBusy, value); }
        }

        public bool IsTimeRecordsBusy
        {
            get { return isTimeRecordsBusy; }
            set { SetProperty(ref isTimeRecordsBusy, value); }
        }
        public TimeRecordExtended SelectedTimeRecord
        {
            get => selectedTimeRecord;
            set
            {
                SetProperty(ref selectedTimeRecord, value);
                // Only a non-null selection opens the detail page. ChangeTimeRecord is started
                // without being awaited, so the setter returns before the push finishes, and
                // errors are reported inside ChangeTimeRecord.
                if (selectedTimeRecord != null)
                    ChangeTimeRecord();
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Every dependency defaults to null, so callers must supply them. messagingService is used
        /// in every catch, usersBL by the panel and timerecordsBL by the record list. IsPanelBusy
        /// starts true, matching the initial CurrentPage of 0.
        /// </summary>
        public ManagerDashboardViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, TimeRecordsBL _timerecordsBL = null, InAppNotificationsBL _inAppNotificationsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            timerecordsBL = _timerecordsBL;
            inAppNotificationsBL = _inAppNotificationsBL;
            
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            RefreshPanelCommand = new Command(async () => await ExecuteRefreshPanelCommand(), () => CanExecute);
            RefreshTimeRecordsCommand = new Command(async () => await ExecuteRefreshTimeRecordsCommand(), () => CanExecute);
            IsPanelBusy = true;
        }

        #endregion Constructors

        #region Commands

        #region OnAppearingCommand

        public Command OnAppearingCommand { get; }

        /// <summary>
        /// Disables all three commands while it runs. The finally block enables them again even
        /// after a caught error.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                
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

        #endregion

        #region OnDisappearingCommand

        public Command OnDisappearingCommand { get; }

        #endregion

        #region RefreshPanelCommand

        public Command RefreshPanelCommand { get; }

        /// <summary>
        /// LoadPanel runs on a thread-pool task. Its rethrown exceptions come back through the
        /// awaited Task.Run and are shown here, and IsPanelBusy is cleared on success or failure.
        /// </summary>
        private async Task ExecuteRefreshPanelCommand()
        {
            try
            {
                IsPanelBusy = true;
                await Task.Run(async () =>
                {
                    await LoadPanel();
                });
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
                IsPanelBusy = false;
            }
        }

        #endregion

        #region RefreshTimeRecordsCommand

        public Command RefreshTimeRecordsCommand { get; }

        /// <summary>
        /// Works like the panel refresh, but loads the record list and clears IsTimeRecordsBusy.
        /// </summary>
        private async Task ExecuteRefreshTimeRecordsCommand()
        {
            try
            {
                IsTimeRecordsBusy = true;
                await Task.Run(async () =>
               {
                   await LoadTimeRecords();
               });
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
                IsTimeRecordsBusy = false;
            }
        }

        #endregion

        #endregion Commands

        #region Handlers

        /// <summary>
        /// Builds a detail view for the current selection and pushes it. Navigation must be
        /// assigned by the owning page before any record is selected.
        /// </summary>
        private async Task ChangeTimeRecord()
        {
            try
            {
                var page = new TimeRecordDetailView(SelectedTimeRecord);
                await Navigation.PushAsync(page);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// With the loading dialog shown, counts statuses first, then may schedule the rating
        /// prompt, then runs the periodic location check for the logged-in user. Leaving the using
        /// block disposes the dialog handle, and this also happens when a step throws.
        /// </summary>
        private async Task LoadPanel()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadStatusAsync();
                    CalculateRate();

                    await LocationUtils.CheckPeriodicLocationAsync(SessionData.LoggedUser);
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private async Task LoadTimeRecords()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadLastTimeRecords();
                };
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches all users and drops those with Disabled set before counting. A status other than
        /// Working, NotWorking or Paused matches no case and is not counted. If GetAllAsync returns
        /// null, all three counts stay 0 and the texts still update. Example: enabled users
        /// Working, Working and Paused give "2", "1" and "0".
        /// </summary>
        private async Task LoadStatusAsync()
        {
            try
            {
                int numberWorking = 0;
                int numberPaused = 0;
                int numberNotWorking = 0;

                var listUsers = await usersBL.GetAllAsync();
                if (listUsers != null)
                {
                    listUsers = listUsers.Where(w => w.Disabled == false).ToList();
                    foreach (var user in listUsers)
                    {
                        switch (user.WorkdayStatus)
                        {
                            case EWorkDayStatus.Working:
                                numberWorking++; break;
                            case EWorkDayStatus.NotWorking:
                                numberNotWorking++; break;
                            case EWorkDayStatus.Paused:
                                numberPaused++; break;
                        }
                    }
                }
                EmployeesWorkingText = $"{numberWorking}";
                EmployeesPausedText = $"{numberPaused}";
                EmployeesNotWorkingText = $"{numberNotWorking}";
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private async Task LoadLastTimeRecords()
        {
            try
            {
                // Hides the list while the records load, so stale items are not visible.
                TimeRecordListIsVisible = false;

                List<TimeRecordExtended> time;
                // A Manager gets the last 10 records by customer; every other role gets the last
                // 10 by assigned users.
                if (SessionData.LoggedUser.Role == ERole.Manager)
                {
                    time = await timerecordsBL.GetLastXByCustomerAsync(10); 
                }
                else
                {
                    time = await timerecordsBL.GetLastXByAssignedUsersAsync(10);
                }

                // On an empty result only the placeholder is shown, and TimeRecordListItems keeps
                // its previous value.
                if (time.Count > 0)
                {
                    TimeRecordListItems = time;
                    TimeRecordListIsVisible = true;
                    StackNoTimeRecordsYetIsVisible = false;
                }
                else
                {
                    TimeRecordListIsVisible = false;
                    StackNoTimeRecordsYetIsVisible = true;
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Only schedules the prompt on the main thread and returns, so LoadPanel does not wait for
        /// the user's answer. The surrounding try covers the scheduling, not the prompt itself.
        /// </summary>
        private void CalculateRate()
        {
            try
            {

                var rateStatus = RateStatus.Instance;
                if (rateStatus.MustBeDisplayed)
                {

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var userLikeAppResponse = true;

                        // Only Android asks the user first. On other platforms the response stays
                        // true and the native rating dialog opens directly.
                        if (Device.RuntimePlatform == "Android")
                        {
                            userLikeAppResponse = await Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative, AppResources.Rate_Description, AppResources.Rate_OfCourse, AppResources.Rate_NotNow);

                        }

                        // Accepting launches the rating dialog and stops future requests.
                        // Declining skips both, but Displayed is still recorded.
                        if (userLikeAppResponse == true)
                        {
                            DependencyService.Get<IRateApp>().LaunchRateDialog();
                            rateStatus.StopRequesting();
                        }

                        rateStatus.Displayed();
                    }
                    );
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }

    #endregion Classes
}
