using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.Resources;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// This class is the ViewModel of MyCustomers page
    /// </summary>
    public class MyCustomersViewModel : BaseViewModel
    {
        #region Attributes

        private MessageService.MessagingService messagingService;
        private MyCustomersBL myCustomersBL;
        private MyProjectsBL myProjectsBL;

        private bool canExecute = true;
        private MyCustomerDTO myCustomer;

        private string nameText;

        private bool labelSaveAndContinueIsVisible;
        private bool btnSaveAndContinueIsVisible;
        private bool descriptionIsVisible;

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the can execute
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);

                // Causes commands to re-evaluate their ability to execute for the current state
                // This function MUST BE EXECUTED to warn Xamarin that the command must be re-evaluated otherwise the state will not be the right one
                SaveCommand.ChangeCanExecute();
                SaveAndContinueCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                LoadCustumerCommand.ChangeCanExecute();
            }
        }


        /// <summary>
        /// Name entry focus
        /// </summary>
        public Action NameFocus { get; set; }


        /// <summary>
        /// Delete toolbar item
        /// </summary>
        public Action ShowDeleteToolbar { get; set; }


        /// <summary>
        /// We need the navigation for going back to previous page
        /// </summary>
        public INavigation Navigation { get; set; }


        /// <summary>
        /// Customer Id to insert or update
        /// </summary>
        public long? CustomerId { get; set; }


        /// <summary>
        /// Gets or sets the name text
        /// </summary>
        public string NameText
        {
            get { return nameText; }
            set { SetProperty(ref nameText, value); }
        }



        /// <summary>
        /// Gets or sets the labelSaveAndContinueIsVisible
        /// </summary>
        public bool LabelSaveAndContinueIsVisible
        {
            get { return labelSaveAndContinueIsVisible; }
            set { SetProperty(ref labelSaveAndContinueIsVisible, value); }
        }


        /// <summary>
        /// Gets or sets the btnSaveAndContinueIsVisible
        /// </summary>
        public bool BtnSaveAndContinueIsVisible
        {
            get { return btnSaveAndContinueIsVisible; }
            set { SetProperty(ref btnSaveAndContinueIsVisible, value); }
        }

        /// <summary>
        /// Gets or sets the descriptionIsVisible
        /// </summary>
        public bool DescriptionIsVisible
        {
            get { return descriptionIsVisible; }
            set { SetProperty(ref descriptionIsVisible, value); }
        }





        /// <summary>
        /// Gets the on appearing command.
        /// </summary>
        public Command OnAppearingCommand { get; }


        /// <summary>
        /// Gets the on disappearing command.
        /// </summary>
        public Command OnDisappearingCommand { get; }


        /// <summary>
        /// Save command
        /// </summary>
        public Command SaveCommand { get; }


        /// <summary>
        /// Save and continue command
        /// </summary>
        public Command SaveAndContinueCommand { get; }


        /// <summary>
        /// Delete command
        /// </summary>
        public Command DeleteCommand { get; }


        /// <summary>
        /// Load customer command
        /// </summary>
        public Command LoadCustumerCommand { get; }

        #endregion



        #region Contructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MyCustomersViewModel(MessageService.MessagingService _messagingService = null, MyCustomersBL _myCustomersBl = null, MyProjectsBL _myProjects = null)
        {
            // Get instances
            this.messagingService = _messagingService;
            this.myCustomersBL = _myCustomersBl;
            this.myProjectsBL = _myProjects;

            Title = AppResources.MyCustomersPage_Title;



            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            SaveCommand = new Command(async () => await ExecuteSaveCommand(), () => { return CanExecute; });
            SaveAndContinueCommand = new Command(async () => await ExecuteSaveAndContinueCommand(), () => { return CanExecute; });
            DeleteCommand = new Command(async () => await ExecuteDeleteCommand(), () => { return CanExecute; });
            LoadCustumerCommand = new Command<long>(async (long customerId) => await ExecuteLoadCustomerCommand(customerId), (long customerId) => { return CanExecute; });


            // Focus the name entry
            NameFocus?.Invoke();
        }

        #endregion



        #region Async Tasks


        /// <summary>
        /// Executes the on appearing command.- Executes the running command.
        /// This Command Executes When Page View is Appearing - Executes the appearing command.
        /// </summary>
        /// <returns>The on appearing command.</returns>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Focus the name entry
                NameFocus?.Invoke();

                // Check if customerId has value
                if (CustomerId == null)
                {
                    // New customer
                    // Change methods visibility
                    ChangeSaveAndContinueElementsVisibility(true);
                }
                else
                {
                    // Existing customer
                    // Hide the save and continue button
                    ChangeSaveAndContinueElementsVisibility(false);

                    // Get customer selected
                    await ExecuteLoadCustomerCommand(CustomerId.Value);


                    if (myCustomer == null)
                    {
                        // Customer not exist
                        await messagingService.ShowWarningAsync(AppResources.MyCustomersView_CustomerNotExist);

                        // Go back when loading error or item not found
                        await Navigation.PopAsync();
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
        }




        /// <summary>
        /// Executes the on disappearing command.
        /// This Executes When Page View is Disappearing - Executes the Disappearing command.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }



        /// <summary>
        /// Executes the load customer command
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteLoadCustomerCommand(long customerId)
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;


                // Show the loading dialog
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Do the work. - Getting my customer DTO by its id.
                    myCustomer = await myCustomersBL.GetByIdAsync(customerId);

                    // Check if the instance is not null
                    if (myCustomer != null)
                    {
                        //Bind results and labels
                        NameText = myCustomer.Name;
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
        /// Executes the save command to Add or update customer and then go back to previous page.
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteSaveCommand()
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;


                // Show the loading dialog
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Check if values are correct
                    if (!CheckData())
                    {
                        // Values not correct
                        await messagingService.ShowWarningAsync(AppResources.MyCustomersPage_EnterCustomerName);
                    }
                    else
                    {
                        // Account is new so we need to add this one
                        if (myCustomer == null)
                        {
                            // Adding new customer
                            await myCustomersBL.AddAsync(NameText);
                        }
                        else
                        {
                            myCustomer.Name = NameText;
                            // Updating existing customer
                            await myCustomersBL.UpdateAsync(myCustomer.Id, NameText);
                        }


                        // Go back to previous page
                        await Navigation.PopAsync();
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
        /// Executes the save and continue command to Add or update customer and then restart the page.
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteSaveAndContinueCommand()
        {
            try
            {
                // Can not be more than 1 simultaneous task.
                CanExecute = false;


                // Show the loading dialog
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Check if values are correct
                    if (!CheckData())
                    {
                        // Values not correct
                        await messagingService.ShowWarningAsync(AppResources.MyCustomersPage_EnterCustomerName);
                    }
                    else
                    {
                        // Account is new so we need to add this one
                        if (myCustomer == null)
                        {
                            await myCustomersBL.AddAsync(NameText);
                        }
                        else
                        {
                            myCustomer.Name = NameText;
                            // Updating existing customer
                            await myCustomersBL.UpdateAsync(myCustomer.Id, NameText);
                        }


                        // Clear the name entry
                        NameText = "";


                        // Focus in the Name entry to add a new customer
                        NameFocus?.Invoke();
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
        /// Executes the delete command.
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteDeleteCommand()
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
                    var myProjects = await myProjectsBL.GetByMyCustomerAsync(CustomerId.Value);
                    if (myProjects != null && myProjects.Count > 0)
                    {
                        // Warn the user that the customer still has projects
                        await messagingService.ShowWarningAsync(AppResources.MyCustomersPage_IsNotEmpty);

                        // Isn't necessary to go ahead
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
                            await myCustomersBL.DeleteAsync(CustomerId.Value);


                            // Go back to  the previuos page
                            await Navigation.PopAsync();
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





        #endregion



        #region Methods without interaction with the web service
        /// <summary>
        /// Checks the data.
        /// </summary>
        /// <returns><c>true</c>, if data was checked, <c>false</c> otherwise.</returns>
        private bool CheckData()
        {
            // Variable
            bool result = true;


            // Validates if there is information in the name
            if (String.IsNullOrEmpty(NameText))
            {
                // There is no information
                result = false;
            }


            // Return result
            return result;
        }



        /// <summary>
        /// Changes the save and continue elements visibility.
        /// </summary>
        /// <param name="isVisible">If set to <c>true</c> is visible.</param>
        private void ChangeSaveAndContinueElementsVisibility(bool isVisible)
        {
            // Change element visibility
            BtnSaveAndContinueIsVisible = isVisible;
            LabelSaveAndContinueIsVisible = isVisible;
            DescriptionIsVisible = isVisible;

            // If not the new customer, the toolbar with the delete button will be displayed
            if (!isVisible)
                ShowDeleteToolbar();

        }

        #endregion


    }
}
