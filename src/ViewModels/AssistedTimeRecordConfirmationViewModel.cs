/*
 * Walks a user through a queue of generated assisted time records one at a time, always acting on
 * the first element of AssistedTimeRecords. Each action calls the business layer to confirm the
 * record as it is, confirm it with a time picked in a modal dialog, delete its whole workday, or
 * delete a pause with its resume. NextTimeRecordAsync then shows the next record or, once the list
 * is empty even after a reload, leaves the screen by popping the modal stack or sending
 * MessagingCenter messages. CanExecute is cleared while a command runs, so the five action buttons
 * disable together. Navigation, UserId, AssistedTimeRecords and the visibility flags are read when
 * the page appears, so they need values before then.
 */
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Acr.UserDialogs;
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class AssistedTimeRecordConfirmationViewModel : BaseViewModel
    {
        /// <summary>
        /// Every catch block shows its error through this service. It is stored exactly as passed,
        /// and the constructor's default for it is null.
        /// </summary>
        private MessagingService messagingService;

        private UsersBL usersBL;
        private AssistedTimeRecordsBL assistedTimeRecordsBL;

        /// <summary>
        /// Caches the user loaded by ShowTimeRecord, so the lookup by UserId runs at most once per
        /// instance and is not repeated even if UserId later changes.
        /// </summary>
        private User _assistedTimeRecordUser;

        private bool canExecute = true;

        /// <summary>
        /// Kept in a field so that Dialog_DateChangedAccepted can read DateTimeSelected from the
        /// same dialog that ChangeCommand opened.
        /// </summary>
        private DateTimePickerDialog _dialog;

        public INavigation Navigation { get; set; }

        /// <summary>
        /// The setter refreshes all five action commands, whose can-execute predicates read this
        /// value. OnAppearingCommand and OnDisappearingCommand have no predicate and are not
        /// affected.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                // Runs after SetProperty, so each predicate already sees the new value when the
                // buttons re-query it.
                OkCommand.ChangeCanExecute();
                ChangeCommand.ChangeCanExecute();
                DidntPauseCommand.ChangeCanExecute();
                DidntWorkCommand.ChangeCanExecute();
                ReturnCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// The queue being processed, where index 0 is the record on screen. Confirming removes
        /// items in place, which raises no property change, while the delete commands replace the
        /// whole list with a fresh one from the business layer.
        /// </summary>
        private List<AssistedTimeRecordGeneratedDTO> assistedTimeRecords;
        public List<AssistedTimeRecordGeneratedDTO> AssistedTimeRecords
        {
            get { return assistedTimeRecords; }
            set
            {
                SetProperty(ref assistedTimeRecords, value);
            }
        }

        /// <summary>
        /// Optional callbacks, invoked with the tags "OK", "CHANGE", "DIDNTWORK" and "DIDNTPAUSE".
        /// The null-conditional calls skip them when unset.
        /// </summary>
        public Action<string> StartAnimation { get; set; }
        public Action<string> EndAnimation { get; set; }

        /// <summary>
        /// The user whose records are reloaded when the queue runs out and whose name and photo are
        /// shown.
        /// </summary>
        private long userId;
        public long UserId
        {
            get { return userId; }
            set
            {
                SetProperty(ref userId, value);
            }
        }

        /// <summary>
        /// Read when the page appears, to show the user stack, and in ShowTimeRecord, to decide
        /// whether to load the user at all.
        /// </summary>
        private bool showUserInfo;
        public bool ShowUserInfo
        {
            get { return showUserInfo; }
            set
            {
                SetProperty(ref showUserInfo, value);
            }
        }

        /// <summary>
        /// Copied into BtnReturnIsVisible when the page appears.
        /// </summary>
        private bool allowReturn;
        public bool AllowReturn
        {
            get { return allowReturn; }
            set
            {
                SetProperty(ref allowReturn, value);
            }
        }

        private string photo;
        public string Photo
        {
            get { return photo; }
            set
            {
                SetProperty(ref photo, value);
            }
        }

        private string headerTitle;
        public string HeaderTitle
        {
            get { return headerTitle; }
            set
            {
                SetProperty(ref headerTitle, value);
            }
        }

        private ImageSource imgTypeSource;
        public ImageSource ImgTypeSource
        {
            get { return imgTypeSource; }
            set
            {
                SetProperty(ref imgTypeSource, value);
            }
        }

        private string lblTypeText;
        public string LblTypeText
        {
            get { return lblTypeText; }
            set
            {
                SetProperty(ref lblTypeText, value);
            }
        }

        private string lblDateText;
        public string LblDateText
        {
            get { return lblDateText; }
            set
            {
                SetProperty(ref lblDateText, value);
            }
        }

        private string lblTimeText;
        public string LblTimeText
        {
            get { return lblTimeText; }
            set
            {
                SetProperty(ref lblTimeText, value);
            }
        }


        /// <summary>
        /// Set for each record by ShowTimeRecord: this button is visible only for StartWorkday
        /// records.
        /// </summary>
        private bool btnDidntWorkIsVisible;
        public bool BtnDidntWorkIsVisible
        {
            get { return btnDidntWorkIsVisible; }
            set
            {
                SetProperty(ref btnDidntWorkIsVisible, value);
            }
        }

        /// <summary>
        /// Visible only for PauseWorkday records.
        /// </summary>
        private bool btnDidntPauseIsVisible;
        public bool BtnDidntPauseIsVisible
        {
            get { return btnDidntPauseIsVisible; }
            set
            {
                SetProperty(ref btnDidntPauseIsVisible, value);
            }
        }

        /// <summary>
        /// This stack and the two below are hidden while NextTimeRecordAsync runs, and shown again
        /// only if a record remains.
        /// </summary>
        private bool stackButtonsIsVisible;
        public bool StackButtonsIsVisible
        {
            get { return stackButtonsIsVisible; }
            set
            {
                SetProperty(ref stackButtonsIsVisible, value);
            }
        }

        private bool stackTimeRecordInfoIsVisible;
        public bool StackTimeRecordInfoIsVisible
        {
            get { return stackTimeRecordInfoIsVisible; }
            set
            {
                SetProperty(ref stackTimeRecordInfoIsVisible, value);
            }
        }

        private bool stackDescriptionIsVisible;
        public bool StackDescriptionIsVisible
        {
            get { return stackDescriptionIsVisible; }
            set
            {
                SetProperty(ref stackDescriptionIsVisible, value);
            }
        }

        private bool stackUserInfoIsVisible;
        public bool StackUserInfoIsVisible
        {
            get { return stackUserInfoIsVisible; }
            set
            {
                SetProperty(ref stackUserInfoIsVisible, value);
            }
        }

        private bool btnReturnIsVisible;
        public bool BtnReturnIsVisible
        {
            get { return btnReturnIsVisible; }
            set
            {
                SetProperty(ref btnReturnIsVisible, value);
            }
        }

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command OkCommand { get; }
        public Command ChangeCommand { get; }
        public Command DidntWorkCommand { get; }
        public Command DidntPauseCommand { get; }
        public Command ReturnCommand { get; }
        #endregion

        #region Constructor

        /// <summary>
        /// All three dependencies default to null and are stored as given. Each action command is
        /// built with a predicate on CanExecute, while the appearing and disappearing commands have
        /// none.
        /// </summary>
        public AssistedTimeRecordConfirmationViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, AssistedTimeRecordsBL _assistedTimeRecordsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            assistedTimeRecordsBL = _assistedTimeRecordsBL;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            OkCommand = new Command(async () => await ExecuteOkCommand(), () => { return CanExecute; });
            ChangeCommand = new Command(async () => await ExecuteChangeCommand(), () => { return CanExecute; });
            DidntWorkCommand = new Command(async () => await ExecuteDidntWorkCommand(), () => { return CanExecute; });
            DidntPauseCommand = new Command(async () => await ExecuteDidntPauseCommand(), () => { return CanExecute; });
            ReturnCommand = new Command(async () => await ExecuteReturnCommand(), () => { return CanExecute; });

            _assistedTimeRecordUser = null;
        }

        #endregion Constructor

        #region OnAppearing

        /// <summary>
        /// Sets up visibility from ShowUserInfo and AllowReturn, then shows the first record under
        /// a loading dialog. If anything fails, the error is shown and the screen is left through
        /// ExecuteReturnCommand, whose own finally re-enables the commands before this one does.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // These flags are read only here, so changing ShowUserInfo or AllowReturn after
                // the page appears does not change what is visible.
                StackUserInfoIsVisible = ShowUserInfo;

                BtnReturnIsVisible = AllowReturn;

                StackButtonsIsVisible = true;
                StackDescriptionIsVisible = true;
                StackTimeRecordInfoIsVisible = true;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // ShowTimeRecord reads AssistedTimeRecords.Count, so the list must already be
                    // assigned. An empty list leaves the labels unset without an error.
                    await ShowTimeRecord();
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                await this.ExecuteReturnCommand();
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                await this.ExecuteReturnCommand();
            }
            finally
            {
                CanExecute = true;
            }
        }

        #endregion OnAppearing

        #region OnDisappearing

        private void ExecuteOnDisappearingCommand()
        {

        }

        #endregion OnDisappearing

        #region Commands

        /// <summary>
        /// Confirms the head record with its original time, drops it from the list, and advances.
        /// If confirming fails, the record stays in the list, the error is shown and the screen is
        /// left. EndAnimation("OK") runs only when every step succeeds.
        /// </summary>
        private async Task ExecuteOkCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    StartAnimation?.Invoke("OK");

                    // An empty list throws ArgumentOutOfRangeException here, which lands in the
                    // general catch: a warning followed by a return.
                    AssistedTimeRecordGeneratedDTO assistedTimeRecord = AssistedTimeRecords[0];

                    await assistedTimeRecordsBL.ConfirmAssistedTimeRecordWithOriginalDateAsync(assistedTimeRecord.Id);

                    // Removed before advancing so that NextTimeRecordAsync sees the following
                    // record, or an empty list that triggers a reload.
                    AssistedTimeRecords.Remove(assistedTimeRecord);

                    await NextTimeRecordAsync();

                    EndAnimation?.Invoke("OK");
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                await this.ExecuteReturnCommand();
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                await this.ExecuteReturnCommand();
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Opens a date-time picker modally, seeded with the head record's LocalTime. Nothing is
        /// confirmed here; the dialog's accept and cancel events do that. The finally re-enables
        /// the commands as soon as the push completes, while the dialog is still open.
        /// </summary>
        private async Task ExecuteChangeCommand()
        {

            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    StartAnimation?.Invoke("CHANGE");

                    _dialog = new DateTimePickerDialog(AssistedTimeRecords[0].LocalTime);
                    // Handlers are attached before the push so that neither outcome can be raised
                    // unobserved. A new dialog, and so a new pair of subscriptions, is made on
                    // every run.
                    _dialog.DateChangedAccepted += Dialog_DateChangedAccepted;
                    _dialog.DateChangeCancelled += Dialog_DateChangeCancelled;
                    await Navigation.PushModalAsync(_dialog);
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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

        /// <summary>
        /// Deletes every assisted record of the head record's workday, then reloads the user's
        /// first workday. The finally always advances, so the screen refreshes or leaves even after
        /// a failure. Errors there are shown rather than thrown, because
        /// NextTimeRecordShowingErrorAsync catches them.
        /// </summary>
        private async Task ExecuteDidntWorkCommand()
        {
            AssistedTimeRecordGeneratedDTO assistedTimeRecordForDeletedWorkday = null;

            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    StartAnimation?.Invoke("DIDNTWORK");

                    assistedTimeRecordForDeletedWorkday = AssistedTimeRecords[0];

                    // Uses WorkdayId, so every record of that workday is removed, not only the one
                    // on screen.
                    await assistedTimeRecordsBL.DeleteAssistedTimeRecordsInWorkdayAsync(assistedTimeRecordForDeletedWorkday.WorkdayId);

                    //Cargo nuevamente las jornadas que sigan en curso en el día de hoy
                    AssistedTimeRecords = await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(UserId);

                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                await NextTimeRecordShowingErrorAsync();

                EndAnimation?.Invoke("DIDNTWORK");

                CanExecute = true;
            }
        }

        /// <summary>
        /// Same flow as ExecuteDidntWorkCommand, but it deletes only the pause identified by the
        /// head record's Id together with its resume, and then reloads.
        /// </summary>
        private async Task ExecuteDidntPauseCommand()
        {
            AssistedTimeRecordGeneratedDTO assistedTimeRecordForDeletedWorkday = null;

            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    StartAnimation?.Invoke("DIDNTPAUSE");

                    assistedTimeRecordForDeletedWorkday = AssistedTimeRecords[0];

                    await assistedTimeRecordsBL.DeletePauseAndResumeAsync(assistedTimeRecordForDeletedWorkday.Id);

                    //Cargo nuevamente las jornadas que sigan en curso en el día de hoy
                    AssistedTimeRecords = await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(UserId);
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                await NextTimeRecordShowingErrorAsync();

                EndAnimation?.Invoke("DIDNTPAUSE");

                CanExecute = true;
            }
        }

        /// <summary>
        /// Leaves the screen. If Navigation has any modal page, it pops the top one; otherwise it
        /// sends four return messages and leaves navigation to their subscribers.
        /// </summary>
        private async Task ExecuteReturnCommand()
        {
            try
            {
                CanExecute = false;

                if (Navigation.ModalStack.Count > 0)
                {
                    await Navigation.PopModalAsync();
                }
                else
                {
                    MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "TimeRecordPanel_AssistedTimeRecordsReturnSelected");
                    // NextTimeRecordAsync sends "PinViewModel_AssistedTimeRecordsProcessed" under
                    // this key instead, so a subscriber can tell a finished queue apart from a
                    // user return.
                    MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsReturnSelected");
                    MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "WorkdayList_AssistedTimeRecordsReturnSelected");
                    MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "TimeRecordListDetail_AssistedTimeRecordsReturnSelected");
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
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

        #endregion Commands

        #region Utiles

        /// <summary>
        /// Fills the header, icon, labels and button visibility from the head record. An empty list
        /// changes nothing, and errors propagate to the caller.
        /// </summary>
        private async Task ShowTimeRecord()
        {
            try
            {
                AssistedTimeRecordGeneratedDTO assistedTimeRecord = null;
                if (AssistedTimeRecords.Count > 0)
                {
                    assistedTimeRecord = AssistedTimeRecords[0];
                }

                if (assistedTimeRecord != null)
                {
                    if (ShowUserInfo)
                    {
                        if (_assistedTimeRecordUser == null)
                        {
                            // Loaded only while the cache is empty. A null result leaves the
                            // header and photo as they were.
                            _assistedTimeRecordUser = await usersBL.GetByIdAsync(UserId);
                        }

                        if (_assistedTimeRecordUser != null)
                        {
                            Photo = _assistedTimeRecordUser.Replicated.PhotoInfo.UrlLowResPhoto;
                            HeaderTitle = _assistedTimeRecordUser.Name;
                        }
                    }

                    ImgTypeSource = GetImage(assistedTimeRecord.OperationToExecute);

                    LblTypeText = GetDescription(assistedTimeRecord.OperationToExecute);
                    // Pause records append the reason in parentheses, giving the description, a
                    // space, then the reason inside "(" and ")". Because PauseReason is read with
                    // .Value, it must be set on every pause record.
                    if (assistedTimeRecord.OperationToExecute == EOperationToExecute.PauseWorkday)
                    {
                        LblTypeText += " (" + assistedTimeRecord.PauseReason.Value.ToFriendlyString() + ")";
                    }

                    // "D" and "t" are the current culture's long-date and short-time patterns.
                    LblDateText = assistedTimeRecord.LocalTime.ToString("D");
                    LblTimeText = assistedTimeRecord.LocalTime.ToString("t");

                    // Both flags are recomputed for every record, so a button shown for one record
                    // is hidden again for the next.
                    BtnDidntWorkIsVisible = assistedTimeRecord.OperationToExecute == EOperationToExecute.StartWorkday;

                    BtnDidntPauseIsVisible = assistedTimeRecord.OperationToExecute == EOperationToExecute.PauseWorkday;
                }
            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Cancelling leaves the head record in place and only ends the CHANGE animation.
        /// </summary>
        private void Dialog_DateChangeCancelled(object sender, EventArgs e)
        {
            try
            {
                EndAnimation?.Invoke("CHANGE");
            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// An async void event handler: it confirms the head record with the picked time, removes
        /// it and advances. It does not touch CanExecute. Errors are caught and shown, and the
        /// advance in the finally reports its own errors, so no exception escapes this handler.
        /// </summary>
        private async void Dialog_DateChangedAccepted(object sender, EventArgs e)
        {
            AssistedTimeRecordGeneratedDTO assistedTimeRecord = null;

            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    assistedTimeRecord = AssistedTimeRecords[0];

                    // Reads the shared _dialog field, which points at the most recently opened
                    // dialog.
                    await assistedTimeRecordsBL.ConfirmAssistedTimeRecordWithModifiedDateAsync(assistedTimeRecord.Id, _dialog.DateTimeSelected);

                    AssistedTimeRecords.Remove(assistedTimeRecord);
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                await NextTimeRecordShowingErrorAsync();
            }

            EndAnimation?.Invoke("CHANGE");
        }

        /// <summary>NextTimeRecordAsync for a command's finally block: an error is shown, not thrown.</summary>
        private async Task NextTimeRecordShowingErrorAsync()
        {
            try
            {
                await NextTimeRecordAsync();
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Hides the record stacks, refills the list from the business layer only when it is
        /// exhausted, then shows the next record or leaves. For example, after confirming the only
        /// record, Count is 0 and a reload follows. If the reload returns two records, the first is
        /// shown; if it returns null or an empty list, the screen is left. Errors propagate to the
        /// caller.
        /// </summary>
        private async Task NextTimeRecordAsync()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    StackButtonsIsVisible = false;

                    StackTimeRecordInfoIsVisible = false;
                    StackDescriptionIsVisible = false;

                    // A reload happens only when nothing is left, so records still queued in
                    // memory are shown without another fetch.
                    if (AssistedTimeRecords == null || AssistedTimeRecords.Count == 0)
                    {
                        //Cargo nuevamente las jornadas que sigan en curso en el día de hoy
                        AssistedTimeRecords = await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(UserId);
                    }

                    //Si tengo jornadas a procesar las muestro, en otro caso vuelvo
                    if (AssistedTimeRecords != null && AssistedTimeRecords.Count > 0)
                    {
                        await ShowTimeRecord();

                        StackButtonsIsVisible = true;
                        StackTimeRecordInfoIsVisible = true;
                        StackDescriptionIsVisible = true;
                    }
                    else
                    {
                        // The same exit as ExecuteReturnCommand, except that the PIN subscriber
                        // receives the "Processed" message instead of "ReturnSelected".
                        if (Navigation.ModalStack.Count > 0)
                        {
                            await Navigation.PopModalAsync();
                        }
                        else
                        {
                            MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "TimeRecordPanel_AssistedTimeRecordsReturnSelected");
                            MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsProcessed");
                            MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "WorkdayList_AssistedTimeRecordsReturnSelected");
                            MessagingCenter.Send<AssistedTimeRecordConfirmationViewModel>(this, "TimeRecordListDetail_AssistedTimeRecordsReturnSelected");
                        }
                    }
                }
            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Maps an operation to its localized label. Any value outside the four cases yields an
        /// empty string.
        /// </summary>
        public string GetDescription(EOperationToExecute operationToExecute)
        {
            string description = "";

            switch (operationToExecute)
            {
                case EOperationToExecute.StartWorkday:
                    description = AppResources.TimeRecordType_StartWorkday;
                    break;
                case EOperationToExecute.PauseWorkday:
                    description = AppResources.TimeRecordType_PauseWorkday;
                    break;
                case EOperationToExecute.ResumeWorkday:
                    description = AppResources.TimeRecordType_ResumeWorkday;
                    break;
                case EOperationToExecute.EndWorkday:
                    description = AppResources.TimeRecordType_EndWorkday;
                    break;
                default:
                    break;
            }

            return description;

        }

        /// <summary>
        /// Returns an image file name, which ImgTypeSource takes through ImageSource's implicit
        /// conversion from string. Any value outside the four cases yields an empty string.
        /// </summary>
        public string GetImage(EOperationToExecute operationToExecute)
        {
            string image = "";

            switch (operationToExecute)
            {
                case EOperationToExecute.StartWorkday:
                    image = "action_start_workday.png";
                    break;
                case EOperationToExecute.PauseWorkday:
                    image = "action_pause_workday.png";
                    break;
                case EOperationToExecute.ResumeWorkday:
                    image = "action_resume_workday.png";
                    break;
                case EOperationToExecute.EndWorkday:
                    image = "action_end_workday.png";
                    break;
                default:
                    break;
            }

            return image;
        }

        #endregion

    }
}
