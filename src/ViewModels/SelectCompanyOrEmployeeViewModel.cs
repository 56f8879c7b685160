/*
 * Lets a new user pick a manager or an employee role and routes them to the matching sign-up page.
 * On appearing, LoadInit builds the two-entry list bound as RolesItems. Choosing an entry sets
 * SelectedRole, whose setter pushes RegisterView for the manager entry or
 * EmployeeSignupInstructionsView for any other, and then clears the selection. The go-back command
 * leaves the flow by making a new LoginView the application's main page.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Views;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class SelectCompanyOrEmployeeViewModel : BaseViewModel
    {
        #region Global Variables
        private MessagingService messagingService;
        public INavigation Navigation { get; set; }

        private ObservableCollection<Rol> rolesItems;
        public ObservableCollection<Rol> RolesItems { get { return rolesItems; } set { SetProperty(ref rolesItems, value); } }
        
        private Rol selectedRole;
        /// <summary>
        /// Setting a role triggers navigation immediately. SelectingRole then assigns null, which
        /// re-enters this setter and is ignored, so the same entry can be chosen again later.
        /// </summary>
        public Rol SelectedRole { get { return selectedRole; } set { SetProperty(ref selectedRole, value); SelectingRole(value); } }
        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command OnGoBackCommand { get; }
        #endregion

        #region Constructors
        public SelectCompanyOrEmployeeViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;
            Title = Resources.AppResources.PauseOptions_Title;

            // These commands have no can-execute predicate, so repeated taps are not blocked.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            OnGoBackCommand = new Command(async () => await ExecuteOnGoBackCommand());
        }
        #endregion

        #region Methods
        private async Task ExecuteOnGoBackCommand()
        {
            try
            {
                // The page is popped first and the main page is then replaced, which also drops
                // whatever stack remained.
                await Navigation.PopAsync();
                Application.Current.MainPage = new LoginView();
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
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                await LoadInit();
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
        private void ExecuteOnDisappearingCommand()
        {

        }

        private async Task LoadInit()
        {
            try
            {
                // A new collection is assigned on each appearance, so the list is rebuilt rather
                // than appended to.
                RolesItems = new ObservableCollection<Rol>();
                // RolId is the value SelectingRole tests. Only the exact string "Manager" leads to
                // RegisterView.
                RolesItems.Add(new Rol()
                {
                    RolId = "Manager",
                    DescriptionRol = Resources.AppResources.SelectCompanyOrEmployee_ManagerDescription,
                    TitleRol = Resources.AppResources.SelectCompanyOrEmployee_ManagerTitle,
                    ImageRol = "manager.png",
                    RightArrow = "right_arrow.png"
                });
                RolesItems.Add(new Rol()
                {
                    RolId = "Employee",
                    DescriptionRol = Resources.AppResources.SelectCompanyOrEmployee_EmployeeDescription,
                    TitleRol = Resources.AppResources.SelectCompanyOrEmployee_EmployeeTitle,
                    ImageRol = "employee_profile.png",
                    RightArrow = "right_arrow.png"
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
        }

        private void SelectingRole(Rol value)
        {
            if (value != null)
            {
                // Any RolId other than "Manager", including "Employee", leads to the employee
                // instructions page.
                if (value.RolId == "Manager")
                {
                    RegisterView newView = new RegisterView(); Navigation.PushAsync(newView);
                }
                else
                {
                    EmployeeSignupInstructionsView newView = new EmployeeSignupInstructionsView(); Navigation.PushAsync(newView);
                }

                SelectedRole = null;
            }
        }
        #endregion
    }

    /// <summary>
    /// Plain data item for one role row. ImageRol and RightArrow hold image file names for the
    /// bound list.
    /// </summary>
    public class Rol
    {
        public string RolId { get; set; }
        public string ImageRol { get; set; }
        public string TitleRol { get; set; }
        public string DescriptionRol { get; set; }
        public string RightArrow { get; set; }
    }
}
