/*
 * Shows a fixed menu of four project options and acts on the one the user selects.
 * ExecuteOnAppearingCommand rebuilds Items each time the page appears. Selecting an entry sets
 * SelectedItem, whose setter calls ChangeItem. ChangeItem then either clears the current project
 * or pushes a selection page, depending on the entry's EOptionType. The page must set Navigation,
 * User and DefaultProject before a selection, because ChangeItem reads them. The selection is
 * cleared after every action so the same entry can be chosen again.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// One menu row. Type decides what ChangeItem does, and the other three properties are display
    /// data.
    /// </summary>
    public class ListElementProjects
    {
        public EOptionType Type { get; set; }
        public string ImageSource { get; set; }
        public string Name { get; set; }                
        public string Description { get; set; }
    }

    public class ProjectsInitialOptionsViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private MyProjectsBL myProjectsBL;

        #region Variables
        //------------------------------------------------------------

        public INavigation Navigation { get; set; }

        /// <summary>
        /// ChangeItem reads ProjectId for the task option and MyCustomerId for the project option.
        /// Nothing in this class assigns it, so it must be set from outside before either option is
        /// chosen.
        /// </summary>
        public GetUserDefaultProjectDTO DefaultProject { get; set; }
        /// <summary>
        /// The user the options act on. ChangeItem compares its Id with the logged-in user to
        /// choose between the own-user calls and the supplanted-user calls.
        /// </summary>
        public User User { get; set; }

        private ObservableCollection<ListElementProjects> items;
        public ObservableCollection<ListElementProjects> Items { get => items; set => SetProperty(ref items, value); }

        private ListElementProjects selectedItem;
        public ListElementProjects SelectedItem
        {
            get
            {
                return this.selectedItem;
            }
            set
            {
                // The value is stored before ChangeItem runs, because ChangeItem reads
                // SelectedItem rather than taking it as a parameter.
                SetProperty(ref this.selectedItem, value);
                // ChangeItem is async void, so the setter returns at its first await and does not
                // wait for the action to finish.
                ChangeItem();
            }
        }
        //------------------------------------------------------------
        #endregion

        #region Commands
        //------------------------------------------------------------
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        //------------------------------------------------------------
        #endregion

        public ProjectsInitialOptionsViewModel(MessagingService _messagingService = null, MyProjectsBL _myProjectsBL = null)
        {
            this.messagingService = _messagingService;
            this.myProjectsBL = _myProjectsBL;

            //Page title
            //------------------------------------------------------------
            Title = AppResources.ProjectInitialOptionsPage_Title;
            //------------------------------------------------------------

            //Actions
            //------------------------------------------------------------
            OnAppearingCommand = new Command(() => { ExecuteOnAppearingCommand(); });
            OnDisappearingCommand = new Command(() => { ExecuteOnDisappearingCommand(); });
            //------------------------------------------------------------
        }

        private void InitializeScreen()
        {
            // Assigning a new collection rather than clearing the old one raises the Items change
            // through SetProperty, and it keeps repeated appearances from adding the four entries
            // again.
            Items = new ObservableCollection<ListElementProjects>();
            Items.Add(new ListElementProjects() { Type = EOptionType.NoProjectAssigned, ImageSource = "noproject60.png", Name = AppResources.ProjectInitialOptionsPage_NoProjectAssignedTitle, Description = AppResources.ProjectInitialOptionsPage_NoProjectAssignedDescription });
            Items.Add(new ListElementProjects() { Type = EOptionType.ChangeTask, ImageSource = "task60.png", Name = AppResources.ProjectInitialOptionsPage_ChangeTaskTitle, Description = AppResources.ProjectInitialOptionsPage_ChangeTaskDescription });
            Items.Add(new ListElementProjects() { Type = EOptionType.ChangeProject, ImageSource = "projects60.png", Name = AppResources.ProjectInitialOptionsPage_ChangeProjectTitle, Description = AppResources.ProjectInitialOptionsPage_ChangeProjectDescription });
            Items.Add(new ListElementProjects() { Type = EOptionType.ChangeCustomer, ImageSource = "customer60.png", Name = AppResources.ProjectInitialOptionsPage_ChangeCustomerTitle, Description = AppResources.ProjectInitialOptionsPage_ChangeCustomerDescription });
        }

        /// <summary>
        /// Errors are caught inside this method because it is async void, and an exception left
        /// unhandled here would not reach the setter that called it.
        /// </summary>
        async void ChangeItem()
        {
            // The finally block below sets SelectedItem to null, which calls this method again.
            // This check ends that second call at once.
            if (SelectedItem == null)
                return;

            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    switch (SelectedItem.Type)
                    {
                        case EOptionType.NoProjectAssigned:
                            // When the user being edited is the logged-in user, the own-user
                            // endpoints are used. Any other user goes through the supplanted-user
                            // variants, which take the user's Id.
                            if (SessionData.LoggedUser.Id == this.User.Id)
                            {
                                // The default project is unassigned before work in the project is
                                // ended, in both branches.
                                await this.myProjectsBL.UnAssignDefaultProjectAsync();
                                await this.myProjectsBL.EndWorkingInProjectAsync();
                            } 
                            else
                            {
                                await this.myProjectsBL.UnassignDefaultProjectForSupplantedUserAsync(this.User.Id);
                                await this.myProjectsBL.EndWorkingInProjectForSupplantedUserAsync(this.User.Id);
                            }
                            
                            // Tells subscribers to the "TimeRecordPanel_UpdateProject" message
                            // that the project changed. This page then returns to the previous one
                            // instead of opening a new page.
                            MessagingCenter.Send<object>(this, "TimeRecordPanel_UpdateProject");
                            await Navigation.PopAsync();
                            break;
                        case EOptionType.ChangeTask:
                            // The task picker is limited to the current default project, and
                            // DefaultProject must not be null here.
                            SelectPredefinedTaskView predefinedTaskView = new SelectPredefinedTaskView(this.DefaultProject.ProjectId, this.User);
                            await Navigation.PushAsync(predefinedTaskView);
                            break;
                        case EOptionType.ChangeProject:
                            // The project picker is limited to the default project's customer.
                            SelectProjectView projectView = new SelectProjectView(this.DefaultProject.MyCustomerId, this.User);
                            await Navigation.PushAsync(projectView);
                            break;
                        case EOptionType.ChangeCustomer:
                            // The customer picker needs only the user, not DefaultProject.
                            MyCustomersSelectView myCustomerView = new MyCustomersSelectView(this.User);
                            await Navigation.PushAsync(myCustomerView);
                            break;
                    }
                }
            }
            catch (RentariaException bEx)
            {
                await this.messagingService.ShowMessageAsync(bEx);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                // Clearing the selection lets the list accept the same entry again and calls
                // ChangeItem once more, which returns at the null check.
                this.SelectedItem = null;
                // Resets the inherited busy flag, even though this method never sets it to true.
                this.IsBusy = false;
            }
        }

        void ExecuteOnAppearingCommand()
        {
            InitializeScreen();
        }

        void ExecuteOnDisappearingCommand()
        {
            
        }
    }
}
