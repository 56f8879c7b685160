/*
 * Shows one employee's profile. When the page appears, the user with UserId is fetched through
 * UsersBL, its fields are copied into bindable properties, and a second call sets the
 * email-notification indicator. The three action commands share one CanExecute flag: each handler
 * clears it at the start and restores it in finally, so a second tap is ignored while one is
 * running. Editing and the activity timeline push new pages through Navigation and pass them the
 * loaded user. Resending the welcome email calls UsersBL and reports the outcome through
 * MessagingService.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using Acr.UserDialogs;

using RalleLia.Models;
using RalleLia.Views;

using RalleLia.BL;

using RalleLia.Exceptions;
using RalleLia.MessageService;

using RalleLia.Resources;

using RalleLia.Models.Enums;

namespace RalleLia.ViewModels {
    public class EmployeeViewViewModel : BaseViewModel {
        #region [Atributos]
        private MessagingService messagingService;
        private UsersBL usersBL;

        private User user;

        /// <summary>
        /// Cached result of the notification check. It is handed to the edit page so the form opens
        /// with the current setting.
        /// </summary>
        private bool isEmailEnabled;

        /// <summary>
        /// The page must set this before OnAppearingCommand runs. With zero or a negative value,
        /// LoadUser skips loading and every displayed field keeps its default.
        /// </summary>
        public long UserId;

        private string profilePhoto;
        private EWorkDayStatus profileStatus;
        private string nameText;
        private string emailText;
        private string roleText;

        private ImageSource imgPinSource;
        private ImageSource imgLocationSource;
        private ImageSource imgPhotoSource;
        private ImageSource imgSendEmailSource;
        /// <summary>
        /// Image file names, converted implicitly to ImageSource when assigned. The red circle
        /// marks an option as off and the green circle as on.
        /// </summary>
        private static string IMG_DEACTIVATED = "red_circle.png";
        private static string IMG_ACTIVATED = "green_circle.png";

        private string lblPinText;
        #endregion
        #region [Propiedades]
        private bool canExecute = true;
        /// <summary>
        /// The setter re-queries all three action commands so their bound buttons follow the flag.
        /// The constructor sets only the field initialiser and never this property, so the commands
        /// always exist before ChangeCanExecute is called on them.
        /// </summary>
        public bool CanExecute {
            get { return canExecute; }
            set {
                SetProperty(ref canExecute, value);
                EditEmployeeCommand.ChangeCanExecute();
                ResendNewUserEmailCommand.ChangeCanExecute();
                TimeLineCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }

        public string ProfilePhoto {
            get {
                return profilePhoto;
            } set {
                SetProperty(ref profilePhoto, value);
            }
        }
        public EWorkDayStatus ProfileStatus {
            get {
                return profileStatus;
            } set {
                SetProperty(ref profileStatus, value);
            }
        }
        public string NameText {
            get {
                return nameText;
            } set {
                SetProperty(ref nameText, value);
            }
        }
        public string EmailText {
            get {
                return emailText;
            } set {
                SetProperty(ref emailText, value);
            }
        }
        public string RoleText {
            get {
                return roleText;
            } set {
                SetProperty(ref roleText, value);
            }
        }

        public ImageSource ImgPinSource {
            get {
                return imgPinSource;
            }
            set {
                SetProperty(ref imgPinSource, value);
            }
        }
        public ImageSource ImgLocationSource {
            get {
                return imgLocationSource;
            }
            set {
                SetProperty(ref imgLocationSource, value);
            }
        }
        public ImageSource ImgPhotoSource {
            get {
                return imgPhotoSource;
            }
            set {
                SetProperty(ref imgPhotoSource, value);
            }
        }
        public ImageSource ImgSendEmailSource {
            get {
                return imgSendEmailSource;
            }
            set {
                SetProperty(ref imgSendEmailSource, value);
            }
        }
        public string LblPinText {
            get {
                return lblPinText;
            } set {
                SetProperty(ref lblPinText, value);
            }
        }
        #endregion
        #region [Command]
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command EditEmployeeCommand { get; }
        public Command ResendNewUserEmailCommand { get; }
        public Command TimeLineCommand { get; }
        #endregion

        /// <summary>
        /// Both services default to null. The handlers dereference them without checks, so loading
        /// and messages only work when the caller supplies them.
        /// </summary>
        public EmployeeViewViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null) {
            this.messagingService = _messagingService;
            this.usersBL = _usersBL;

            Title = AppResources.EmployeeTemplate_Title;

            OnAppearingCommand = new Command(async () =>
                 await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            // OnAppearingCommand and OnDisappearingCommand get no canExecute, so only these three
            // commands are gated by CanExecute.
            EditEmployeeCommand = new Command(
                execute: async () => await ExecuteEditEmployeeCommand(),
                canExecute: () => CanExecute
                );
            ResendNewUserEmailCommand = new Command(
                execute: async () => await ExecuteResendNewUserEmailCommand(),
                canExecute: () => CanExecute
            );
            TimeLineCommand = new Command(
                execute: async () => await ExecuteTimeLineCommand(),
                canExecute: () => CanExecute
            );
        }

        #region [Métodos Privados]
        /// <summary>
        /// The fetch, the screen fill and the notification check run in this order because the last
        /// call uses the Id of the user just loaded. Exceptions go up to ExecuteOnAppearingCommand,
        /// which shows them.
        /// </summary>
        private async Task LoadUser() {
            try {
                if (UserId > 0) {
                    user = await usersBL.GetByIdAsync(UserId);

                    InitializeScreen();

                    await LoadIsEmailNotificationEnabled(user.Id);
                }

            } catch (RentariaException ex) {
                throw ex;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Leaves all properties untouched when user is null. Replicated and PhotoInfo are read
        /// without checks, so a loaded user must have both.
        /// </summary>
        private void InitializeScreen() {
            if (user != null) {
                ProfilePhoto = user.Replicated.PhotoInfo.UrlLowResPhoto;
                ProfileStatus = user.WorkdayStatus;
                NameText = user.Name;
                EmailText = user.Email;
                // Any role other than Manager is displayed as Employee.
                if (user.Role == ERole.Manager) {
                    RoleText = AppResources.Manager;
                } else {
                    RoleText = AppResources.Employee;
                }
                // For example, a Pin of "1234" gives the green image and the label text followed
                // by a space and 1234. A null or empty Pin gives the red image and the label text
                // alone.
                if (string.IsNullOrEmpty(user.Pin)) {
                    ImgPinSource = IMG_DEACTIVATED;
                    LblPinText = AppResources.EmployeeViewPage_PIN;
                } else {
                    ImgPinSource = IMG_ACTIVATED;
                    LblPinText = AppResources.EmployeeViewPage_PIN + " " + user.Pin;
                }
                if (user.RequestLocationOnTimeRecord) {
                    ImgLocationSource = IMG_ACTIVATED;
                } else {
                    ImgLocationSource = IMG_DEACTIVATED;
                }
                if (user.RequestPhotoOnTimeRecord) {
                    ImgPhotoSource = IMG_ACTIVATED;
                } else {
                    ImgPhotoSource = IMG_DEACTIVATED;
                }
            }
        }

        /// <summary>
        /// One service call sets both the cached flag and its indicator image.
        /// </summary>
        private async Task LoadIsEmailNotificationEnabled(long userId) {

            isEmailEnabled = await usersBL.IsEmailNotificationOnTimeRecordActivatedAsync(userId);
            if (isEmailEnabled) {
                ImgSendEmailSource = IMG_ACTIVATED;
            } else {
                ImgSendEmailSource = IMG_DEACTIVATED;
            }
        }

        /// <summary>
        /// Opens the employee form in Update mode with the loaded user. If no user was loaded when
        /// the page appeared, the tap does nothing.
        /// </summary>
        private async Task ExecuteEditEmployeeCommand() {
            try {
                CanExecute = false;
                if(user != null) {
                    EmployeeTemplateView templateView = new EmployeeTemplateView(EEmployeeOperationType.Update, user, this.isEmailEnabled);
                    await Navigation.PushAsync(templateView);
                }
            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                CanExecute = true;
            }
        }
        /// <summary>
        /// Uses the email of the loaded user. If none was loaded, reading Email throws, and the
        /// error is reported as a warning.
        /// </summary>
        private async Task ExecuteResendNewUserEmailCommand() {
            bool emailSent = false;
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {

                    emailSent = await usersBL.ResendNewUserEmailAsync(this.user.Email);
                }

            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                // This also runs after a catch, and emailSent is then still false. A failure
                // therefore shows its error first and then the cannot-send notice.
                if (emailSent) {
                    await messagingService.ShowInfoAsync(AppResources.EmployeeTemplate_EmailSent);
                } else {
                    await messagingService.ShowInfoAsync(AppResources.EmployeeTemplate_CannotSendEmail);
                }
                CanExecute = true;
            }
        }

        /// <summary>
        /// The loading dialog stays up until the push of the timeline page has completed.
        /// </summary>
        private async Task ExecuteTimeLineCommand() {
            try {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {
                    if (user != null) {
                        EmployeeLastActivityView employeeLastActivityView = new EmployeeLastActivityView(user);
                        await Navigation.PushAsync(employeeLastActivityView);
                    }
                }

            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            } finally {
                CanExecute = true;
            }
        }
        #endregion

        #region [Métodos públicos comandos]
        /// <summary>
        /// The loading dialog is disposed, and so hidden, when the using block ends, even when
        /// LoadUser throws. The error message is shown only after that.
        /// </summary>
        private async Task ExecuteOnAppearingCommand() {
            try {
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true)) {
                    await LoadUser();
                }
            } catch (RentariaException ex) {
                await messagingService.ShowMessageAsync(ex);
            } catch (Exception ex) {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        private void ExecuteOnDisappearingCommand() {
        }
        #endregion
    }
}
