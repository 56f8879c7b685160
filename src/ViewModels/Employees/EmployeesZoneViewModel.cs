/*
 * Drives the employee list. It loads users into UsersViewModel rows and handles each row's enable
 * switch through a two-step confirmation panel built from MessageText, OkText, CancelText and
 * IsVisibleMessage. The toggle handler records the row in userSelected and sets okAction.
 * OkCommand then opens the purchase page or calls provisioning to enable or disable the user, and
 * CancelCommand flips the switch back. The raw users list keeps the server's Disabled flags, which
 * are used to tell real taps from binding refreshes. The onAppearing flag reloads the list on the
 * first appearance and again after this view model has pushed another page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System.Collections.ObjectModel;
using RalleLia.Pages;

namespace RalleLia.ViewModels.Employees
{
    public class EmployeesZoneViewModel : BaseViewModel
    {
        #region Attributes
        private GlobalVariables _gv;
        /// <summary>
        /// Raw result of the last load. Its Disabled flags are the reference the toggle handler
        /// compares against, and OkCommand updates them after a successful enable or disable.
        /// </summary>
        List<User> users;

        /// <summary>
        /// Selects what the shared OK button does. The toggle handler sets it just before showing
        /// the panel.
        /// </summary>
        enum okActionEnum
        {
            OkAddLicenses,
            OkEnabledUser,
            OkDisabledUser
        };

        okActionEnum okAction;
        private bool isVisibleMessage;
        private string messageText;
        private string cancelText;
        private string okText;
        private UsersViewModel userSelected;
        private ObservableCollection<UsersViewModel> items;
        #endregion
        #region Properties
        public INavigation Navigation { get; set; }

        public bool IsVisibleMessage
        {
            get => isVisibleMessage;
            set => SetProperty(ref isVisibleMessage, value);
        }

        public string MessageText
        {
            get => messageText;
            set => SetProperty(ref messageText, value);
        }

        public string CancelText
        {
            get => cancelText;
            set => SetProperty(ref cancelText, value);
        }

        public string OkText
        {
            get => okText;
            set => SetProperty(ref okText, value);
        }

        /// <summary>
        /// A non-null value opens the row or rejects it if it is disabled. HandleItemSelected sets
        /// null for disabled rows, which re-enters this setter without further action.
        /// </summary>
        public UsersViewModel UserSelected
        {
            get => userSelected;
            set
            {
                SetProperty(ref userSelected, value);
                if (userSelected != null)
                    HandleItemSelected(userSelected);
            }
        }

        public ObservableCollection<UsersViewModel> Items
        {
            get => items;
            set => SetProperty(ref items, value);
        }
        #endregion
        #region Commands
        public Command LoadUsersCommand { get; set; }
        public Command UserEnabledDisabledToggledCommand { get; set; }
        public Command OnAppearingCommand { get; set; }
        public Command CancelCommand { get; set; }
        public Command OkCommand { get; set; }
        public Command AddEmployeeCommand { get; set; }
        #endregion

        #region Constructor
        public EmployeesZoneViewModel()
        {
            _gv = GlobalVariables.Instance;
            LoadUsersCommand = new Command(async () => await ExecuteLoadUsersCommand());
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            CancelCommand = new Command(() => ExecuteCancelCommand());
            OkCommand = new Command(async () => await ExecuteOkCommand());
            AddEmployeeCommand = new Command(() => ExecuteAddEmployeeCommand());
            UserEnabledDisabledToggledCommand = new Command<UsersViewModel>(async (user) => await ExecuteUserEnabledDisabledToggledCommand(user));
        }
        #endregion
        #region Methods
        /// <summary>
        /// Replaces Items with a new collection instead of clearing it, so bindings see a single
        /// property change. A null result leaves an empty list. Any failure shows a generic alert
        /// on the main thread.
        /// </summary>
        async Task ExecuteLoadUsersCommand()
        {
            try
            {
                IsBusy = true;

                users = await _gv.GetUsersBL().GetAllAsync();

                Items = new ObservableCollection<UsersViewModel>();
                if (users != null)
                    foreach (User item in users)
                        Items.Add(new UsersViewModel(item));
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.AppResources.Alert_Informative,
                    Resources.AppResources.ErrorException, Resources.AppResources.Alert_Ok);
                });
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Runs after the switch has already written the requested state into user.IsEnabled. It
        /// only prepares the confirmation panel, and the server call waits for OkCommand. Example:
        /// a row loaded with Disabled=false has IsEnabled=true. An event that still carries
        /// IsEnabled=true matches true == !false and is ignored. A tap that sets IsEnabled=false
        /// passes the check and asks to disable. Rows with IsVisible false (managers) are always
        /// ignored.
        /// </summary>
        async Task ExecuteUserEnabledDisabledToggledCommand(UsersViewModel user)
        {
            try
            {
                IsWorking = true;
                // Evitar que en el onappearing de la propia página y sin ninguna interacción del usuario se ejecute este método
                if (!user.IsVisible || user.IsEnabled == (!users.FirstOrDefault(f => f.Id == user.Id).Disabled))
                    return;

                // Writes the field rather than the property, so HandleItemSelected does not run
                // and no detail page is opened.
                userSelected = user;
                if (user.IsEnabled)
                {
                    // Licence counts are fetched fresh on every enable request. Only exactly zero
                    // free licences switches the panel to the buy-licences offer.
                    LicenceAllInfo licenceAllInfo = await GlobalVariables.Instance.GetLicenceBL().GetLicenceAsync();

                    if (licenceAllInfo.FreeLicences == 0)
                    {
                        CancelText = Resources.AppResources.EmployeesZonePage_BtnCancelText;
                        OkText = Resources.AppResources.EmployeesZonePage_BtnAddLicensesText;
                        MessageText = Resources.AppResources.EmployeesZonePage_NoLicenses;
                        IsVisibleMessage = true;
                        okAction = okActionEnum.OkAddLicenses;
                        return;
                    }

                    CancelText = Resources.AppResources.EmployeesZonePage_BtnCancelText;
                    OkText = Resources.AppResources.EmployeesZonePage_BtnOkText;
                    MessageText = Resources.AppResources.EmployeesZonePage_EnabledText;
                    IsVisibleMessage = true;
                    okAction = okActionEnum.OkEnabledUser;
                }
                else
                {
                    // Disabling needs no licence check; it goes straight to confirmation.
                    CancelText = Resources.AppResources.EmployeesZonePage_BtnCancelText;
                    OkText = Resources.AppResources.EmployeesZonePage_BtnDisabledText;
                    MessageText = Resources.AppResources.EmployeesZonePage_DisabledUser;
                    IsVisibleMessage = true;
                    okAction = okActionEnum.OkDisabledUser;
                }
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.AppResources.Alert_Informative,
                    Resources.AppResources.ErrorException, Resources.AppResources.Alert_Ok);
                });
            }
            finally
            {
                IsWorking = false;
            }
        }

        /// <summary>
        /// True means the next appearance reloads the list. Every page push from this view model
        /// sets it back to true, so returning from that page refreshes the employees.
        /// </summary>
        bool onAppearing = true;
        async Task ExecuteOnAppearingCommand()
        {
            if (onAppearing)
            {
                await Task.Run(async () => await ExecuteLoadUsersCommand());
                onAppearing = false;
            }
        }

        /// <summary>
        /// Reverts the row's switch and replaces the item in Items, so the list redraws it. The
        /// server state and users are untouched. Because the reverted value again matches users,
        /// the toggle handler's guard ignores the refresh it causes.
        /// </summary>
        void ExecuteCancelCommand()
        {
            userSelected.IsEnabled = !userSelected.IsEnabled;
            RefreshMe(userSelected);
            IsVisibleMessage = false;
        }

        /// <summary>
        /// Dispatches on the okAction chosen by the toggle handler. For enable and disable, the
        /// panel is hidden before the server call. Afterwards the cached users entry is synced to
        /// the row's IsEnabled, so later toggle events compare against the new state.
        /// </summary>
        async Task ExecuteOkCommand()
        {
            try
            {
                if (okAction == okActionEnum.OkAddLicenses)
                {
                    // Pushes the purchase page, then reverts the switch, since no licence was
                    // assigned. The list reloads from the server only on a later appearance.
                    await Navigation.PushAsync(new Pages.InAppPurchase.PremiumAccountPage());
                    ExecuteCancelCommand();
                }
                else if (okAction == okActionEnum.OkEnabledUser)
                {
                    IsWorking = true;
                    IsVisibleMessage = false;
                    await _gv.GetProvisioningBL().EnableUser(userSelected.Id);
                    (users.FirstOrDefault(f => f.Id == userSelected.Id)).Disabled = !userSelected.IsEnabled;
                    IsWorking = false;
                }
                else if (okAction == okActionEnum.OkDisabledUser)
                {
                    IsWorking = true;
                    IsVisibleMessage = false;
                    await _gv.GetProvisioningBL().DisableUser(userSelected.Id);
                    (users.FirstOrDefault(f => f.Id == userSelected.Id)).Disabled = !userSelected.IsEnabled;
                    IsWorking = false;
                }
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.AppResources.Alert_Informative,
                    Resources.AppResources.ErrorException, Resources.AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Writing the same instance back to its own index makes the ObservableCollection raise a
        /// Replace notification, which redraws a row whose plain properties changed. If the item is
        /// not in Items, IndexOf gives -1 and the indexer throws. That exception is caught and
        /// shown as the generic alert.
        /// </summary>
        public void RefreshMe(UsersViewModel item)
        {
            try
            {
                this.Items[this.Items.IndexOf(item)] = item;
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.AppResources.Alert_Informative,
                    Resources.AppResources.ErrorException, Resources.AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Disabled employees cannot be opened. Clearing UserSelected afterwards lets the same row
        /// be tapped again. Enabled rows push the detail page for their Id and arm a reload for
        /// when the user returns.
        /// </summary>
        private void HandleItemSelected(UsersViewModel user)
        {
            if (!user.IsEnabled)
            {
                Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.AppResources.Alert_Informative,
                Resources.AppResources.EmployeesZonePage_DisabledForEdition, Resources.AppResources.Alert_Ok);
                UserSelected = null;
            }
            else
            {
                EmployeeViewPage page = new EmployeeViewPage(user.Id);
                onAppearing = true;
                Navigation.PushAsync(page);
            }
        }

        /// <summary>
        /// Trusts the cached EmailValidated flag first and asks the server only when it is false,
        /// so an already validated account skips the request. Both branches push a page and arm a
        /// reload for the return.
        /// </summary>
        async void ExecuteAddEmployeeCommand()
        {
            try
            {
                bool isEmailValidated = _gv.LoggedUser.Replicated.EmailValidated;

                if (!isEmailValidated)
                    isEmailValidated = await _gv.GetUsersBL().IsEmailValidated();

                if (isEmailValidated)
                {
                    ShowAddPage();
                }
                else
                {
                    EmailNotValidatedPage page = new EmailNotValidatedPage();
                    onAppearing = true;
                    await Navigation.PushAsync(page);
                }
            }
            catch (Exception ex)
            {
                Device.BeginInvokeOnMainThread(() => {
                    Xamarin.Forms.Application.Current.MainPage.DisplayAlert(Resources.AppResources.Alert_Informative,
                    Resources.AppResources.ErrorException, Resources.AppResources.Alert_Ok);
                });
            }
        }

        /// <summary>
        /// Opens the employee template in Add mode and arms the reload, so a newly added employee
        /// appears on return.
        /// </summary>
        async void ShowAddPage()
        {
            EmployeeTemplatePage page = new EmployeeTemplatePage(EEmployeeOperationType.Add);
            onAppearing = true;
            await Navigation.PushAsync(page);
        }
        #endregion
    }
}
