/*
 * Backs an employee list screen. It loads users from usersBL into Items as UserForList rows, lets
 * the user switch an employee on or off behind a confirmation panel (MessageText, OkText,
 * CancelText, IsVisibleMessage), and opens the detail, add-employee and licence-purchase pages.
 * The toggle handler stores the row in userSelected and the pending choice in okAction. OkCommand
 * then acts on that choice through provisioningBL and the cached users list, while CancelCommand
 * flips the switch back. Most handlers set CanExecute to false while they run and back to true in
 * finally, which disables the guarded commands in the meantime.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class EmployeesZoneViewModel : BaseViewModel
    {
        #region variables

        /// <summary>
        /// Every handler's catch blocks report errors through this service. The constructor
        /// defaults all four dependencies to null and does not check them, so callers must pass
        /// real instances.
        /// </summary>
        readonly MessagingService messagingService;

        private readonly UsersBL usersBL;

        private readonly LicencesBL licencesBL;

        private readonly ProvisioningBL provisioningBL;

        /// <summary>
        /// Raw users from the last load, kept so the toggle handler can compare a row's switch with
        /// the stored Disabled flag and OkCommand can update that flag by Id. It is null until
        /// LoadUsers has run.
        /// </summary>
        private List<User> users;

        /// <summary>
        /// Pending choice for OkCommand, written only by the toggle handler. Before any toggle it
        /// holds the enum's default, OkAddLicenses.
        /// </summary>
        private okActionEnum okAction;

        private bool canExecute = true;

        public bool CanExecute
        {
            get { return canExecute; }
            // Each change re-queries five commands so bound controls enable or disable together.
            // OnAppearingCommand has no predicate and is not refreshed here.
            set
            {
                SetProperty(ref canExecute, value);
                AddEmployeeCommand.ChangeCanExecute();
                CancelCommand.ChangeCanExecute();
                LoadUsersCommand.ChangeCanExecute();
                UserEnabledDisabledToggledCommand.ChangeCanExecute();
                OkCommand.ChangeCanExecute();
            }
        }
        #endregion

        #region properties
        public INavigation Navigation { get; set; }

        private bool isVisibleMessage;

        public bool IsVisibleMessage
        {
            get { return isVisibleMessage; }
            set { SetProperty(ref isVisibleMessage, value); }
        }

        private string messageText;

        public string MessageText
        {
            get { return messageText; }
            set { SetProperty(ref messageText, value); }
        }

        private string cancelText;

        public string CancelText
        {
            get { return cancelText; }
            set { SetProperty(ref cancelText, value); }
        }

        private string okText;

        public string OkText
        {
            get { return okText; }
            set { SetProperty(ref okText, value); }
        }

        UserForList userSelected;

        public UserForList UserSelected
        {
            get { return userSelected; }
            // Setting a non-null row starts HandleItemSelected without awaiting it. That method
            // catches its own exceptions.
            set
            {
                SetProperty(ref userSelected, value);
                if (userSelected != null)  //selected a user
                    HandleItemSelected(userSelected);
            }
        }

        private ObservableCollection<UserForList> items = new ObservableCollection<UserForList>();

        public ObservableCollection<UserForList> Items
        {
            get { return items; }
            set { SetProperty(ref items, value); }
        }
        #endregion

        #region commands
        public Command LoadUsersCommand { get; }

        public Command UserEnabledDisabledToggledCommand { get; }

        public Command OnAppearingCommand { get; }

        public Command CancelCommand { get; }

        public Command OkCommand { get; }

        public Command AddEmployeeCommand { get; }
        #endregion

        public EmployeesZoneViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, LicencesBL _licencesBL = null, ProvisioningBL _provisioningBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            licencesBL = _licencesBL;
            provisioningBL = _provisioningBL;

            // This replaces the collection created by the field initializer and raises a property
            // change through the Items setter.
            Items = new ObservableCollection<UserForList>();

            LoadUsersCommand = new Command(async () => await ExecuteLoadUsersCommand(), () => { return CanExecute; });
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            CancelCommand = new Command(async () => await ExecuteCancelCommand(), () => { return CanExecute; });
            OkCommand = new Command(async () => await ExecuteOkCommand(), () => { return CanExecute; });
            AddEmployeeCommand = new Command(() => ExecuteAddEmployeeCommand(), () => { return CanExecute; });
            // The parameter is the row whose switch changed, and the predicate ignores it.
            UserEnabledDisabledToggledCommand = new Command<UserForList>(async (user) => await ExecuteUserEnabledDisabledToggledCommand(user), (user) => { return CanExecute; });
        }

        /// <summary>
        /// Loads the list when the page appears. Errors are shown rather than rethrown, and the
        /// commands are always re-enabled afterwards.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                await LoadUsers();
            }
            catch (RentariaException exb)
            {
                await messagingService.ShowMessageAsync(exb);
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
        /// Same flow as the appearing handler, exposed as a command that CanExecute can disable.
        /// </summary>
        async Task ExecuteLoadUsersCommand()
        {
            try
            {
                CanExecute = false;

                await LoadUsers();
            }
            catch (RentariaException exb)
            {
                await messagingService.ShowMessageAsync(exb);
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
        /// Clears Items before fetching, so if the fetch fails the list stays empty. Exceptions go
        /// back to the calling handler, which displays them. A null result from the business layer
        /// leaves an empty list.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                IsLoadingList = true;

                Items.Clear();

                users = await usersBL.GetAllAsync();

                if (users != null)
                {
                    foreach (var user in users)
                    {
                        Items.Add(new UserForList(user));
                    }
                }
            }
            catch (RentariaException exb)
            {
                throw exb;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and on failure, so the loading indicator never stays on.
                IsLoadingList = false;
            }
        }

        /// <summary>
        /// This only prepares a confirmation. No server call happens here, and the actual enable or
        /// disable waits for OkCommand.
        /// </summary>
        async Task ExecuteUserEnabledDisabledToggledCommand(UserForList user)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (user.IsVisible) //is visible in the item view
                    {
                        // A row whose Id is missing from users yields null here, and the next line
                        // then throws, which the generic catch reports.
                        var userToSwitch = users.FirstOrDefault(f => f.Id == user.Id);

                        // A row's IsEnabled equal to the stored Disabled means the switch now
                        // disagrees with the saved state. Example: stored Disabled true and the
                        // switch turned on (IsEnabled true) counts as a change. If the switch is
                        // later put back and the command fires again, the values differ and no new
                        // prompt appears.
                        if (user.IsEnabled == userToSwitch.Disabled) //was changed
                        {
                            // Assigns the field, not the property, so the detail page is not
                            // opened.
                            userSelected = user;

                            if (user.IsEnabled) //change is to enable
                            {
                                var licence = await licencesBL.GetLicenceAsync();

                                if (licence != null)
                                {
                                    SessionData.Licence = licence;
                                }

                                // With zero free licences, enabling cannot go ahead, so the OK
                                // button instead offers to buy licences.
                                if (licence.FreeLicences == 0) //force going to buy licences
                                {
                                    CancelText = AppResources.EmployeesZonePage_BtnCancelText;
                                    OkText = AppResources.EmployeesZonePage_BtnAddLicensesText;
                                    MessageText = AppResources.EmployeesZonePage_NoLicenses;
                                    IsVisibleMessage = true;
                                    okAction = okActionEnum.OkAddLicenses;
                                }
                                else
                                {
                                    CancelText = AppResources.EmployeesZonePage_BtnCancelText;
                                    OkText = AppResources.EmployeesZonePage_BtnOkText;
                                    MessageText = AppResources.EmployeesZonePage_EnabledText;
                                    IsVisibleMessage = true;
                                    okAction = okActionEnum.OkEnabledUser;
                                }
                            }
                            else //change is to disable
                            {
                                CancelText = AppResources.EmployeesZonePage_BtnCancelText;
                                OkText = AppResources.EmployeesZonePage_BtnDisabledText;
                                MessageText = AppResources.EmployeesZonePage_DisabledUser;
                                IsVisibleMessage = true;
                                okAction = okActionEnum.OkDisabledUser;
                            }
                        }
                    }
                }
            }
            catch (RentariaException exb)
            {
                await messagingService.ShowMessageAsync(exb);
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
        /// Undoes the pending toggle. It relies on userSelected having been set by an earlier
        /// toggle.
        /// </summary>
        async Task ExecuteCancelCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    var isSelected = userSelected.IsEnabled;

                    // Reverses the switch so the row shows its saved state again. The cached users
                    // list is left unchanged because it never changed.
                    userSelected.IsEnabled = !isSelected; //reverse option
                    // Re-inserts the row so bound views pick up the reverted switch.
                    RefreshMe(userSelected);
                    IsVisibleMessage = false;
                }

            }
            catch (RentariaException exb)
            {
                await messagingService.ShowMessageAsync(exb);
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

        async Task ExecuteOkCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // The enable is abandoned when licences must be bought first, so the switch is
                    // reverted after the purchase page is opened.
                    if (okAction == okActionEnum.OkAddLicenses)
                    {
                        await Navigation.PushAsync(new PremiumAccountView());

                        var isSelected = userSelected.IsEnabled;

                        userSelected.IsEnabled = !isSelected; //reverse option
                        RefreshMe(userSelected);
                        IsVisibleMessage = false;
                    }
                    else
                    {
                        if (okAction == okActionEnum.OkEnabledUser)
                        {
                            // The panel is hidden before the server call, so a failure leaves it
                            // closed with the switch still showing the new state.
                            IsVisibleMessage = false;

                            await provisioningBL.EnableUser(userSelected.Id);

                            var userToSwitch = users.FirstOrDefault(f => f.Id == userSelected.Id); //seleciona para alterar
                            // Keeps the cache consistent with the server so the comparison in the
                            // toggle handler holds next time. Example: after enabling, IsEnabled
                            // true gives Disabled false.
                            userToSwitch.Disabled = !userSelected.IsEnabled; //atualiza objeto na variável da viewmodel
                        }
                        else if (okAction == okActionEnum.OkDisabledUser)
                        {
                            IsVisibleMessage = false;

                            await provisioningBL.DisableUser(userSelected.Id);

                            var userToSwitch = users.FirstOrDefault(f => f.Id == userSelected.Id); //seleciona para alterar
                            // Same sync after disabling: IsEnabled false gives Disabled true.
                            userToSwitch.Disabled = !userSelected.IsEnabled; //atualiza objeto na variável da viewmodel
                        }
                    }
                }
            }
            catch (RentariaException exb)
            {
                await messagingService.ShowMessageAsync(exb);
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
        /// Reassigning an item to its own index raises a Replace notification on the
        /// ObservableCollection, which redraws that row.
        /// </summary>
        public void RefreshMe(UserForList item)
        {
            if (Items == null || Items.Count == 0)
                return;

            // Replace previous with new/updated item
            Items[Items.IndexOf(item)] = item;
        }

        /// <summary>
        /// Disabled employees cannot be opened for editing, so only enabled rows reach the detail
        /// page.
        /// </summary>
        async Task HandleItemSelected(UserForList user)
        {
            try
            {
                if (!user.IsEnabled)
                {
                    await messagingService.ShowInfoAsync(AppResources.EmployeesZonePage_DisabledForEdition);
                    // Clears the selection through the property so the list deselects. A null
                    // value does not call this method again.
                    UserSelected = null;
                    return;
                }

                var page = new EmployeeViewView(user.Id);
                await Navigation.PushAsync(page);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Declared async void to fit the Command's Action delegate, so every exception must be
        /// caught inside. The try block handles them all.
        /// </summary>
        async void ExecuteAddEmployeeCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    var licence = await licencesBL.GetLicenceAsync();

                    // The session keeps the last known licence. A null result leaves the earlier
                    // session value in place.
                    if (licence != null)
                    {
                        SessionData.Licence = licence;
                    }

                    if (licence.FreeLicences == 0) //force buy licences
                    {
                        // A negative answer to the dialog leaves the user on this page.
                        if (await UserDialogs.Instance.ConfirmAsync(AppResources.EmployeeTemplate_DontHaveFreeLicences, AppResources.Alert_Warning, AppResources.Alert_BuyMoreLicences, AppResources.Alert_Cancel))
                        {
                            await Navigation.PushAsync(new PremiumAccountView());
                        }
                    }
                    else
                    {
                        // The session's cached flag is tried first, so the server is asked only
                        // when it says the email is not validated.
                        var emailValidated = SessionData.LoggedUser.Replicated.EmailValidated;

                        if (!emailValidated)
                            emailValidated = await usersBL.IsEmailValidatedAsync();

                        if (emailValidated)
                        {
                            var page = new EmployeeTemplateView(Models.Enums.EEmployeeOperationType.Add);
                            await Navigation.PushAsync(page);
                        }
                        else
                        {
                            var page = new EmailNotValidatedView();
                            await Navigation.PushAsync(page);
                        }
                    }
                }
            }
            catch (RentariaException exb)
            {
                await messagingService.ShowMessageAsync(exb);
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
        /// Decides which branch OkCommand runs, and is set by the toggle handler each time it shows
        /// the panel.
        /// </summary>
        private enum okActionEnum
        {
            OkAddLicenses = 0,
            OkEnabledUser = 1,
            OkDisabledUser = 2
        }
    }
}
