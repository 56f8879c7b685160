/*
 * Backs a page for creating, editing and deleting a weekly schedule template that stores, for each
 * weekday, how many minutes must be worked. OnAppearingCommand fills fourteen bound pickers, one
 * hour picker and one minute picker per day. For a new template it uses defaults; for a stored one
 * it splits each day's minutes into an hour and a minute choice. SaveCommand turns the selected
 * picker texts back into minutes and adds or updates the template through UsersSchedulesBL.
 * ScheduleId carries the mode between these steps: null on entry means a new template and is set
 * to 0, which Save treats as add. CanExecute is cleared while a guarded command runs and restored
 * in its finally block.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.BL;
using RalleLia.MessageService;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Syncfusion.SfComboBox.XForms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Each weekday has two picker pairs, each made of an ItemsSource list of display strings and a
    /// SelectedIndex. The index starts at -1 and gets a real position only when OnAppearingCommand
    /// fills the lists through FillHourPicker and FillMinutesPicker.
    /// </summary>
    public class UserScheduleTemplateViewModel : BaseViewModel
    {
        #region Services

        /// <summary>
        /// Shows warnings, messages and info texts. The constructor accepts null here, but every
        /// command body calls it without a check, so a page that runs the commands must supply it.
        /// </summary>
        private readonly MessagingService messagingService;
        /// <summary>
        /// Loads, adds, updates and deletes the templates. Like messagingService it is used without
        /// null checks in the command bodies.
        /// </summary>
        private readonly UsersSchedulesBL usersSchedulesBL;

        #endregion

        #region Fields

        /// <summary>
        /// Starts true and is written directly rather than through the CanExecute setter. That
        /// setter calls ChangeCanExecute on commands that exist only once the constructor has
        /// created them.
        /// </summary>
        private bool canExecute = true;

        /// <summary>
        /// The two header texts are chosen in OnAppearing according to whether ScheduleId was null
        /// (add) or set (update).
        /// </summary>
        private string headerTitleText;
        private string headerDescriptionText;
        /// <summary>
        /// Bound to the name entry. Save trims it and refuses to continue when the result is empty.
        /// </summary>
        private string scheduleNameEntryText;

        /// <summary>
        /// Monday hour list. FillHourPicker replaces it wholesale with 24 entries from "0 h." to
        /// "23 h.", so the binding sees a new collection rather than changed items.
        /// </summary>
        private ObservableCollection<string> pickerHoursMondayItemsSource;

        public ObservableCollection<string> PickerHoursMondayItemsSource
        {
            get { return pickerHoursMondayItemsSource; }
            set { SetProperty(ref pickerHoursMondayItemsSource, value); }
        }

        /// <summary>
        /// Stays -1 until OnAppearing fills the pickers. After that it is always at least 0,
        /// because the fill methods fall back to index 0 when the wanted value is missing. Save
        /// indexes the list with it.
        /// </summary>
        private int pickerHoursMondaySelectedIndex = -1;

        public int PickerHoursMondaySelectedIndex
        {
            get { return pickerHoursMondaySelectedIndex; }
            set { SetProperty(ref pickerHoursMondaySelectedIndex, value); }
        }

        /// <summary>
        /// Monday minute list, rebuilt by FillMinutesPicker with exactly four quarter-hour entries:
        /// 0, 15, 30 and 45 minutes.
        /// </summary>
        private ObservableCollection<string> pickerMinutesMondayItemsSource;

        public ObservableCollection<string> PickerMinutesMondayItemsSource
        {
            get { return pickerMinutesMondayItemsSource; }
            set { SetProperty(ref pickerMinutesMondayItemsSource, value); }
        }

        /// <summary>
        /// Index into the four minute entries, so 0 to 3 once filled. For example, 2 means "30
        /// min.".
        /// </summary>
        private int pickerMinutesMondaySelectedIndex = -1;

        public int PickerMinutesMondaySelectedIndex
        {
            get { return pickerMinutesMondaySelectedIndex; }
            set { SetProperty(ref pickerMinutesMondaySelectedIndex, value); }
        }

        /// <summary>
        /// Tuesday through Sunday repeat the Monday pattern. Each day has an hour list, a minute
        /// list and an index for each, all written together by the setter lambdas in OnAppearing.
        /// </summary>
        private ObservableCollection<string> pickerHoursTuesdayItemsSource;

        public ObservableCollection<string> PickerHoursTuesdayItemsSource
        {
            get { return pickerHoursTuesdayItemsSource; }
            set { SetProperty(ref pickerHoursTuesdayItemsSource, value); }
        }

        private int pickerHoursTuesdaySelectedIndex = -1;

        public int PickerHoursTuesdaySelectedIndex
        {
            get { return pickerHoursTuesdaySelectedIndex; }
            set { SetProperty(ref pickerHoursTuesdaySelectedIndex, value); }
        }

        private ObservableCollection<string> pickerMinutesTuesdayItemsSource;

        public ObservableCollection<string> PickerMinutesTuesdayItemsSource
        {
            get { return pickerMinutesTuesdayItemsSource; }
            set { SetProperty(ref pickerMinutesTuesdayItemsSource, value); }
        }

        private int pickerMinutesTuesdaySelectedIndex = -1;

        public int PickerMinutesTuesdaySelectedIndex
        {
            get { return pickerMinutesTuesdaySelectedIndex; }
            set { SetProperty(ref pickerMinutesTuesdaySelectedIndex, value); }
        }

        private ObservableCollection<string> pickerHoursWednesdayItemsSource;

        public ObservableCollection<string> PickerHoursWednesdayItemsSource
        {
            get { return pickerHoursWednesdayItemsSource; }
            set { SetProperty(ref pickerHoursWednesdayItemsSource, value); }
        }

        private int pickerHoursWednesdaySelectedIndex = -1;

        public int PickerHoursWednesdaySelectedIndex
        {
            get { return pickerHoursWednesdaySelectedIndex; }
            set { SetProperty(ref pickerHoursWednesdaySelectedIndex, value); }
        }

        private ObservableCollection<string> pickerMinutesWednesdayItemsSource;

        public ObservableCollection<string> PickerMinutesWednesdayItemsSource
        {
            get { return pickerMinutesWednesdayItemsSource; }
            set { SetProperty(ref pickerMinutesWednesdayItemsSource, value); }
        }

        private int pickerMinutesWednesdaySelectedIndex = -1;

        public int PickerMinutesWednesdaySelectedIndex
        {
            get { return pickerMinutesWednesdaySelectedIndex; }
            set { SetProperty(ref pickerMinutesWednesdaySelectedIndex, value); }
        }

        private ObservableCollection<string> pickerHoursThursdayItemsSource;

        public ObservableCollection<string> PickerHoursThursdayItemsSource
        {
            get { return pickerHoursThursdayItemsSource; }
            set { SetProperty(ref pickerHoursThursdayItemsSource, value); }
        }

        private int pickerHoursThursdaySelectedIndex = -1;

        public int PickerHoursThursdaySelectedIndex
        {
            get { return pickerHoursThursdaySelectedIndex; }
            set { SetProperty(ref pickerHoursThursdaySelectedIndex, value); }
        }

        private ObservableCollection<string> pickerMinutesThursdayItemsSource;

        public ObservableCollection<string> PickerMinutesThursdayItemsSource
        {
            get { return pickerMinutesThursdayItemsSource; }
            set { SetProperty(ref pickerMinutesThursdayItemsSource, value); }
        }

        private int pickerMinutesThursdaySelectedIndex = -1;

        public int PickerMinutesThursdaySelectedIndex
        {
            get { return pickerMinutesThursdaySelectedIndex; }
            set { SetProperty(ref pickerMinutesThursdaySelectedIndex, value); }
        }

        /// <summary>
        /// Friday hour pair. It is filled and read exactly like Monday, with the same default of 8
        /// hours for new templates.
        /// </summary>
        private ObservableCollection<string> pickerHoursFridayItemsSource;

        public ObservableCollection<string> PickerHoursFridayItemsSource
        {
            get { return pickerHoursFridayItemsSource; }
            set { SetProperty(ref pickerHoursFridayItemsSource, value); }
        }

        private int pickerHoursFridaySelectedIndex = -1;

        public int PickerHoursFridaySelectedIndex
        {
                get { return pickerHoursFridaySelectedIndex; }
            set { SetProperty(ref pickerHoursFridaySelectedIndex, value); }
        }

            private ObservableCollection<string> pickerMinutesFridayItemsSource;

            public ObservableCollection<string> PickerMinutesFridayItemsSource
        {
            get { return pickerMinutesFridayItemsSource; }
            set { SetProperty(ref pickerMinutesFridayItemsSource, value); }
        }

        private int pickerMinutesFridaySelectedIndex = -1;

        public int PickerMinutesFridaySelectedIndex
        {
            get { return pickerMinutesFridaySelectedIndex; }
            set { SetProperty(ref pickerMinutesFridaySelectedIndex, value); }
        }

            private ObservableCollection<string> pickerHoursSaturdayItemsSource;

            public ObservableCollection<string> PickerHoursSaturdayItemsSource
        {
            get { return pickerHoursSaturdayItemsSource; }
            set { SetProperty(ref pickerHoursSaturdayItemsSource, value); }
        }

        private int pickerHoursSaturdaySelectedIndex = -1;

        public int PickerHoursSaturdaySelectedIndex
        {
                get { return pickerHoursSaturdaySelectedIndex; }
            set { SetProperty(ref pickerHoursSaturdaySelectedIndex, value); }
        }

            private ObservableCollection<string> pickerMinutesSaturdayItemsSource;

            public ObservableCollection<string> PickerMinutesSaturdayItemsSource
        {
            get { return pickerMinutesSaturdayItemsSource; }
            set { SetProperty(ref pickerMinutesSaturdayItemsSource, value); }
        }

        private int pickerMinutesSaturdaySelectedIndex = -1;

        public int PickerMinutesSaturdaySelectedIndex
        {
                get { return pickerMinutesSaturdaySelectedIndex; }
            set { SetProperty(ref pickerMinutesSaturdaySelectedIndex, value); }
        }

            /// <summary>
            /// Sunday pickers. Together with Saturday they are filled and saved like the weekdays,
            /// so a weekend day defaults to 8 h. 0 min. for a new template.
            /// </summary>
            private ObservableCollection<string> pickerHoursSundayItemsSource;

            public ObservableCollection<string> PickerHoursSundayItemsSource
        {
            get { return pickerHoursSundayItemsSource; }
            set { SetProperty(ref pickerHoursSundayItemsSource, value); }
        }

        private int pickerHoursSundaySelectedIndex = -1;

        public int PickerHoursSundaySelectedIndex
        {
                get { return pickerHoursSundaySelectedIndex; }
            set { SetProperty(ref pickerHoursSundaySelectedIndex, value); }
        }

            private ObservableCollection<string> pickerMinutesSundayItemsSource;

            public ObservableCollection<string> PickerMinutesSundayItemsSource
        {
            get { return pickerMinutesSundayItemsSource; }
            set { SetProperty(ref pickerMinutesSundayItemsSource, value); }
        }

        /// <summary>
        /// Last of the fourteen selected indexes. GetTotalMinutes reads this one for the Sunday
        /// argument of the add and update calls.
        /// </summary>
        private int pickerMinutesSundaySelectedIndex = -1;

        public int PickerMinutesSundaySelectedIndex
        {
            get { return pickerMinutesSundaySelectedIndex; }
            set { SetProperty(ref pickerMinutesSundaySelectedIndex, value); }
        }

        #endregion

        #region Props

        /// <summary>
        /// Set by the page. Save and Delete call PopAsync on it after a successful operation, so it
        /// must be assigned before those commands run.
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Mode flag. Null means the page opened for a new template, and 0 means a new template
        /// whose pickers OnAppearing has already filled. Any other value is the id of a stored
        /// template that is loaded and later updated or deleted.
        /// </summary>
        public long? ScheduleId { get; set; }
        /// <summary>
        /// Invoked when a stored template loads, with no null check, so the page must set it before
        /// appearing with an id.
        /// </summary>
        public Action ShowDeleteToolbar { get; set; }

        /// <summary>
        /// Every write notifies the three guarded commands, so their enabled state follows the
        /// flag. OnDisappearingCommand has no canExecute and is never disabled.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                SaveCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
            }
        }

        public string HeaderTitleText
        {
            get { return headerTitleText; }
            set { SetProperty(ref headerTitleText, value); }
        }

        public string HeaderDescriptionText
        {
            get { return headerDescriptionText; }
            set { SetProperty(ref headerDescriptionText, value); }
        }

        public string ScheduleNameEntryText
        {
                get { return scheduleNameEntryText; }
            set { SetProperty(ref scheduleNameEntryText, value); }
        }

        #endregion

            #region Commands

            /// <summary>
            /// OnAppearing, Save and Delete share the same canExecute, so while any of them runs
            /// all three report disabled.
            /// </summary>
            public Command OnAppearingCommand { private set; get; }
        public Command OnDisappearingCommand { private set; get; }
        public Command SaveCommand { private set; get; }
        public Command DeleteCommand { private set; get; }

        #endregion

        /// <summary>
        /// The suffixes are glued to numbers for display, so 8 becomes "8 h.". GetHoursToSave and
        /// GetMinutesToSave strip them again, so changing a suffix changes both the display and the
        /// parse.
        /// </summary>
        private static string HOUR_SUFFIX = " h.";
        private static string MINUTES_SUFFIX = " min.";

        /// <summary>
        /// Hour preselected for every day of a new template. With minutes at index 0, each new day
        /// starts as "8 h." and "0 min.", which saves as 480 minutes.
        /// </summary>
        private static int DEFAULT_HOUR_SELECTED = 8;

        private enum day
        {
            monday = 0,
            tuesday = 1,
            wednesday = 2,
            thursday = 3,
            friday = 4,
            saturday = 5,
            sunday = 6
        }

        /// <summary>
        /// Both services are optional and default to null. The commands are created here, before
        /// any code path can call the CanExecute setter that refers to them.
        /// </summary>
        public UserScheduleTemplateViewModel(MessagingService _messagingService = null,
            UsersSchedulesBL _usersSchedulesBL = null)
        {
            messagingService = _messagingService;
            usersSchedulesBL = _usersSchedulesBL;

            Title = Resources.AppResources.UserScheduleTemplate_Title;

            // The async lambdas make these commands fire-and-forget. A second tap is held off only
            // because each body sets CanExecute to false before its first await.
            OnAppearingCommand = new Command(
                execute: async () => await this.ExecuteOnAppearingCommand(),
                canExecute: () => CanExecute);

            OnDisappearingCommand = new Command(
                execute: () => this.ExecuteOnDisappearingCommand());

            SaveCommand = new Command(
                execute: async () => await this.ExecuteSaveCommand(),
                canExecute: () => CanExecute);

            DeleteCommand = new Command(
                execute: async () => await this.ExecuteDeleteCommand(),
                canExecute: () => CanExecute);
        }

        /// <summary>
        /// Prepares the pickers and header for either mode. All fourteen picker properties are
        /// written through setter lambdas, because the fill methods return nothing and deliver
        /// their results only by calling setter.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // The loading indicator is disposed when the using block ends, including when an
                // exception leaves it, so it is gone before the catch shows a warning.
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    CanExecute = false;

                        // A null id means the page opened to create a template. Every day gets the
                        // default hour and 0 minutes, and the name entry is left untouched.
                        if(ScheduleId == null)
                        {
                            HeaderTitleText = Resources.AppResources.UserScheduleTemplate_AddHeaderTitle;
                            HeaderDescriptionText = Resources.AppResources.UserScheduleTemplate_AddHeaderDescription;

                            FillHourPicker(PickerHoursMondayItemsSource, PickerHoursMondaySelectedIndex, setter:(List,Index) => { PickerHoursMondayItemsSource = List; PickerHoursMondaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                            FillMinutesPicker(PickerMinutesMondayItemsSource, PickerMinutesMondaySelectedIndex, setter: (List, Index) => { PickerMinutesMondayItemsSource = List; PickerMinutesMondaySelectedIndex = Index; }, 0);

                                FillHourPicker(PickerHoursTuesdayItemsSource, PickerHoursTuesdaySelectedIndex, setter: (List, Index) => { PickerHoursTuesdayItemsSource = List; PickerHoursTuesdaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                                FillMinutesPicker(PickerMinutesTuesdayItemsSource, PickerMinutesTuesdaySelectedIndex, setter: (List, Index) => { PickerMinutesTuesdayItemsSource = List; PickerMinutesTuesdaySelectedIndex = Index; }, 0);

                                    FillHourPicker(PickerHoursWednesdayItemsSource, PickerHoursWednesdaySelectedIndex, setter: (List, Index) => { PickerHoursWednesdayItemsSource = List; PickerHoursWednesdaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                                    FillMinutesPicker(PickerMinutesWednesdayItemsSource, PickerMinutesWednesdaySelectedIndex, setter: (List, Index) => { PickerMinutesWednesdayItemsSource = List; PickerMinutesWednesdaySelectedIndex = Index; }, 0);

                                        FillHourPicker(PickerHoursThursdayItemsSource, PickerHoursThursdaySelectedIndex, setter: (List, Index) => { PickerHoursThursdayItemsSource = List; PickerHoursThursdaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                                        FillMinutesPicker(PickerMinutesThursdayItemsSource, PickerMinutesThursdaySelectedIndex, setter: (List, Index) => { PickerMinutesThursdayItemsSource = List; PickerMinutesThursdaySelectedIndex = Index; }, 0);

                                            FillHourPicker(PickerHoursFridayItemsSource, PickerHoursFridaySelectedIndex, setter: (List, Index) => { PickerHoursFridayItemsSource = List; PickerHoursFridaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                                            FillMinutesPicker(PickerMinutesFridayItemsSource, PickerMinutesFridaySelectedIndex, setter: (List, Index) => { PickerMinutesFridayItemsSource = List; PickerMinutesFridaySelectedIndex = Index; }, 0);

                                                FillHourPicker(PickerHoursSaturdayItemsSource, PickerHoursSaturdaySelectedIndex, setter: (List, Index) => { PickerHoursSaturdayItemsSource = List; PickerHoursSaturdaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                                                FillMinutesPicker(PickerMinutesSaturdayItemsSource, PickerMinutesSaturdaySelectedIndex, setter: (List, Index) => { PickerMinutesSaturdayItemsSource = List; PickerMinutesSaturdaySelectedIndex = Index; }, 0);

                                                    FillHourPicker(PickerHoursSundayItemsSource, PickerHoursSundaySelectedIndex, setter: (List, Index) => { PickerHoursSundayItemsSource = List; PickerHoursSundaySelectedIndex = Index; }, DEFAULT_HOUR_SELECTED);
                                                    FillMinutesPicker(PickerMinutesSundayItemsSource, PickerMinutesSundaySelectedIndex, setter: (List, Index) => { PickerMinutesSundayItemsSource = List; PickerMinutesSundaySelectedIndex = Index; }, 0);

                            // Moves the mode from null to 0, so Save takes the add branch instead
                            // of calling update with an id.
                            ScheduleId = 0;
                        }
                        else
                        {
                            HeaderTitleText = Resources.AppResources.UserScheduleTemplate_UpdateHeaderTitle;
                            HeaderDescriptionText = Resources.AppResources.UserScheduleTemplate_UpdateHeaderDescription;

                            // Fetches the stored template. Each day's MustWorkMinutes value is
                            // later split with GetHours and GetMinutes into picker choices.
                            var schedule = await usersSchedulesBL.GetVariableScheduleTemplateAsync(ScheduleId.Value);

                            // When nothing is returned, the header is already set to update but
                            // the pickers, the name and the delete toolbar are left as they were.
                            if (schedule != null)
                            {
                                ShowDeleteToolbar();

                                ScheduleNameEntryText = schedule.Name;

                                // Example: 510 stored minutes give GetHours 8 and GetMinutes 30.
                                // This selects "8 h." at index 8 and "30 min." at index 2.
                                FillHourPicker(PickerHoursMondayItemsSource, PickerHoursMondaySelectedIndex, setter: (List, Index) => { PickerHoursMondayItemsSource = List; PickerHoursMondaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnMonday));
                                FillMinutesPicker(PickerMinutesMondayItemsSource, PickerMinutesMondaySelectedIndex, setter: (List, Index) => { PickerMinutesMondayItemsSource = List; PickerMinutesMondaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnMonday));

                                    FillHourPicker(PickerHoursTuesdayItemsSource, PickerHoursTuesdaySelectedIndex, setter: (List, Index) => { PickerHoursTuesdayItemsSource = List; PickerHoursTuesdaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnTuesday));
                                    FillMinutesPicker(PickerMinutesTuesdayItemsSource, PickerMinutesTuesdaySelectedIndex, setter: (List, Index) => { PickerMinutesTuesdayItemsSource = List; PickerMinutesTuesdaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnTuesday));

                                    FillHourPicker(PickerHoursWednesdayItemsSource, PickerHoursWednesdaySelectedIndex, setter: (List, Index) => { PickerHoursWednesdayItemsSource = List; PickerHoursWednesdaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnWednesday));
                                    FillMinutesPicker(PickerMinutesWednesdayItemsSource, PickerMinutesWednesdaySelectedIndex, setter: (List, Index) => { PickerMinutesWednesdayItemsSource = List; PickerMinutesWednesdaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnWednesday));

                                        FillHourPicker(PickerHoursThursdayItemsSource, PickerHoursThursdaySelectedIndex, setter: (List, Index) => { PickerHoursThursdayItemsSource = List; PickerHoursThursdaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnThursday));
                                        FillMinutesPicker(PickerMinutesThursdayItemsSource, PickerMinutesThursdaySelectedIndex, setter: (List, Index) => { PickerMinutesThursdayItemsSource = List; PickerMinutesThursdaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnThursday));

                                            FillHourPicker(PickerHoursFridayItemsSource, PickerHoursFridaySelectedIndex, setter: (List, Index) => { PickerHoursFridayItemsSource = List; PickerHoursFridaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnFriday));
                                            FillMinutesPicker(PickerMinutesFridayItemsSource, PickerMinutesFridaySelectedIndex, setter: (List, Index) => { PickerMinutesFridayItemsSource = List; PickerMinutesFridaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnFriday));

                                                FillHourPicker(PickerHoursSaturdayItemsSource, PickerHoursSaturdaySelectedIndex, setter: (List, Index) => { PickerHoursSaturdayItemsSource = List; PickerHoursSaturdaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnSaturday));
                                                FillMinutesPicker(PickerMinutesSaturdayItemsSource, PickerMinutesSaturdaySelectedIndex, setter: (List, Index) => { PickerMinutesSaturdayItemsSource = List; PickerMinutesSaturdaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnSaturday));

                                                    FillHourPicker(PickerHoursSundayItemsSource, PickerHoursSundaySelectedIndex, setter: (List, Index) => { PickerHoursSundayItemsSource = List; PickerHoursSundaySelectedIndex = Index; }, GetHours(schedule.MustWorkMinutesOnSunday));
                                                    FillMinutesPicker(PickerMinutesSundayItemsSource, PickerMinutesSundaySelectedIndex, setter: (List, Index) => { PickerMinutesSundayItemsSource = List; PickerMinutesSundaySelectedIndex = Index; }, GetMinutes(schedule.MustWorkMinutesOnSunday));
                            }
                        }
                }
            }
            catch (RentariaException e)
            {
                // Both exception kinds end in the same warning call, and the finally block
                // re-enables the commands either way.
                await messagingService.ShowWarningAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Validates the name and converts each day's picker selection to total minutes. It then
        /// adds when ScheduleId is 0, or otherwise updates. Finally it notifies listeners and
        /// leaves the page.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                // Disabled before the loading indicator opens, unlike OnAppearing, which clears
                // the flag inside the using block.
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                        
                    // A null entry becomes an empty name, and surrounding whitespace is dropped,
                    // so an entry of only spaces counts as empty.
                    var scheduleName = "";
                    if(ScheduleNameEntryText != null)
                    {
                        scheduleName = ScheduleNameEntryText.Trim();
                    }

                    if (String.IsNullOrEmpty(scheduleName))
                    {
                        // Returning here still runs the finally block, so the commands become
                        // enabled again and the page stays open.
                        await messagingService.ShowWarningAsync(Resources.AppResources.UserScheduleTemplatePage_EnterName);
                        return;
                    }

                        // 0 was set by OnAppearing for a new template. Any other value is a stored
                        // id passed to the update call.
                        if (ScheduleId == 0)
                        {
                            // Each day's argument comes from the selected picker texts. For
                            // example, "7 h." and "45 min." give 7 * 60 + 45 = 465.
                            await usersSchedulesBL.AddVariableScheduleTemplateAsync(
                                scheduleName,
                                    GetTotalMinutes(PickerHoursMondayItemsSource, PickerMinutesMondayItemsSource, PickerHoursMondaySelectedIndex, PickerMinutesMondaySelectedIndex),
                                    GetTotalMinutes(PickerHoursTuesdayItemsSource, PickerMinutesTuesdayItemsSource, PickerHoursTuesdaySelectedIndex, PickerMinutesTuesdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursWednesdayItemsSource, PickerMinutesWednesdayItemsSource, PickerHoursWednesdaySelectedIndex, PickerMinutesWednesdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursThursdayItemsSource, PickerMinutesThursdayItemsSource, PickerHoursThursdaySelectedIndex, PickerMinutesThursdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursFridayItemsSource, PickerMinutesFridayItemsSource, PickerHoursFridaySelectedIndex, PickerMinutesFridaySelectedIndex),
                                    GetTotalMinutes(PickerHoursSaturdayItemsSource, PickerMinutesSaturdayItemsSource, PickerHoursSaturdaySelectedIndex, PickerMinutesSaturdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursSundayItemsSource, PickerMinutesSundayItemsSource, PickerHoursSundaySelectedIndex, PickerMinutesSundaySelectedIndex)
                            );

                            // This info message is shown only after an add, not after an update.
                            await messagingService.ShowInfoAsync(Resources.AppResources.UserScheduleTemplateView_InfoAssignUsers);
                        }
                        else
                        {
                            await usersSchedulesBL.UpdateVariableScheduleTemplateAsync(
                                ScheduleId.Value,
                                scheduleName,
                                    GetTotalMinutes(PickerHoursMondayItemsSource, PickerMinutesMondayItemsSource, PickerHoursMondaySelectedIndex, PickerMinutesMondaySelectedIndex),
                                    GetTotalMinutes(PickerHoursTuesdayItemsSource, PickerMinutesTuesdayItemsSource, PickerHoursTuesdaySelectedIndex, PickerMinutesTuesdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursWednesdayItemsSource, PickerMinutesWednesdayItemsSource, PickerHoursWednesdaySelectedIndex, PickerMinutesWednesdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursThursdayItemsSource, PickerMinutesThursdayItemsSource, PickerHoursThursdaySelectedIndex, PickerMinutesThursdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursFridayItemsSource, PickerMinutesFridayItemsSource, PickerHoursFridaySelectedIndex, PickerMinutesFridaySelectedIndex),
                                    GetTotalMinutes(PickerHoursSaturdayItemsSource, PickerMinutesSaturdayItemsSource, PickerHoursSaturdaySelectedIndex, PickerMinutesSaturdaySelectedIndex),
                                    GetTotalMinutes(PickerHoursSundayItemsSource, PickerMinutesSundayItemsSource, PickerHoursSundaySelectedIndex, PickerMinutesSundaySelectedIndex)
                            );
                        }

                        // Sent with this view model as sender before PopAsync, so subscribers to
                        // this message name react while this page is still on the navigation
                        // stack.
                        MessagingCenter.Send(this, "UserSchedules_BackToList");
                        await Navigation.PopAsync();
                }
            }
            catch (RentariaException e)
            {
                // Here a RentariaException goes to ShowMessageAsync and any other exception to
                // ShowWarningAsync. In both cases the page stays open and nothing is popped.
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes the template by id and pops the page. Cancelling
        /// leaves everything unchanged and only re-enables the commands.
        /// </summary>
        private async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // The confirmation dialog is awaited while the loading indicator from the
                    // enclosing using block is still open.
                    var confirm = await UserDialogs.Instance.ConfirmAsync(
                        Resources.AppResources.UserSchedules_ConfirmMessage,
                        Resources.AppResources.Alert_Warning,
                        Resources.AppResources.Alert_Ok,
                        Resources.AppResources.Alert_Cancel);

                    if (confirm)
                    {
                        // Reads ScheduleId.Value, so the id must be non-null whenever this command
                        // can run.
                        await usersSchedulesBL.DeleteScheduleTemplateAsync(ScheduleId.Value);
                        await Navigation.PopAsync();
                    }
                }
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        #region Methods

        /// <summary>
        /// Builds a fresh list of 24 hour strings and picks the entry matching hourSelected, or
        /// index 0 when none matches. It hands both to setter, and only that call changes the bound
        /// properties.
        /// </summary>
        public void FillHourPicker(ObservableCollection<string> pickerItems, int selectedIndex, Action<ObservableCollection<string>, int> setter, int hourSelected)
        {
            try
            {
                pickerItems = new ObservableCollection<string>();

                // Entries are added in order from 0, so the index of each entry equals its hour.
                // For example, index 8 holds "8 h.".
                for (int h = 0; h < 24; h++)
                {
                    pickerItems.Add($"{h}{HOUR_SUFFIX}");
                }

                // Select 0 as default option
                selectedIndex = 0;

                // Verify stored hour, and if it exist, select it as default option
                var index = pickerItems.IndexOf($"{hourSelected}{HOUR_SUFFIX}");
                // An hourSelected outside 0 to 23 is not found and leaves index 0. For example,
                // 1500 stored minutes give 25 hours, which selects "0 h.".
                if (index >= 0)
                {
                    selectedIndex = index;
                }

                // Each caller's lambda writes both the list and the index for one day, so the two
                // always change together.
                setter(pickerItems, selectedIndex);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
            /// <summary>
            /// Same flow as FillHourPicker, but with only four quarter-hour entries, so a value
            /// must equal 0, 15, 30 or 45 to be found.
            /// </summary>
            public void FillMinutesPicker(ObservableCollection<string> pickerItems, int selectedIndex, Action<ObservableCollection<string>, int> setter, int minutesSelected)
        {
            try
            {
                pickerItems = new ObservableCollection<string>();

                pickerItems.Add("0" + MINUTES_SUFFIX);
                pickerItems.Add("15" + MINUTES_SUFFIX);
                pickerItems.Add("30" + MINUTES_SUFFIX);
                pickerItems.Add("45" + MINUTES_SUFFIX);

                // Select 0 as default option
                selectedIndex = 0;

                // Verify stored minutes, and if they exist, select them as default option
                var index = pickerItems.IndexOf($"{minutesSelected}{MINUTES_SUFFIX}");

                // Minutes that are not on a quarter hour are not found and fall back to index 0.
                // For example, 490 stored minutes give 10 minutes, which selects "0 min.", so
                // saving again would store 480.
                if (index >= 0)
                {
                    selectedIndex = index;
                }

                setter(pickerItems, selectedIndex);
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Integer division truncates: 510 gives 8, and 59 gives 0.
        /// </summary>
        private int GetHours(int totalMinutes)
        {
            return totalMinutes / 60;
        }

        /// <summary>
        /// Remainder after whole hours: 510 gives 30. Together with GetHours this inverts
        /// GetTotalMinutes for values made from picker choices.
        /// </summary>
        private int GetMinutes(int totalMinutes)
        {
            return totalMinutes % 60;
        }
        
        /// <summary>
        /// Combines the hour and minute selection of one day into minutes. The indexes must be
        /// valid positions in the filled lists, so OnAppearing must have filled the pickers before
        /// Save calls this.
        /// </summary>
        private int GetTotalMinutes(ObservableCollection<string> pickerHours, ObservableCollection<string> pickerMinutes, int selectedIndexHours, int selectedIndexMinutes)
        {
            return (GetHoursToSave(pickerHours, selectedIndexHours) * 60) + GetMinutesToSave(pickerMinutes, selectedIndexMinutes);
        }

        private int GetHoursToSave(ObservableCollection<string> list, int selectedIndex)
        {
            // Removing the suffix from "8 h." leaves "8", which Convert.ToInt32 parses to 8.
            return Convert.ToInt32(list[selectedIndex].Replace(HOUR_SUFFIX, ""));
        }

        private int GetMinutesToSave(ObservableCollection<string> list, int selectedIndex)
        {
            // Removing the suffix from "45 min." leaves "45", which Convert.ToInt32 parses to 45.
            return Convert.ToInt32(list[selectedIndex].Replace(MINUTES_SUFFIX, ""));
        }

        #endregion
    }
}
