/*
 * Drives a screen for viewing and editing one time record, which the page must supply through
 * TimeRecord, Navigation and InitToolbar before any command runs. On appearing it splits the
 * record's local time into a date value and a time value for the pickers, and chooses which panels
 * to show from whether the record is validated. It hides the address when there is no usable
 * location source. Save joins the picker values back into a local DateTime, can clear the stored
 * position, sends the record to TimeRecordsBL and pops the page. Unvalidate clears the validation
 * fields and redraws the screen. Each guarded command turns the shared CanExecute flag off while
 * it runs, and errors are shown through MessagingService.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Plugin.Geolocator;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class TimeRecordEditViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private AssistedTimeRecordsBL assistedTimeRecordsBL;
        private TimeRecordsBL timeRecordsBL;
        /// <summary>
        /// Each dependency defaults to null, so the caller must pass the services that the commands
        /// use. The three guarded commands run async lambdas and read the shared CanExecute flag as
        /// their predicate.
        /// </summary>
        public TimeRecordEditViewModel(
            MessagingService _messagingService = null,
            AssistedTimeRecordsBL _assistedTimeRecordsBL = null,
            TimeRecordsBL _timeRecordsBL = null
            )
        {
            // To allow for us to mock the services
            messagingService = _messagingService;
            assistedTimeRecordsBL = _assistedTimeRecordsBL;
            timeRecordsBL = _timeRecordsBL;

            Title = AppResources.TimeRecordEdit_Title;

            OnAppearingCommand = new Command(
                async () => await ExecuteOnAppearingCommand(),
                () => { return CanExecute; });

            // This command has no CanExecute predicate, so it stays runnable while other commands
            // are busy, and its body does nothing.
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            UnvalidateTimeRecordCommand = new Command(
                async () => await ExecuteUnvalidateTimeRecordCommand(),
                () => { return CanExecute; });

            SaveTimeRecordCommand = new Command(
                async () => await ExecuteSaveTimeRecordCommand(),
                () => { return CanExecute; });
        }

        #region READ PROPS ***********************************************
        /// <summary>
        /// These are set by the page. TimeRecord is read and changed by every command, and
        /// InitToolbar is called with "Save" or "Unvalidate" to build the toolbar.
        /// </summary>
        public INavigation Navigation { get; set; }
        public TimeRecordExtended TimeRecord { get; set; }
        public Action<string> InitToolbar { get; set; }
        #endregion

        #region WRITE PROPS ***********************************************
        private bool canExecute = true;
        /// <summary>
        /// Setting the flag re-evaluates all three guarded commands, so bound buttons are disabled
        /// while a command runs. Each command sets it to false at the start and back to true in its
        /// finally block.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                UnvalidateTimeRecordCommand.ChangeCanExecute();
                SaveTimeRecordCommand.ChangeCanExecute();
            }
        }

        private bool stackUnvalidateIsVisible = false;
        public bool StackUnvalidateIsVisible
        {
            get => stackUnvalidateIsVisible;
            set
            {
                SetProperty(ref stackUnvalidateIsVisible, value);
            }
        }

        private bool stackTimeRecordInfoIsVisible = true;
        public bool StackTimeRecordInfoIsVisible
        {
            get => stackTimeRecordInfoIsVisible;
            set
            {
                SetProperty(ref stackTimeRecordInfoIsVisible, value);
            }
        }

        /// <summary>
        /// Holds the date part of the record's local time, at midnight; it is combined with
        /// PickerTimeTime on save.
        /// </summary>
        private DateTime pickerDateDate;
        public DateTime PickerDateDate
        {
            get => pickerDateDate;
            set
            {
                SetProperty(ref pickerDateDate, value);
            }
        }

        private TimeSpan pickerTimeTime;
        public TimeSpan PickerTimeTime
        {
            get => pickerTimeTime;
            set
            {
                SetProperty(ref pickerTimeTime, value);
            }
        }

        private bool stackAddressIsVisible = true;
        public bool StackAddressIsVisible
        {
            get => stackAddressIsVisible;
            set
            {
                SetProperty(ref stackAddressIsVisible, value);
            }
        }

        /// <summary>
        /// When this is switched off, saving removes the position from the record before the
        /// update.
        /// </summary>
        private bool switchMaintainPositionIsToggled = true;
        public bool SwitchMaintainPositionIsToggled
        {
            get => switchMaintainPositionIsToggled;
            set
            {
                SetProperty(ref switchMaintainPositionIsToggled, value);
            }
        }
        #endregion

        #region COMMANDS ***********************************************
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command UnvalidateTimeRecordCommand { get; }
        public Command SaveTimeRecordCommand { get; }
        #endregion

        #region COMMAND EXECUTION **************************************
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // The loading dialog is disposed when the using block exits, even on an exception,
                // so it is already closed before the catch blocks show a message.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    InitializeScreen();
                    // Splits the local time so that each picker edits its own part; a record at
                    // 14:30 gives that day at 00:00 plus a TimeSpan of 14:30:00.
                    PickerDateDate = TimeRecord.LocalTime.Date;
                    PickerTimeTime = TimeRecord.LocalTime.TimeOfDay;

                    // If the source is not defined, the address doesn´t have to be shown
                    if (TimeRecord.GeoInformation == null ||
                        TimeRecord.GeoInformation.Source == ELocationSource.CannotDetect ||
                        TimeRecord.GeoInformation.Source == ELocationSource.NotAuthorized)
                    {
                        // Nothing in this class sets the flag back to true; it only starts as
                        // true.
                        StackAddressIsVisible = false;
                    }
                }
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
        private void ExecuteOnDisappearingCommand() { }
        private async Task ExecuteUnvalidateTimeRecordCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // The server call runs first, and the local validation fields are cleared only
                    // after it succeeds, so on failure the screen keeps showing the validated
                    // state.
                    await timeRecordsBL.UnvalidateTimeRecordAsync(TimeRecord.Id);

                    // Display confirmation message
                    await messagingService.ShowInfoAsync(AppResources.TimeRecordEdit_TimeRecordUnvalidated);

                    // Remember the time record is not validated any more
                    TimeRecord.ValidatedBy = null;
                    TimeRecord.ValidationDate = null;

                    // With ValidationDate now null, InitializeScreen takes the not-validated
                    // branch: it shows the Save toolbar and the info panel.
                    InitializeScreen();
                }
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
        private async Task ExecuteSaveTimeRecordCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // You cannot modify the time record, if there are assisted time records pending for it
                    if (TimeRecord.UserId != SessionData.LoggedUser.Id)
                    {
                        // The count is checked only when editing another user's record. A count
                        // above zero returns before TimeRecord is changed, and the finally block
                        // still re-enables the commands.
                        var numberOfAssistedTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedForUserAsync(TimeRecord.UserId);
                        if (numberOfAssistedTimeRecords > 0)
                        {
                            await messagingService.ShowWarningAsync(AppResources.TimeRecordEdit_CannotEditAsUserHasPendingAssistedTimeRecords);
                            return;
                        }
                    }

                    var _localTime = PickerDateDate;
                    // Adds the time of day as milliseconds to the date at midnight; for example,
                    // 52,200,000 ms gives 14:30 on the picked date.
                    _localTime = _localTime.AddMilliseconds(PickerTimeTime.TotalMilliseconds);
                    // SpecifyKind marks the value as Local without shifting the clock time.
                    var localtime = DateTime.SpecifyKind(_localTime, DateTimeKind.Local);
                    TimeRecord.LocalTime = localtime;

                    if (!SwitchMaintainPositionIsToggled)
                    {
                        // The source is set to NotAuthorized, which is one of the values that
                        // hides the address panel the next time the screen appears.
                        TimeRecord.GeoInformation.Source = ELocationSource.NotAuthorized;
                        TimeRecord.GeoInformation.Latitude = null;
                        TimeRecord.GeoInformation.Longitude = null;
                        TimeRecord.GeoInformation.Address = "";
                    }

                    // Only a true result pops the page. A false result leaves the user on this
                    // screen, with the new time and position already written into TimeRecord in
                    // memory.
                    var success = await timeRecordsBL.UpdateAsync(TimeRecord.ToTimeRecord());
                    if (success)
                    {
                        // Users who are not managers see a pending-approval warning before the
                        // page closes.
                        if (SessionData.LoggedUser.Role != ERole.Manager)
                        {
                            await messagingService.ShowWarningAsync(AppResources.TimeRecordEdit_PendingApproval);
                        }

                        await Navigation.PopAsync();
                    }
                }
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

        #region NON COMMAND METHODS ************************************
        /// <summary>
        /// Chooses one of two layouts from ValidationDate. A validated record shows the unvalidate
        /// panel and hides the info panel. Any other record gets the Save toolbar and the info
        /// panel. Exceptions are rethrown to the calling command's catch blocks.
        /// </summary>
        private void InitializeScreen()
        {
            try
            {
                // Initialize the screen based on validationDate (validated or not)
                if (TimeRecord.ValidationDate.HasValue)
                {
                    StackUnvalidateIsVisible = true;
                    StackTimeRecordInfoIsVisible = false;

                    // Only add the "Unvalidate" button if the validated time record is mine...
                    if (TimeRecord.UserId == SessionData.LoggedUser.Id)
                    {
                        // For someone else's validated record, InitToolbar is not called, so this
                        // method adds no toolbar action.
                        InitToolbar("Unvalidate");
                    }
                }
                else
                {
                    InitToolbar("Save");
                    StackUnvalidateIsVisible = false;
                    StackTimeRecordInfoIsVisible = true;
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
}
