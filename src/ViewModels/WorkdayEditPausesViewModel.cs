/*
 * Backs a page that adds or edits one pause inside a workday. When the page appears, the pickers,
 * switches and reason list are filled either with defaults taken from the workday start (when no
 * PauseItem was supplied) or with the values of the supplied pause. Parts already validated are
 * locked and tinted red. On save, the picked date and time parts are combined and nudged off the
 * workday boundaries by one second, then validated against the reason, the workday range, the
 * other pauses and the projects. Only then are they written into PauseItem, which is broadcast
 * through MessagingCenter before the page is popped. CanExecute is cleared while either async
 * command runs and restored in its finally block.
 */
using Acr.UserDialogs;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Styles;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkdayEditPausesViewModel : BaseViewModel
    {
        /// <summary>
        /// Shows RentariaException messages and other exceptions caught by the two async commands.
        /// </summary>
        private MessagingService messagingService;

        #region Public

        #region Properties

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Supplied by the caller before the page appears: null selects add mode, where a new item
        /// is created, while non-null selects edit mode. Save mutates this same instance and sends
        /// it in the message.
        /// </summary>
        public PauseEditItem PauseItem { get; set; }
        /// <summary>
        /// Workday bounds. New pauses default to the start, and IsInWorkday requires the saved
        /// pause to lie inside WorkdayStart..WorkdayEnd.
        /// </summary>
        public DateTime WorkdayStart { get; set; }
        public DateTime WorkdayEnd { get; set; }
        /// <summary>
        /// Sibling pauses of the workday. IsInPausesList rejects any overlap with these, skipping
        /// the entry whose PauseItemId equals PauseItem's.
        /// </summary>
        public List<PauseEditItem> PausesList { get; set; }
        /// <summary>
        /// Project intervals of the workday. A pause that intersects any of them is rejected.
        /// </summary>
        public List<ProjectEditItem> ProjectsList { get; set; }


        private bool canExecute = true;
        /// <summary>
        /// The setter dereferences SaveCommand, so it must not run before the constructor assigns
        /// that command. The field initializer avoids that. Clearing it disables the save button
        /// while either async command is running.
        /// </summary>
        public bool CanExecute { get { return canExecute; } set { SetProperty(ref canExecute, value); this.SaveCommand.ChangeCanExecute(); } }

        private string titleActionText;
        public string TitleActionText { get { return titleActionText; } set { SetProperty(ref titleActionText, value); } }

        private DateTime pickerStartDateDate;
        public DateTime PickerStartDateDate { get { return pickerStartDateDate; } set { SetProperty(ref pickerStartDateDate, value); } }

        private bool pickerStartDateIsEnabled;
        public bool PickerStartDateIsEnabled { get { return pickerStartDateIsEnabled; } set { SetProperty(ref pickerStartDateIsEnabled, value); } }

        private Color pickerStartDateBackgroundColor;
        public Color PickerStartDateBackgroundColor { get { return pickerStartDateBackgroundColor; } set { SetProperty(ref pickerStartDateBackgroundColor, value); } }

        private TimeSpan pickerStartTimeTime;
        public TimeSpan PickerStartTimeTime { get { return pickerStartTimeTime; } set { SetProperty(ref pickerStartTimeTime, value); } }

        private bool pickerStartTimeIsEnabled;
        public bool PickerStartTimeIsEnabled { get { return pickerStartTimeIsEnabled; } set { SetProperty(ref pickerStartTimeIsEnabled, value); } }

        private Color pickerStartTimeBackgroundColor;
        public Color PickerStartTimeBackgroundColor { get { return pickerStartTimeBackgroundColor; } set { SetProperty(ref pickerStartTimeBackgroundColor, value); } }

        private DateTime pickerEndDateDate;
        public DateTime PickerEndDateDate { get { return pickerEndDateDate; } set { SetProperty(ref pickerEndDateDate, value); } }

        private bool pickerEndDateIsEnabled;
        public bool PickerEndDateIsEnabled { get { return pickerEndDateIsEnabled; } set { SetProperty(ref pickerEndDateIsEnabled, value); } }

        private Color pickerEndDateBackgroundColor;
        public Color PickerEndDateBackgroundColor { get { return pickerEndDateBackgroundColor; } set { SetProperty(ref pickerEndDateBackgroundColor, value); } }

        private TimeSpan pickerEndTimeTime;
        public TimeSpan PickerEndTimeTime { get { return pickerEndTimeTime; } set { SetProperty(ref pickerEndTimeTime, value); } }

        private bool pickerEndTimeIsEnabled;
        public bool PickerEndTimeIsEnabled { get { return pickerEndTimeIsEnabled; } set { SetProperty(ref pickerEndTimeIsEnabled, value); } }

        private Color pickerEndTimeBackgroundColor;
        public Color PickerEndTimeBackgroundColor { get { return pickerEndTimeBackgroundColor; } set { SetProperty(ref pickerEndTimeBackgroundColor, value); } }

        /// <summary>
        /// Index positions follow the order LoadPauseReasons adds items and GetReason maps them,
        /// where 4 is Other.
        /// </summary>
        private int pickerPauseReasonSelectedIndex;
        public int PickerPauseReasonSelectedIndex
        {
            get { return pickerPauseReasonSelectedIndex; }
            set
            {
                SetProperty(ref pickerPauseReasonSelectedIndex, value);
                // Only Other shows the free-text description stack. Any other index, including -1,
                // hides it and blanks EntryDescriptionText, so a description typed for Other is
                // lost when the reason changes.
                if (value == 4)
                {
                    StackOtherDescriptionIsVisible = true;
                }
                else
                {
                    EntryDescriptionText = "";
                    StackOtherDescriptionIsVisible = false;
                }
            }
        }

        private string pickerPauseReasonSelectedItem;
        /// <summary>
        /// Set only in edit mode, from the stored reason's friendly string, to preselect the
        /// matching picker item.
        /// </summary>
        public string PickerPauseReasonSelectedItem
        {
            get { return pickerPauseReasonSelectedItem; }
            set
            {
                SetProperty(ref pickerPauseReasonSelectedItem, value);
            }
        }
        private bool stackOtherDescriptionIsVisible;
        public bool StackOtherDescriptionIsVisible { get { return stackOtherDescriptionIsVisible; } set { SetProperty(ref stackOtherDescriptionIsVisible, value); } }

        private ObservableCollection<string> pickerPauseReasonItems;
        public ObservableCollection<string> PickerPauseReasonItems { get { return pickerPauseReasonItems; } set { SetProperty(ref pickerPauseReasonItems, value); } }

        private bool switchMaintainPositionStartIsToggled;
        public bool SwitchMaintainPositionStartIsToggled { get { return switchMaintainPositionStartIsToggled; } set { SetProperty(ref switchMaintainPositionStartIsToggled, value); } }

        private bool switchMaintainPositionStartIsEnabled;
        public bool SwitchMaintainPositionStartIsEnabled { get { return switchMaintainPositionStartIsEnabled; } set { SetProperty(ref switchMaintainPositionStartIsEnabled, value); } }

        private bool switchMaintainPositionEndIsToggled;
        public bool SwitchMaintainPositionEndIsToggled { get { return switchMaintainPositionEndIsToggled; } set { SetProperty(ref switchMaintainPositionEndIsToggled, value); } }

        private bool switchMaintainPositionEndIsEnabled;
        public bool SwitchMaintainPositionEndIsEnabled { get { return switchMaintainPositionEndIsEnabled; } set { SetProperty(ref switchMaintainPositionEndIsEnabled, value); } }

        private Color pickerPauseReasonBackgroundColor;
        public Color PickerPauseReasonBackgroundColor { get { return pickerPauseReasonBackgroundColor; } set { SetProperty(ref pickerPauseReasonBackgroundColor, value); } }

        private bool pickerPauseReasonIsEnabled;
        public bool PickerPauseReasonIsEnabled { get { return pickerPauseReasonIsEnabled; } set { SetProperty(ref pickerPauseReasonIsEnabled, value); } }

        /// <summary>
        /// Shown whenever a start or end part is locked because it is already validated.
        /// </summary>
        private bool infoValidatePanelIsVisible;
        public bool InfoValidatePanelIsVisible { get { return infoValidatePanelIsVisible; } set { SetProperty(ref infoValidatePanelIsVisible, value); } }

        private string entryDescriptionText;
        public string EntryDescriptionText { get { return entryDescriptionText; } set { SetProperty(ref entryDescriptionText, value); } }

        private bool entryDescriptionIsVisible = true;
        public bool EntryDescriptionIsVisible { get { return entryDescriptionIsVisible; } set { SetProperty(ref entryDescriptionIsVisible, value); } }

        #endregion
        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }

        #endregion
        #region Constructors

        /// <summary>
        /// The service parameter is optional, but both async commands route their errors through
        /// it.
        /// </summary>
        public WorkdayEditPausesViewModel(MessagingService _messagingService = null)
        {
            this.messagingService = _messagingService;
            Title = AppResources.WorkdayEditPausesPage_Title;

            // Both async commands are gated by CanExecute. OnDisappearingCommand has no gate.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            StackOtherDescriptionIsVisible = false;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Flow: combine each date picker with its time picker, adjust boundary seconds, validate,
        /// then copy into PauseItem, compute the duration, notify and pop. The CanExecute flag and
        /// the loading dialog span the whole sequence, and the finally block re-enables commands
        /// even on failure.
        /// </summary>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // start
                    DateTime PauseStart = this.SetSecondsToSameWorkday(this.PickerStartDateDate + this.PickerStartTimeTime, WorkdayStart, true);
                    // end
                    DateTime PauseEnd = this.SetSecondsToSameWorkday(this.PickerEndDateDate + this.PickerEndTimeTime, WorkdayEnd, false);

                    // IsOK throws a RentariaException on the first failed rule. Because it runs
                    // before any assignment, a rejected save leaves PauseItem unchanged and the
                    // page stays open with the message shown.
                    IsOK(PauseStart, PauseEnd);

                    PauseItem.DateStart = PauseStart;
                    // The "g" format gives the short date plus short time of the current culture.
                    // Seconds are not shown, so the one-second boundary nudge is not visible here.
                    PauseItem.DateStartstring = PauseItem.DateStart.ToString("g");
                    PauseItem.DateEnd = PauseEnd;
                    PauseItem.DateEndstring = PauseItem.DateEnd.ToString("g");
                    // GetReason yields null only for an index outside 0 to 4. IsOK has already
                    // rejected -1.
                    PauseItem.PauseReason = GetReason();
                    // The image file comes from the enum extension, with an empty string when no
                    // reason is set.
                    PauseItem.Image = PauseItem.PauseReason == null ? "" : PauseItem.PauseReason.Value.GetImageFile();
                    PauseItem.PauseStartMaintainPosition = this.SwitchMaintainPositionStartIsToggled;
                    PauseItem.PauseEndMaintainPosition = this.SwitchMaintainPositionEndIsToggled;
                    // Extra information is kept only while the Other description stack is visible,
                    // and otherwise stored as an empty string.
                    if (StackOtherDescriptionIsVisible)
                    {
                        PauseItem.PauseExtraInformation = this.EntryDescriptionText;
                    }
                    else { PauseItem.PauseExtraInformation = ""; }


                    // Seconds and milliseconds are stripped from both ends so the duration counts
                    // whole minutes. For example, a start nudged to 09:40:01 and an end at
                    // 10:10:00 truncate to 09:40:00 and 10:10:00, giving 1800 seconds instead of
                    // 1799.
                    DateTime start = PauseItem.DateStart.AddSeconds(PauseItem.DateStart.Second * -1); start = start.AddMilliseconds(start.Millisecond * -1);
                    DateTime end = PauseItem.DateEnd.AddSeconds(PauseItem.DateEnd.Second * -1); end = end.AddMilliseconds(end.Millisecond * -1);
                    TimeSpan timespan = end.Subtract(start);

                    // The truncated span's total seconds are converted to Int64 and formatted by
                    // the shared date helper.
                    PauseItem.Duration = Helpers.DateTimeHelper.DateUtils.ToReadableString(Convert.ToInt64(timespan.TotalSeconds), false);

                    //Enviar mensaje
                    MessagingCenter.Send(this, "WorkdayEdit_UpdatePauses", PauseItem);

                    //Volver a la página anterior
                    await Navigation.PopAsync();

                }
            }
            catch (RentariaException exx)
            {
                // Validation failures and other RentariaExceptions are shown as messages. Any
                // other exception is reported as a warning.
                await messagingService.ShowMessageAsync(exx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally { CanExecute = true; }

        }

        /// <summary>
        /// Runs each time the page appears. It rebuilds the reason list first, because the reason
        /// assignments later in this method depend on those items. It then fills every picker,
        /// switch, colour and enabled flag for either add mode or edit mode.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Carga los valores del spinner o picker
                    this.LoadPauseReasons();

                    // No item means add mode. The new PauseEditItem is the object later filled by
                    // save and sent to the caller.
                    if (PauseItem == null)
                    {
                        PauseItem = new PauseEditItem();

                        TitleActionText = AppResources.WorkdayEditPausesPage_AddAction;
                        PickerStartDateDate = WorkdayStart;
                        // Copies only the hours and minutes of the workday start. For a workday
                        // starting at 08:15:30, the start picker shows 08:15.
                        PickerStartTimeTime = new TimeSpan(WorkdayStart.TimeOfDay.Hours, WorkdayStart.TimeOfDay.Minutes, 0);
                        SwitchMaintainPositionStartIsToggled = true;
                        SwitchMaintainPositionEndIsToggled = true;
                        PickerEndDateDate = WorkdayStart;
                        // The end defaults to 00:00 on the workday start date, so saving without
                        // changing it fails the start-before-end rule.
                        PickerEndTimeTime = new TimeSpan(0, 0, 0);
                        // -1 means no reason chosen. Through the setter this also hides the Other
                        // stack and clears the description.
                        PickerPauseReasonSelectedIndex = -1;

                        PickerStartDateIsEnabled = true;
                        PickerStartTimeIsEnabled = true;
                        SwitchMaintainPositionStartIsEnabled = true;
                        PickerPauseReasonIsEnabled = true;
                        InfoValidatePanelIsVisible = false;

                        PickerEndDateIsEnabled = true;
                        PickerEndTimeIsEnabled = true;
                        SwitchMaintainPositionEndIsEnabled = true;
                        PickerPauseReasonIsEnabled = true;
                        InfoValidatePanelIsVisible = false;

                        // Unlocked pickers use the light or dark picker background matching the
                        // app theme requested at this moment.
                        PickerStartDateBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                        PickerStartTimeBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                        PickerEndDateBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                        PickerEndTimeBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                        PickerPauseReasonBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                    }
                    else
                    {
                        // Edit mode copies the stored start and end, including any seconds in
                        // their time of day, into the pickers.
                        TitleActionText = AppResources.WorkdayEditPausesPage_EditAction;
                        PickerStartDateDate = PauseItem.DateStart;
                        PickerStartTimeTime = PauseItem.DateStart.TimeOfDay;
                        SwitchMaintainPositionStartIsToggled = PauseItem.PauseStartMaintainPosition;

                        // A validated start locks the start pickers, its switch and the reason
                        // picker, tints them red and shows the info panel.
                        if (PauseItem.StartValidate)
                        {
                            PickerStartDateIsEnabled = false;
                            PickerStartDateBackgroundColor = RentariaColors.LightRed;
                            PickerStartTimeIsEnabled = false;
                            PickerStartTimeBackgroundColor = RentariaColors.LightRed;
                            SwitchMaintainPositionStartIsEnabled = false;
                            PickerPauseReasonBackgroundColor = RentariaColors.LightRed;
                            PickerPauseReasonIsEnabled = false;
                            InfoValidatePanelIsVisible = true;
                        }
                        else
                        {
                            PickerStartDateIsEnabled = true;
                            PickerStartDateBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                            PickerStartTimeIsEnabled = true;
                            PickerStartTimeBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                            SwitchMaintainPositionStartIsEnabled = true;
                            PickerPauseReasonIsEnabled = true;
                            PickerPauseReasonBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                            InfoValidatePanelIsVisible = false;
                        }


                        PickerEndDateDate = PauseItem.DateEnd;
                        PickerEndTimeTime = PauseItem.DateEnd.TimeOfDay;
                        SwitchMaintainPositionEndIsToggled = PauseItem.PauseEndMaintainPosition;

                        // A validated end locks the end controls and the reason picker in the same
                        // way.
                        if (PauseItem.EndValidate)
                        {
                            PickerEndDateIsEnabled = false;
                            PickerEndDateBackgroundColor = RentariaColors.LightRed;
                            PickerEndTimeIsEnabled = false;
                            PickerEndTimeBackgroundColor = RentariaColors.LightRed;
                            SwitchMaintainPositionEndIsEnabled = false;
                            PickerPauseReasonBackgroundColor = RentariaColors.LightRed;
                            PickerPauseReasonIsEnabled = false;
                            InfoValidatePanelIsVisible = true;
                        }
                        else
                        {
                            PickerEndDateIsEnabled = true;
                            PickerEndDateBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                            PickerEndTimeIsEnabled = true;
                            PickerEndTimeBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                            SwitchMaintainPositionEndIsEnabled = true;
                            PickerPauseReasonIsEnabled = true;
                            PickerPauseReasonBackgroundColor = Application.Current.RequestedTheme == OSAppTheme.Light ? RentariaColors.BackgroundColorPickerLight : RentariaColors.BackgroundColorPickerDark;
                            InfoValidatePanelIsVisible = false;
                        }

                        // An edited item must carry a reason. Reading Value on a null reason
                        // throws InvalidOperationException, which the generic catch reports as a
                        // warning.
                        PickerPauseReasonSelectedItem = PauseItem.PauseReason.Value.ToFriendlyString();
                        // The stored description is assigned after the reason selection.
                        EntryDescriptionText = PauseItem.PauseExtraInformation;

                    }
                }
            }
            catch (RentariaException exx)
            {
                await messagingService.ShowMessageAsync(exx);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally { CanExecute = true; }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }

        /// <summary>
        /// Maps the picker index to the enum in the same order LoadPauseReasons fills the list. All
        /// three (this switch, that list and the index 4 check in the index setter) must change
        /// together.
        /// </summary>
        public EPauseReason? GetReason()
        {
            switch (PickerPauseReasonSelectedIndex)
            {
                case 0:
                    return EPauseReason.Breakfast;
                case 1:
                    return EPauseReason.Lunch;
                case 2:
                    return EPauseReason.Doctor;
                case 3:
                    return EPauseReason.Personal;
                case 4:
                    return EPauseReason.Other;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Checks the rules in a fixed order and throws a RentariaException with a warning type for
        /// the first one broken: reason chosen, start before end, no overlap with other pauses,
        /// inside the workday, no overlap with projects. For example, a pause that both overlaps a
        /// sibling and lies outside the workday reports only the overlap.
        /// </summary>
        private void IsOK(DateTime workDateStart, DateTime workDateEnd)
        {
            try
            {
                if (this.PickerPauseReasonSelectedIndex == -1)
                {
                    throw new RentariaException(AppResources.WorkdayEditPausesPage_ErrorPauseReason, EMessageType.Warning);
                }

                // Equal start and end are rejected, so a zero-length pause cannot be saved.
                if (workDateStart >= workDateEnd)
                {
                    throw new RentariaException(AppResources.WorkdayEditPausesPage_ErrorStartEndDate, EMessageType.Warning);
                }

                if (this.IsInPausesList(workDateStart, workDateEnd))
                {
                    throw new RentariaException(AppResources.WorkdayEditPausesPage_ErrorDateInInterval, EMessageType.Warning);
                }

                if (!IsInWorkday(workDateStart, workDateEnd))
                {
                    throw new RentariaException(AppResources.WorkdayEditPausesPage_ErrorDateOutWorkday, EMessageType.Warning);
                }

                if (this.IsInProjectsList(workDateStart, workDateEnd))
                {
                    throw new RentariaException(AppResources.WorkdayEditPausesPage_PauseInProjectInterval, EMessageType.Warning);
                    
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
        /// Returns true at the first sibling pause whose range intersects the new one. The item
        /// being edited is excluded by PauseItemId so it is not compared with its own old interval.
        /// Any exception, such as a null list, also returns true, which makes IsOK reject the
        /// pause.
        /// </summary>
        private bool IsInPausesList(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var timeRange = new DateTimeRange(dateStart, dateEnd);

                bool result = false;
                foreach (var item in PausesList.Where(w => w.PauseItemId != PauseItem.PauseItemId).ToList())
                {
                    var r = new DateTimeRange(item.DateStart, item.DateEnd);

                    if (r.Intersects(timeRange))
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Same intersection test against every project interval, with no exclusion. An exception
        /// again returns true, so the pause is rejected.
        /// </summary>
        private bool IsInProjectsList(DateTime dateStart, DateTime dateEnd)
        {
            try
            {
                var timeRange = new DateTimeRange(dateStart, dateEnd);
                bool result = false;
                foreach (var item in this.ProjectsList)
                {
                    var r = new DateTimeRange(item.startDate, item.endDate);

                    if (r.Intersects(timeRange))
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }
            catch (Exception)
            {
                return true;
            }
        }
        /// <summary>
        /// Builds the workday and pause ranges and accepts the pause only when the intersection
        /// type shows the pause contained in or equal to the workday. An exception here returns
        /// true, which IsOK reads as inside the workday, so this rule then passes.
        /// </summary>
        private bool IsInWorkday(DateTime pauseStart, DateTime pauseEnd)
        {
            try
            {
                DateTimeRange workday = new DateTimeRange(WorkdayStart, WorkdayEnd);
                DateTimeRange pause = new DateTimeRange(pauseStart, pauseEnd);

                var intersectionType = workday.GetIntersectionType(pause);

                // Contained-in, same-start, same-end and equal ranges are the only accepted types.
                // Partial overlaps and disjoint ranges fail.
                if (intersectionType == IntersectionType.ContainedInRange || intersectionType == IntersectionType.ContainedInRangeAndSameStart || intersectionType == IntersectionType.ContainedInRangeAndSameEnd || intersectionType == IntersectionType.RangesEqauled)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception)
            {
                return true;
            }
        }
        /// <summary>
        /// Replaces the collection on every call, so reappearing does not duplicate items. The
        /// insertion order defines the indexes used by GetReason and the index 4 check.
        /// </summary>
        private void LoadPauseReasons()
        {
            try
            {
                PickerPauseReasonItems = new ObservableCollection<string>();
                PickerPauseReasonItems.Add(EPauseReason.Breakfast.ToFriendlyString());
                PickerPauseReasonItems.Add(EPauseReason.Lunch.ToFriendlyString());
                PickerPauseReasonItems.Add(EPauseReason.Doctor.ToFriendlyString());
                PickerPauseReasonItems.Add(EPauseReason.Personal.ToFriendlyString());
                PickerPauseReasonItems.Add(EPauseReason.Other.ToFriendlyString());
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
        /// Compares the picked value with a workday boundary to the minute. When they match, it
        /// returns the boundary itself moved one second inward: one second later for a start and
        /// one second earlier for an end. For example, with a workday starting at 09:40:00 and a
        /// pause picked at 09:40, the result is 09:40:01. With a workday ending at 18:00:25 and a
        /// pause end picked at 18:00, the result is 18:00:24. Any other value is returned as
        /// picked.
        /// </summary>
        private DateTime SetSecondsToSameWorkday(DateTime IntervalDate, DateTime Workday, bool startdate)
        {
            // En la validación de intervalos. La aplicación no debe los intervalos que coincidan en fecha y hora con la jornada laboral. El caso de que no se detectara serían el resultado del cálculo con segundos 0.
            // Al guardar el intervalo con la misma fecha y hora que la jornada laboral establecemos el segundo del intervalo a +-1
            // 18/12/2019 09:40:00 en muchos casos no se totaliza y guarda fecha y hora 18/12/2019 09:40:00
            // con segundos 0 ese no ha sido detectado y se producen los errores de que intervalos coinciden con jornada 

            string strInterval = IntervalDate.ToString("yyyyMMddHHmm");
            // The yyyyMMddHHmm form drops seconds, so two values within the same minute compare
            // equal even when their seconds differ.
            string strWorkday = Workday.ToString("yyyyMMddHHmm");
            // Because the result is built from Workday rather than IntervalDate, the workday's own
            // seconds are kept in the result.
            if (strInterval == strWorkday)
            {
                // misma fecha y hora
                if (startdate)
                {
                    // intervalo en inicio de jornada, intervalo superior
                    return Workday.AddSeconds(1);
                }
                else
                {
                    // intervalo en final de jornada, intervalo inferior
                    return Workday.AddSeconds(-1);
                }
            }
            else
            {
                // otra fecha y/o hora
                return IntervalDate;
            }
        }
        #endregion
        #endregion
    }
}
