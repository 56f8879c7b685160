/*
 * Builds an offline workday record from a start and end date-time, a list of pauses and, for
 * managers and team leaders, an employee chosen from a picker, then submits it through the time
 * record business layer. Pauses are collected by pushing a single reused AddWorkdayAddPausePage.
 * Its PauseAddedEvent handler reads the entered values back, stores them in _pauses as strings in
 * DATE_FORMAT and redraws the list. Saving validates the dates and blocks saving for another user
 * who has pending assisted time records. It then sends the DTO, raises WorkdayAddedEvent and pops
 * the page, mapping each known exception to its own alert.
 */
using RalleLia.BL;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ChronosApi.Models.AddOfflineWorkday;
using RalleLia.Exceptions;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#pragma warning disable CS0618 // Ignore obsolete Xamarin.Forms items
namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddWorkdayPage : ContentPage
    {
        public event EventHandler WorkdayAddedEvent;

        GlobalVariables _gv;

        /// <summary>
        /// Holds pause data in the form sent to the server. LoadPauses parses its strings back for
        /// display, and SaveWorkday hands this same list to the DTO.
        /// </summary>
        List<TimeRecordPauseInfoDTO> _pauses;

        /// <summary>
        /// Created on the first AddPause click and then kept, so its PauseAddedEvent is subscribed
        /// only once, however many pauses are added.
        /// </summary>
        AddWorkdayAddPausePage _addWorkdayAddPausePage;

        /// <summary>
        /// Filled by LoadUsersAsync on a background task and stays null until the load succeeds.
        /// Its order matches the PickerUsers indexes used in SaveWorkday.
        /// </summary>
        List<User> _users;

        /// <summary>
        /// Fourteen digits, 24-hour, with no separators, so a time of 10:30:05 ends in 103005. Used
        /// both to write the DTO strings and to parse them back in LoadPauses.
        /// </summary>
        const string DATE_FORMAT = "yyyyMMddHHmmss";

        public AddWorkdayPage()
        {
            InitializeComponent();

            InitializeToolBar();

            _gv = GlobalVariables.Instance;

            _pauses = new List<TimeRecordPauseInfoDTO>();

            // Both privileged roles load the user list. Any other role saves for itself, so the
            // employee picker is hidden.
            if(_gv.LoggedUser.Role == ERole.Manager)
            {
                // Runs off the UI thread, which is why LoadUsersAsync marshals every alert and
                // picker change back with BeginInvokeOnMainThread.
                Task.Run(async () => await LoadUsersAsync());
            }
            else if(_gv.LoggedUser.Role == ERole.TeamLeader)
            {
                Task.Run(async () => await LoadUsersAsync());
            }
            else
            {
                StackSelectEmployee.IsVisible = false;   
            }

            LoadPauses();
            StartDateTimeEntry.DateChanged += StartDateTimeEntry_DateChanged;
        }


        private async Task LoadUsersAsync()
        {
            try
            {
                _users = await _gv.GetUsersBL().GetAllAsync();
            }
            catch (NoInternetConnectionException)
            {
                // On failure the picker stays empty and _users stays null, so SaveWorkday finds no
                // selected index and keeps userId at 0.
                Device.BeginInvokeOnMainThread(() =>
                {
                    DisplayAlert(AppResources.Alert_Informative, AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                });
                return;
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    DisplayAlert(AppResources.Alert_Warning, ex.Message, AppResources.Alert_Ok);
                });
                return;
            }
            if (_users != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Cleared before refilling so a repeated load does not duplicate entries.
                    // Index 0 then preselects the first user.
                    PickerUsers.Items.Clear();
                    foreach (var user in _users)
                    {
                        PickerUsers.Items.Add(user.ToString());
                    }

                    PickerUsers.SelectedIndex = 0;
                });
            }
        }

        private void StartDateTimeEntry_DateChanged(object sender, EventArgs e)
        {
            // Moves the end entry's default to the newly chosen start, so the end defaults from
            // the workday start.
            EndDateTimeEntry.SetDefaultDate(StartDateTimeEntry.GetDate());
        }

        private void InitializeToolBar()
        {
            var item = new ToolbarItem(AppResources.Ok, "", SaveWorkday);
            this.ToolbarItems.Add(item);
        }

        private void AddPause_Clicked(object sender, EventArgs e)
        {
            if (_addWorkdayAddPausePage == null)
            {
                _addWorkdayAddPausePage = new AddWorkdayAddPausePage();
                _addWorkdayAddPausePage.PauseAddedEvent += Page_PauseAddedEvent;
            }
            else
            {
                // On a reused instance, clears the previous pause's description, reason and dates
                // before showing it again.
                _addWorkdayAddPausePage.CleanFields();
            }

            //We establish the workday start date as the default date for the new pause
            _addWorkdayAddPausePage.SetDefaultDate(StartDateTimeEntry.GetDate());
            this.Navigation.PushAsync(_addWorkdayAddPausePage);
        }

        private void Page_PauseAddedEvent(object sender, EventArgs e)
        {
            // Reads values from the pause page, which has already checked that both dates parse
            // before raising the event. The reason and description reflect the picker state at
            // that moment.
            TimeRecordPauseInfoDTO pause = new TimeRecordPauseInfoDTO();
            pause.StartPauseLocalDateInString = _addWorkdayAddPausePage.GetStartDate().ToString(DATE_FORMAT);
            pause.PauseDescription = _addWorkdayAddPausePage.GetDescription();
            pause.PauseReason = _addWorkdayAddPausePage.GetReason();     
            pause.EndPauseLocalDateInString = _addWorkdayAddPausePage.GetEndDate().ToString(DATE_FORMAT);

            _pauses.Add(pause);
            // Redraws the whole list from _pauses, not just the new entry.
            LoadPauses();
        }

        private async void SaveWorkday()
        {
            // These are placeholders only: both are overwritten by the entries, or the method
            // returns from the catch.
            var startDate = DateTime.Now;
            var endDate = DateTime.Now;

            try
            {

                startDate = StartDateTimeEntry.GetDate();
                endDate = EndDateTimeEntry.GetDate();
            }
            catch
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorWrongDates, AppResources.Alert_Ok);
                return;
            }
            try
            {

                // Stays 0 when a manager or team leader has no user selected, for example after
                // the user list failed to load.
                long userId = 0;
                if (_gv.LoggedUser.Role == ERole.Manager || _gv.LoggedUser.Role == ERole.TeamLeader)
                {
                    var index = PickerUsers.SelectedIndex;
                    if (index >= 0)
                    {
                        var user = _users[index];

                        userId = user.Id;
                    }
                }
                else
                {
                    userId = _gv.LoggedUser.Id;
                }

                // Any owner other than the logged user, including 0, is first checked for pending
                // assisted time records. If there are any, the workday is not sent.
                if (userId != _gv.LoggedUser.Id)
                {
                    var numberAssistedTimeRecordsGeneratedForDay = await _gv.GetAssistedTimeRecordsBL().GetNumberAssistedTimeRecordsGeneratedForUserAsync(userId);
                    if (numberAssistedTimeRecordsGeneratedForDay > 0)
                    {
                        await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_CannotWorkdayAddAsUserHasPendingAssistedTimeRecords, AppResources.Alert_Ok);
                        return;
                    }
                }


                var timeRecord = new AddOfflineWorkdayDTO();
                timeRecord.TimeRecordOwnerId = userId;
                timeRecord.StartWorkDayLocalDateInString = startDate.ToString(DATE_FORMAT);
                timeRecord.EndWorkDayLocalDateInString = endDate.ToString(DATE_FORMAT);
                // The DTO references the page's own list, not a copy.
                timeRecord.TimeRecordPauseInfoDTOs = _pauses;

                await _gv.GetTimeRecordBL().AddOfflineWorkdayAsync(timeRecord);

                WorkdayAddedEvent?.Invoke(this, null);


                // Only managers skip the pending-approval notice. Team leaders and other roles see
                // it before the page closes.
                if (_gv.LoggedUser.Role != ERole.Manager)
                {
                    await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_PendingApproval, AppResources.Alert_Ok);
                }

                this.Navigation.PopAsync();
            }
            catch (ResumePriorPauseException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorResumePriorPauseException, AppResources.Alert_Ok);
            }
            catch (PausePriorStartDateException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorPausePriorStartDateException, AppResources.Alert_Ok);
            }
            catch (PauseLaterEndDateException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorPauseLaterEndDateException, AppResources.Alert_Ok);

            }
            catch (ResumeLaterEndDateException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorResumeLaterEndDateException, AppResources.Alert_Ok);
            }
            catch (NoInternetConnectionException)
            {
                // Shown through the application's main page on the main thread, rather than
                // through this page's own DisplayAlert.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(AppResources.Alert_Informative,
                    AppResources.ExceptionInternetConnection, AppResources.Alert_Ok);
                }
                );
            }
            catch (NewWorkdayOverlapsWithaRequestedHolidayException)
            {
                await DisplayAlert(AppResources.Alert_Warning, AppResources.TimeRecordPanel_NewWorkdayOverlapsWithaRequestedHolidayException, AppResources.Ok);

            }
            catch (Exception)
            {
                // Reached for any exception not matched above. The page stays open with a generic
                // adding error.
                await DisplayAlert(AppResources.Alert_Warning, AppResources.AddWorkday_ErrorAdding, AppResources.Alert_Ok);
            }
        }

        /// <summary>
        /// Loads pause entries info in an xamarin list
        /// </summary>
        private void LoadPauses()
        {
            if(_pauses.Count == 0)
            {
                StackNoPauses.IsVisible = true;
                PausesList.IsVisible = false;
            }
            else
            {
                StackNoPauses.IsVisible = false;
                PausesList.IsVisible = true;

                var listPauseViewModel = new List<PauseInfoViewModel>();
                foreach (var pause in _pauses)
                {
                    var start = DateTime.ParseExact(pause.StartPauseLocalDateInString, DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                    var end = DateTime.ParseExact(pause.EndPauseLocalDateInString, DATE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);

                    var pauseViewModel = new PauseInfoViewModel();
                    // For example, a pause from 10:30:00 to 10:45:00 gives a 15-minute span, shown
                    // as 10:30 - 10:45, with 900 seconds passed to ToReadableString.
                    var pauseDuration = end.Subtract(start);

                    pauseViewModel.DateInterval = start.ToString("HH:mm") + " - " + end.ToString("HH:mm");
                    pauseViewModel.Duration = DateUtils.ToReadableString(Convert.ToInt64(pauseDuration.TotalSeconds), false);
                    pauseViewModel.Image = pause.PauseReason.GetImageFile();
                    listPauseViewModel.Add(pauseViewModel);
                }

                PausesList.ItemsSource = listPauseViewModel;
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(AddWorkdayPage), "root");
        }
    }

    /// <summary>
    /// Row data for PausesList, one per pause: two display strings and an image file name, all
    /// rebuilt by LoadPauses.
    /// </summary>
    class PauseInfoViewModel
    {
        public string DateInterval { get; set; }
        public string Duration { get; set; }
        public string Image { get; set; }
    }
}
#pragma warning restore CS0618 // Ignore obsolete Xamarin.Forms items
