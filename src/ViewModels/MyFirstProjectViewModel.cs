/*
 * Collects a customer name and a project name from the page, then stores both through the
 * business-layer services and closes the page. ExecuteSaveCommand creates the customer, reads the
 * customer list back to get an Id, builds an AddMyProjectDTO with that Id, and adds the project.
 * The CanExecute property is the single gate shared by the save command and its handler. It stays
 * false for the whole save so the button cannot start a second save. Errors are shown through the
 * messaging service instead of being thrown to the page.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class MyFirstProjectViewModel : BaseViewModel
    {
        /// <summary>
        /// The three services come only from the constructor, whose parameters default to null, and
        /// nothing here creates a replacement, so the caller must supply them before any save runs.
        /// </summary>
        private MessagingService messagingService;
        private MyCustomersBL myCustomersBL;
        private MyProjectsBL myProjectsBL;

        #region Variables
        //------------------------------------------------------------
        private bool canExecute = true;
        /// <summary>
        /// Bound to the customer name entry. ExecuteSaveCommand reads it directly, and only
        /// IsNullOrEmpty validation is applied.
        /// </summary>
        private String _entryCustomerNameText;
        private String _entryProjectNameText;
        //------------------------------------------------------------

        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                // SetProperty updates the binding first. ChangeCanExecute then makes the button
                // re-query the predicate given to SaveCommand, so the button's enabled state
                // follows this value.
                SetProperty(ref canExecute, value);
                // This depends on SaveCommand already being assigned, which the constructor does
                // before any code can set CanExecute.
                SaveCommand.ChangeCanExecute();
            }
        }

        public INavigation Navigation { get; set; }
        public string EntryCustomerNameText { get => _entryCustomerNameText; set => SetProperty(ref _entryCustomerNameText, value); }
        public string EntryProjectNameText { get => _entryProjectNameText; set => SetProperty(ref _entryProjectNameText, value); }
        #endregion

        #region Commands
        //------------------------------------------------------------
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SaveCommand { get; }
        //------------------------------------------------------------

        #endregion

        public MyFirstProjectViewModel(MessagingService _messagingService = null, MyCustomersBL _myCustomersBL = null, MyProjectsBL _myProjectsBL = null)
        {
            this.messagingService = _messagingService;
            this.myCustomersBL = _myCustomersBL;
            this.myProjectsBL = _myProjectsBL;

            //Page title
            //------------------------------------------------------------
            Title = Resources.AppResources.PauseOptions_Title;
            //------------------------------------------------------------

            //Actions
            //------------------------------------------------------------
            OnAppearingCommand = new Command(() => { ExecuteOnAppearingCommand(); });
            OnDisappearingCommand = new Command(() => { ExecuteOnDisappearingCommand(); });
            // The predicate returns the live CanExecute value, so flipping CanExecute is all it
            // takes to enable or disable saving.
            SaveCommand = new Command(async () => { await ExecuteSaveCommand(); }, canExecute: () => { return CanExecute; });
            //------------------------------------------------------------

        }

        async Task ExecuteSaveCommand()
        {
            try
            {
                // Setting this false first disables the button while the awaits below run, which
                // prevents a second tap from creating a duplicate customer.
                CanExecute = false;
                // The loading indicator closes when the using block ends, so it also closes on the
                // early validation return and when an exception leaves the block.
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading))
                {
                    // Both fields are required. An empty string counts the same as null, but a
                    // string of only spaces passes this check.
                    if (string.IsNullOrEmpty(this.EntryCustomerNameText) || string.IsNullOrEmpty(this.EntryProjectNameText))
                    {
                        await this.messagingService.ShowWarningAsync(Resources.AppResources.MyFirstProjectPage_EntryAllValues);
                        return;
                    }

                    //save client
                    //---------------------------------------------------------
                    await this.myCustomersBL.AddAsync(this.EntryCustomerNameText);
                    //---------------------------------------------------------

                    //get client for id
                    //---------------------------------------------------------
                    var resultCustomers = await this.myCustomersBL.GetAllAsync();
                    //---------------------------------------------------------

                    if (resultCustomers != null)
                    {
                        // The project is tied to the Id of the first customer in the list returned
                        // after the add, so the link depends on the order GetAllAsync returns
                        // customers in.
                        long customerId = resultCustomers[0].Id;

                        //save project
                        //---------------------------------------------------------                    
                        AddMyProjectDTO newProject = new AddMyProjectDTO();
                        // MyCustomerId and Name are the only DTO fields filled before AddAsync.
                        newProject.MyCustomerId = customerId;
                        newProject.Name = this.EntryProjectNameText;
                        await this.myProjectsBL.AddAsync(newProject);
                        //---------------------------------------------------------

                        await this.Navigation.PopAsync();
                    }
                }
            }
            catch (RentariaException bEx)
            {
                // RentariaException is caught before the general Exception so it goes to
                // ShowMessageAsync, while any other failure is shown as a warning.
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                // This runs on success, on validation failure and on error, so the save button is
                // always re-enabled when the attempt ends.
                CanExecute = true;
            }
        }

        /// <summary>
        /// Bound to OnAppearingCommand and has no effect.
        /// </summary>
        void ExecuteOnAppearingCommand()
        {
            
        }

        void ExecuteOnDisappearingCommand()
        {
            
        }
    }
}
