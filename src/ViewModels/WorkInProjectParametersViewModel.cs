/*
 * Drives a report page where the user picks a customer, then one of that customer's projects, plus
 * a date range, and asks for an Excel report of work done in that project. On first appearance it
 * loads the customers and creates a DateFilter, which it hands to the page through AddFilter.
 * Choosing a customer reloads the project list. Generating the report reads the project by picker
 * index from the cached projects list and the range from the shared dateFilter, calls ReportsBL,
 * then navigates to ReportGeneratedView. While any of these steps runs, CanExecute is held false,
 * which disables the bound commands.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.ViewModels
{
    public class WorkInProjectParametersViewModel : BaseViewModel
    {
        public INavigation Navigation { get; set; }
        /// <summary>
        /// CreateDateFilter invokes this without a null check, so the page must set it before
        /// OnAppearingCommand runs.
        /// </summary>
        public Action<DateFilter> AddFilter { get; set; }
        private MessagingService messagingService;
        private UsersBL usersBL;
        private MyCustomersBL customersBL;
        private MyProjectsBL projectsBL;
        private ReportsBL reportsBL;
        private bool canExecute = true;
        private List<GetAllDTO> customers;
        /// <summary>
        /// Kept beside the picker source so ExecuteGenerateReportCommand can turn the picker index
        /// back into a project Id.
        /// </summary>
        private List<GetByMyCustomerDTO> projects;
        public bool CanExecute
        {
            get
            {
                return canExecute;
            }
            set
            {
                // After notifying bindings, both commands re-query their predicate so the buttons
                // enable and disable together.
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                GenerateReportCommand.ChangeCanExecute();
            }
        }

        DateFilter dateFilter;
        /// <summary>
        /// Guards the one-time load in ExecuteOnAppearingCommand; the catch blocks set it back to
        /// true so a failed load is retried on the next appearance.
        /// </summary>
        bool firstTime;

        ObservableCollection<GetAllDTO> pickerCustomerItemsSource;
        public ObservableCollection<GetAllDTO> PickerCustomerItemsSource
        {
            get { return pickerCustomerItemsSource; }
            set { SetProperty(ref pickerCustomerItemsSource, value); }
        }
        GetAllDTO pickerCustomerSelectedItem;
        public GetAllDTO PickerCustomerSelectedItem
        {
            get { return pickerCustomerSelectedItem; }
            set
            {
                SetProperty(ref pickerCustomerSelectedItem, value);
                // Clearing the selection to null does not reload, so the project list keeps its
                // previous contents.
                if (value != null)
                    ChangeCustomer();
            }
        }
        ObservableCollection<GetByMyCustomerDTO> pickerProjectItemsSource;
        public ObservableCollection<GetByMyCustomerDTO> PickerProjectItemsSource
        {
            get { return pickerProjectItemsSource; }
            set { SetProperty(ref pickerProjectItemsSource, value); }
        }
        /// <summary>
        /// -1 means no project is chosen; LoadProjects sets it to -1 after each reload.
        /// </summary>
        int pickerProjectSelectedIndex;
        public int PickerProjectSelectedIndex
        {
            get { return pickerProjectSelectedIndex; }
            set { SetProperty(ref pickerProjectSelectedIndex, value); }
        }

        bool labelEmptyProjectIsVisible;
        public bool LabelEmptyProjectIsVisible
        {
            get { return labelEmptyProjectIsVisible; }
            set { SetProperty(ref labelEmptyProjectIsVisible, value); }
        }

        public Command OnAppearingCommand { get; private set; }
        public Command OnDisappearingCommand { get; private set; }
        public Command GenerateReportCommand { get; private set; }

        /// <summary>
        /// Dependencies default to null and are stored as given; the commands use them without
        /// checks, so real instances must be passed for the commands to work.
        /// </summary>
        public WorkInProjectParametersViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null,
            MyCustomersBL _customersBL = null, MyProjectsBL _projectsBL = null, ReportsBL _reportsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            customersBL = _customersBL;
            projectsBL = _projectsBL;
            reportsBL = _reportsBL;
            Title = AppResources.WorkInProject_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            // No predicate, so this command is always executable; its handler does nothing.
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            GenerateReportCommand = new Command(async () => await ExecuteGenerateReportCommand(), () => { return CanExecute; });
            LabelEmptyProjectIsVisible = false;
            firstTime = true;
        }

        private async Task ExecuteGenerateReportCommand()
        {
            try
            {
                CanExecute = false;
                // Disposing the loading dialog at the end of the using block also happens when an
                // exception leaves it, so the dialog is gone before the catch shows a message.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Stays 0 when there is no valid selection, which skips generation below.
                    long idProject = 0;
                    int index = PickerProjectSelectedIndex;
                    // Example: projects has 3 entries and the index is 1, so idProject =
                    // projects[1].Id. An index of -1, an empty list or a null list shows the
                    // empty-project label instead.
                    if (projects != null && projects.Count > 0 && index >= 0)
                    {
                        LabelEmptyProjectIsVisible = false;
                        idProject = projects[index].Id;
                    }
                    else
                        LabelEmptyProjectIsVisible = true;
                    // A project whose Id is 0 or less is also skipped, without showing the label.
                    if (idProject > 0)
                    {
                        Tuple<DateTime, DateTime> dates = dateFilter.GetDates();
                        await reportsBL.GenerateWorkDoneInProjectInExcel(idProject, dates.Item1, dates.Item2);
                        // Navigation follows only a completed report call; if the call throws, the
                        // catch shows the error and the page stays put.
                        await Navigation.PushAsync(new ReportGeneratedView());
                    }
                }
            }
            catch (RentariaException ex)
            {
                // RentariaException is shown as a message; any other exception is shown as a
                // warning.
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                // Re-enables the commands on success and on failure alike.
                CanExecute = true;
            }
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                if (!firstTime)
                    return;
                // Cleared before any await, so a second appearance during loading returns at once.
                firstTime = false;
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadCustomers();
                    // The filter is created only after the customers have loaded; if loading
                    // throws, no filter is made and firstTime is reset.
                    CreateDateFilter();
                }
            }
            catch (RentariaException ex)
            {
                firstTime = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstTime = true;
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// async void because it is started from a property setter and cannot be awaited, so all
        /// its errors are caught here.
        /// </summary>
        private async void ChangeCustomer()
        {
            try
            {
                CanExecute = false;
                // Never null here, because the setter calls this method only for a non-null value.
                await LoadProjects(PickerCustomerSelectedItem.Id);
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

        private async Task LoadCustomers()
        {
            try
            {
                customers = await customersBL.GetAllAsync();
                // On a null result the picker keeps its previous source.
                if (customers != null)
                    PickerCustomerItemsSource = new ObservableCollection<GetAllDTO>(customers);
            }
            catch (RentariaException ex)
            {
                // Rethrown so ExecuteOnAppearingCommand shows the error and resets firstTime.
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private async Task LoadProjects(long customer)
        {
            try
            {
                projects = await projectsBL.GetByMyCustomerAsync(customer);
                // A null result makes the ObservableCollection constructor throw, and
                // ChangeCustomer then shows it as a warning.
                PickerProjectItemsSource = new ObservableCollection<GetByMyCustomerDTO>(projects);
                // Resetting the index stops an index from the previous customer's list from
                // picking from the new one; generation shows the empty label until a project is
                // chosen.
                PickerProjectSelectedIndex = -1;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void CreateDateFilter()
        {
            // The page and this view model share this one instance, so GetDates at generation time
            // reads whatever state the page has left in it.
            dateFilter = new DateFilter(6, 1);
            AddFilter.Invoke(dateFilter);
        }
    }
}
