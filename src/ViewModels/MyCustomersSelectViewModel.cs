using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// This class is the ViewModel of MyCustomer Select list page
    /// </summary>
    public class MyCustomersSelectViewModel : BaseViewModel
    {
        #region Attributes

        private MessageService.MessagingService messagingService;
        private MyCustomersBL myCustomersBL;
        private MyProjectsBL myProjectsBL;

        private bool canExecute = true;
        private bool firstOnAppearing = true;
        private ObservableCollection<GetAllDTO> customers;
        private GetAllDTO selectedCustomer = null;

        private bool myCustomersListIsVisible;
        private bool stackNoCustomersIsVisible;


        #endregion


        #region Properties

        /// <summary>
        ///  Gets or sets the can execute
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                OnAppearingCommand.ChangeCanExecute();
                AddCustomerCommand.ChangeCanExecute();
                LoadMyCustomersCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
            }
        }




        /// <summary>
        /// Gets or sets Navigation
        /// </summary>
        public INavigation Navigation { get; set; }


        /// <summary>
        /// Gets or sets User property
        /// </summary>
        public User User { get; set; }


        /// <summary>
        /// Gets or sets the operation type
        /// </summary>
        public EOperationType? OperationType { get; set; }


        /// <summary>
        /// Gets or sets the customers
        /// </summary>
        public ObservableCollection<GetAllDTO> Customers
        {
            get { return customers; }
            set { SetProperty(ref customers, value); }
        }


        /// <summary>
        /// Gets or sets the selected customer
        /// </summary>
        public GetAllDTO SelectedCustomer
        {
            get { return selectedCustomer; }
            set { SetProperty(ref selectedCustomer, value); }
        }


        /// <summary>
        /// Gets or sets the myCustomersListIsVisible
        /// </summary>
        public bool MyCustomersListIsVisible
        {
            get { return myCustomersListIsVisible; }
            set { SetProperty(ref myCustomersListIsVisible, value); }
        }


        /// <summary>
        /// Gets or sets StackNoCustomersIsVisible
        /// </summary>
        public bool StackNoCustomersIsVisible
        {
            get { return stackNoCustomersIsVisible; }
            set { SetProperty(ref stackNoCustomersIsVisible, value); }
        }

        public bool EmptyViewIsVisible { get; set; }


        /// <summary>
        /// OnAppearing
        /// </summary>
        public Command OnAppearingCommand { get; set; }


        /// <summary>
        /// OnDisappearing
        /// </summary>
        public Command OnDisappearingCommand { get; set; }


        /// <summary>
        /// Add customer command
        /// </summary>
        public Command AddCustomerCommand { get; set; }


        /// <summary>
        /// Load my customers command
        /// </summary>
        public Command LoadMyCustomersCommand { get; set; }


        /// <summary>
        /// Click single command
        /// </summary>
        public Command TapCommand { get; set; }


        /// <summary>
        /// Edit command
        /// </summary>
        public Command EditCommand { get; set; }


        /// <summary>
        /// Delete command
        /// </summary>
        public Command DeleteCommand { get; set; }

        #endregion


        #region Contructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MyCustomersSelectViewModel(MessageService.MessagingService _messagingService = null, MyCustomersBL _myCustomersBL = null, MyProjectsBL _myProjectsBL = null)
        {
            // Get instances
            this.messagingService = _messagingService;
            this.myCustomersBL = _myCustomersBL;
            this.myProjectsBL = _myProjectsBL;

            Title = AppResources.MyCustomersSelectPage_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            AddCustomerCommand = new Command(async () => await ExecuteAddCustomerCommand(), () => { return CanExecute; });
            LoadMyCustomersCommand = new Command(async () => await LoadMyCustomers(), () => { return CanExecute; });
            EditCommand = new Command<GetAllDTO>(async (GetAllDTO mycustomer) => await ExecuteEditCommand(mycustomer), (GetAllDTO mycustomer) => { return CanExecute; });
            TapCommand = new Command<GetAllDTO>(async (GetAllDTO mycustomer) => await ExecuteTapCommand(mycustomer), (GetAllDTO mycustomer) => { return CanExecute; });
            DeleteCommand = new Command<GetAllDTO>(async (GetAllDTO mycustomer) => await ExecuteDeleteCommand(mycustomer), (GetAllDTO mycustomer) => { return CanExecute; });
        }

        #endregion


        #region Async Tasks

        /// <summary>
        /// Adds the customer.
        /// </summary>
        /// <returns>The customer.</returns>
        private async Task ExecuteAddCustomerCommand()
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;


                // Create an instance of the destination page.
                MyCustomersView myCustomersView = new MyCustomersView(null);

                // Navigate to the view.
                await Navigation.PushAsync(myCustomersView);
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




        /// <summary>
        /// Executes the on appearing command.- Executes the running command.
        /// This Command Executes When Page View is Appearing - Executes the appearing command.
        /// </summary>
        /// <returns>The on appearing command.</returns>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;

                // Show the loading dialog
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {

                    // Get the my customers list
                    await LoadMyCustomers();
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
                firstOnAppearing = false;
                CanExecute = true;
            }
        }




        /// <summary>
        /// Executes the on disappearing command.
        /// This Executes When Page View is Disappearing - Executes the Disappearing command.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }



        /// <summary>
        /// Executes the tap command.
        /// </summary>
        /// <returns>The tap command.</returns>
        private async Task ExecuteTapCommand(GetAllDTO myCustomer)
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;

                // Open Edit
                await ExecuteEditCommand(myCustomer);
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



        /// <summary>
        /// Executes the delete command.
        /// </summary>
        /// <returns>The delete command.</returns>
        private async Task ExecuteDeleteCommand(GetAllDTO myCustomer)
        {
            RentariaException RentariaAppException = null;
            Exception AppException = null;

            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;


                // Show the loading dialog
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Validate if this customer has projects
                    List<GetByMyCustomerDTO> myProjects = await myProjectsBL.GetByMyCustomerAsync(myCustomer.Id);
                    if (myProjects != null && myProjects.Count > 0)
                    {
                        // Warn the user that the customer still has projects
                        await messagingService.ShowWarningAsync(AppResources.MyCustomersPage_IsNotEmpty);

                        // Nothing to do more here
                        return;
                    }

                    // Ask for confirmation in case the customer has no projects
                    var resultPrompt = await UserDialogs.Instance.ConfirmAsync(AppResources.MyCustomersPage_AllInformationWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel);

                    // Validate if the user selects Accept
                    if (resultPrompt)
                    {
                        // Delete the customer by its id
                        try
                        {
                            await myCustomersBL.DeleteAsync(myCustomer.Id);
                            await LoadMyCustomers();
                        }
                        catch (RentariaException ex)
                        {
                            RentariaAppException = ex;
                        }
                        catch (Exception ex)
                        {
                            AppException = ex;
                        }



                        // Handle the exception if one occurred
                        if (RentariaAppException != null)
                        {
                            await messagingService.ShowMessageAsync(RentariaAppException);
                        }


                        // Handle the exception if one occurred
                        if (AppException != null)
                        {
                            await messagingService.ShowWarningAsync(AppException);
                        }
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



        /// <summary>
        /// Executes the edit command- If the operation type do not exist the command pushes to SelectProjectView. If the operation is  to update customer the page pushes to MyCustomersView.
        /// </summary>
        /// <returns>The edit command.</returns>
        private async Task ExecuteEditCommand(GetAllDTO myCustomer)
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;

                // Check if  OperationType has value
                if (OperationType == null)
                {
                    // Create an instance of the destination page.
                    SelectProjectView selectProjectView = new SelectProjectView(myCustomer.Id,User);

                    // Navigate to the view.
                    await Navigation.PushAsync(selectProjectView);
                }
                // Check if operation type is update
                else if (OperationType == EOperationType.UPDATE)
                {
                    // Create an instance of the destination page.
                    MyCustomersView myCustomersView = new MyCustomersView(myCustomer.Id);

                    // Navigate to the view.
                    await Navigation.PushAsync(myCustomersView);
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



        /// <summary>
        /// Executes the load my customers command.- Loads my customers.
        /// </summary>
        /// <returns>The my customers command.</returns>
        private async Task LoadMyCustomers()
        {
            try
            {
                // Is loading
                IsLoadingList = true;


                // Do the work.
                var customers = await myCustomersBL.GetAllAsync();

                //Bind results
                this.Customers = new ObservableCollection<GetAllDTO>(customers);


                // Verify if no customers exist
                if (this.Customers == null || this.Customers.Count == 0)
                {
                    if (User.Role == ERole.Manager)
                    {
                        // Validates if it is the first time it appears to go directly to customer registration, if the user navigates from the calendar screen
                        if (firstOnAppearing == true)
                        {
                            // Open MyFirstProjectView page
                            MyFirstProjectView myFirstProjectView = new MyFirstProjectView();

                            // Navigate to the view.
                            await Navigation.PushAsync(myFirstProjectView);
                        }
                    }
                    else
                    {
                        // Change element visibility
                        MyCustomersListIsVisible = false;
                        StackNoCustomersIsVisible = true;
                    }
                }
                else
                {
                    // Change element visibility
                    MyCustomersListIsVisible = true;
                    StackNoCustomersIsVisible = false;

                    // Animate first item 
                    this.Customers[0].AnimationOnStart = true;
                }

                EmptyViewIsVisible = true;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Is loaded
                IsLoadingList = false;
            }
        }




        #endregion
    }
}
