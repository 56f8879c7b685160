/*
 * Runs the PIN pad. NumberCommand and DeleteCommand edit the entered digits, and OkCommand looks
 * up a user by a six-digit PIN. A user with pending assisted time records is first sent to
 * AssistedTimeRecordConfirmationView, whose view model reports back through two MessagingCenter
 * messages; otherwise the clock-in page becomes the root. Wrong PINs are counted, and once there
 * have been more than ten, OK is refused for a minute after each further failure.
 * EndPinModeCommand switches to the manager unlock page. The pad commands share one CanExecute
 * flag, which is set on entry and restored in finally.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class PinViewModel : BaseViewModel
    {
        #region Variables
        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly AssistedTimeRecordsBL assistedTimeRecordsBL;

        /// <summary>
        /// Holds the user id between ShowConfirmationPageAsync and the message callbacks. The
        /// callbacks receive only the sender view model, so they need this id to recount records or
        /// load the user.
        /// </summary>
        private long _userIdProcessingAssistance;

        private bool canExecute = true;
        /// <summary>
        /// Lock state: null or a past time means the pad is unlocked.
        /// </summary>
        private DateTime? _lockedUntil;
        /// <summary>
        /// Counts failed PIN lookups for this view model instance. Nothing here ever resets it.
        /// </summary>
        private int _numberErrors = 0;

        private string entryNumbersText;
        #endregion

        #region Properties
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Refreshes the four pad commands. The lifecycle commands are not gated.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OkCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                EndPinModeCommand.ChangeCanExecute();
                NumberCommand.ChangeCanExecute();
            }
        }

        public string EntryNumbersText
        {
            get { return entryNumbersText; }
            set { SetProperty(ref entryNumbersText, value); }
        }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command OkCommand { get; }
        public Command DeleteCommand { get; }
        public Command EndPinModeCommand { get; }
        public Command NumberCommand { get; }
        #endregion

        /// <summary>
        /// The services are optional parameters but are used without null checks, so they must be
        /// supplied before OK is pressed.
        /// </summary>
        public PinViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, AssistedTimeRecordsBL _assistedTimeRecordsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            assistedTimeRecordsBL = _assistedTimeRecordsBL;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(() => ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            OkCommand = new Command(
                async () => await ExecuteOkCommand(),
                () => { return CanExecute; }
            );

            DeleteCommand = new Command(
                async () => await ExecuteDeleteCommand(),
                () => { return CanExecute; }
            );

            EndPinModeCommand = new Command(
                async () => await ExecuteEndPinModeCommand(),
                () => { return CanExecute; }
            );

            // Command<string> receives the pressed key's CommandParameter as the text to append.
            NumberCommand = new Command<string>(
                async (number) => await ExecuteNumberCommand(number),
                (number) => { return CanExecute; }
            );
        }

        #region Appearing
        void ExecuteOnAppearingCommand()
        {

        }
        #endregion

        #region Disappearing
        void ExecuteOnDisappearingCommand()
        {

        }
        #endregion

        /// <summary>
        /// Order: lock check, then length check, then lookup, so a locked pad shows the lock
        /// message even for a complete PIN. Early returns inside the using still dispose the
        /// loading dialog and run finally.
        /// </summary>
        async Task ExecuteOkCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (await CheckIfIsLockedAsync())
                    {
                        return;
                    }

                    // Only exactly six characters are looked up. For example, "12345" or "1234567"
                    // shows the enter-PIN prompt without counting an error.
                    if (string.IsNullOrEmpty(EntryNumbersText) || EntryNumbersText.Length != 6)
                    {
                        await messagingService.ShowInfoAsync(AppResources.PinPage_EnterPin);
                        return;
                    }

                    var user = await usersBL.GetByPinAsync(EntryNumbersText);

                    if (user != null)
                    {
                        await GoToInitialPageAsync(user);
                        return;
                    }
                    else
                    {
                        // A failed lookup clears the entry and counts an error. The length prompt
                        // above never counts one.
                        EntryNumbersText = "";
                        await IncreaseErrorAsync();
                    }
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                return;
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

        async Task ExecuteDeleteCommand()
        {
            try
            {
                CanExecute = false;
                if (!string.IsNullOrEmpty(EntryNumbersText))
                {
                    // Drops the last character, so "123" becomes "12". Empty or null input is left
                    // as it is.
                    EntryNumbersText = EntryNumbersText.Substring(0, EntryNumbersText.Length - 1);
                }
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                return;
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

        async Task ExecuteEndPinModeCommand()
        {
            try
            {
                CanExecute = false;
                // Replaces the root with the email/password unlock page. PIN mode stays on in the
                // session until a permitted login clears it.
                Application.Current.MainPage = new PinUnlockPinModeView();
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                return;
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

        async Task ExecuteNumberCommand(string number)
        {
            try
            {
                CanExecute = false;
                // Appends the key's text with no length limit here. Input longer than six
                // characters is only rejected when OK is pressed.
                EntryNumbersText += number;
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                return;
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
        /// Chooses the next page. The record count is queried only for users with
        /// HasTimeRecordAssistance, so other users always go straight to clock-in. Both catch
        /// blocks rethrow, so exceptions reach ExecuteOkCommand, which reports them.
        /// </summary>
        async Task GoToInitialPageAsync(User user)
        {
            try
            {
                var numberAssistedTimeRecords = 0;

                if (user.HasTimeRecordAssistance)
                {
                    numberAssistedTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedForUserAsync(user.Id);
                }

                if (numberAssistedTimeRecords > 0)
                {
                    await ShowConfirmationPageAsync(user.Id);
                }
                else
                {
                    var view = new PinClockInView(user);

                    // Wrapping the view in a NavigationPage gives the clock-in view a stack it can
                    // push pages onto.
                    Application.Current.MainPage = new NavigationPage(view);
                }
            }
            catch (RentariaException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the first workday's pending records, subscribes to the two result messages keyed
        /// on this instance, stores the user id and makes the confirmation view the root page.
        /// </summary>
        async Task ShowConfirmationPageAsync(long userId)
        {
            try
            {
                var assistedTimeRecordToProcess = await assistedTimeRecordsBL.GetAssistedTimeRecordsGeneratedForUserFirstWorkdayAsync(userId);
                var view = new AssistedTimeRecordConfirmationView(assistedTimeRecordToProcess, userId, true, true);

                // Raised after records were processed; it leads to AssistedTimeRecordsProcessed.
                MessagingCenter.Subscribe<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsProcessed", async (obj) =>
                {
                    await AssistedTimeRecordsProcessed();
                });

                // Raised when the user chooses to go back; it leads to
                // InitAfterAssistedTimeRecords.
                MessagingCenter.Subscribe<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsReturnSelected", async (obj) => {
                    await InitAfterAssistedTimeRecords();
                });

                _userIdProcessingAssistance = userId;

                Application.Current.MainPage = view;
            }
            catch (RentariaException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes both subscriptions first, so if records remain, ShowConfirmationPageAsync can
        /// subscribe again without stacking handlers. Errors are shown here rather than thrown
        /// because this runs from a message callback, with no caller to catch them.
        /// </summary>
        async Task AssistedTimeRecordsProcessed()
        {
            try
            {
                MessagingCenter.Unsubscribe<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsProcessed");
                MessagingCenter.Unsubscribe<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsReturnSelected");

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    var listOfAssistedTimeRecords = await assistedTimeRecordsBL.GetNumberAssistedTimeRecordsGeneratedForUserAsync(_userIdProcessingAssistance);
                    // While the count is above zero, the confirmation page is shown again. At
                    // zero, the user is loaded fresh by id and the clock-in page becomes the root.
                    if (listOfAssistedTimeRecords == 0)
                    {
                        var view = new PinClockInView(await usersBL.GetByIdAsync(_userIdProcessingAssistance));

                        Application.Current.MainPage = new NavigationPage(view);
                    }
                    else
                    {
                        await ShowConfirmationPageAsync(_userIdProcessingAssistance);
                    }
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
        }

        /// <summary>
        /// Returns true and shows the lock message while _lockedUntil is in the future. Once that
        /// time passes it returns false, without clearing the field.
        /// </summary>
        async Task<bool> CheckIfIsLockedAsync()
        {
            try
            {
                if (_lockedUntil.HasValue && _lockedUntil.Value > DateTime.Now)
                {
                    await messagingService.ShowInfoAsync(AppResources.PinPage_DeviceUnlockDisabled);
                    return true;
                }

                return false;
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

        async Task IncreaseErrorAsync()
        {
            try
            {
                // The lock starts on the eleventh failure (11 > 10) and lasts one minute from now.
                // Because the counter keeps growing, every later failure sets a new one-minute
                // window.
                _numberErrors++;

                if (_numberErrors > 10)
                {
                    _lockedUntil = DateTime.Now.AddMinutes(1);
                }

                await messagingService.ShowWarningAsync(AppResources.PinPage_WrongUnlockCode);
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
        /// Handles the return message by dropping both subscriptions. It then replaces the root
        /// with a new PinView on the main thread, without opening the clock-in page.
        /// </summary>
        async Task InitAfterAssistedTimeRecords()
        {
            try
            {
                CanExecute = false;

                MessagingCenter.Unsubscribe<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsReturnSelected");
                MessagingCenter.Unsubscribe<AssistedTimeRecordConfirmationViewModel>(this, "PinViewModel_AssistedTimeRecordsProcessed");

                Device.BeginInvokeOnMainThread(() => Application.Current.MainPage = new PinView());
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
                return;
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
    }
}
