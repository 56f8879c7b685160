/*
 * Lets the user tick employees from the full user list, then broadcasts the ticked ids through
 * MessagingCenter and pops back. On appearing it loads all users and pre-ticks any whose id is
 * already in UsersSelected, which the opening page can set beforehand. Confirming rebuilds
 * UsersSelected from the ticks, sends it under a fixed message key, and navigates back. The
 * appearing command is guarded by IsBusy and the select command by CanExecute.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class EmployeeSelectionViewModel : BaseViewModel
    {
        #region Atributos y Propiedades

        /// <summary>
        /// Both default to null, and the load, the error display and the select command dereference
        /// them, so the caller must supply instances.
        /// </summary>
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ObservableCollection<UserForList> employees;

        private bool canExecute = true;

        public bool CanExecute
        {
            get => canExecute;
            set
            {
                this.SetProperty(ref canExecute, value);
                SelectEmployeesCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }
        /// <summary>
        /// Serves as input (ids to pre-tick on load) and as output (replaced with the ticked ids on
        /// confirm).
        /// </summary>
        public List<long> UsersSelected { get; set; }

        public ObservableCollection<UserForList> Employees
        {
            get => employees;
            set
            {
                SetProperty(ref employees, value);
            }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SelectEmployeesCommand { get; }

        #endregion

        #region Constructor

        public EmployeeSelectionViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;

            Title = AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(
                () => ExecuteOnDisappearingCommand());

            SelectEmployeesCommand = new Command(async () => await ExecuteSelectEmployeesCommand(),
                () => CanExecute);
        }

        #endregion

        #region Métodos

        private async Task ExecuteSelectEmployeesCommand()
        {
            try
            {


                CanExecute = false;
                // A fresh list is assigned rather than clearing the old one, so a list previously
                // assigned here is left unchanged.
                UsersSelected = new List<long>();

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    foreach (var item in Employees)
                    {
                        if (item.IsSelected)
                        {
                            UsersSelected.Add(item.Id);
                        }
                    }

                    // A subscriber receives this only if it subscribes with the same sender type,
                    // argument type and message key.
                    MessagingCenter.Send<EmployeeSelectionViewModel, List<long>>(this,
                        "EmployeeTemplateViewModel_UpdateSelectedUsers", UsersSelected);

                    // The ids are sent before the page is popped.
                    await Navigation.PopAsync();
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

        private async Task LoadEmployees()
        {
            try
            {
                List<User> users = await usersBL.GetAllAsync();

                // An empty collection is assigned first and then filled, so the bound list sees
                // the assignment followed by one Add per user.
                Employees = new ObservableCollection<UserForList>();

                // A null result leaves the list empty rather than failing.
                if (users != null)
                {
                    foreach (var user in users)
                    {
                        var table = new UserForList(user);

                        if (UsersSelected != null)
                        {
                            // IndexOf returns -1 for absent ids; with UsersSelected [4, 9], user 9
                            // gets ticked, while user 5 keeps whatever IsSelected the UserForList
                            // constructor gave it.
                            table.IsSelected = table.IsSelected || (UsersSelected.IndexOf(user.Id) < 0 ? false : true);
                        }

                        Employees.Add(table);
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

        private async Task ExecuteOnAppearingCommand()
        {
            // A second appearance while a load is still running returns at once instead of
            // starting another load.
            if (IsBusy)
                return;

            try
            {
                IsBusy = true;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadEmployees();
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
                IsBusy = false;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }

        #endregion
    }
}
