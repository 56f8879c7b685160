/*
 * Collects one user and a date range, then has the reports layer build an Excel report of that
 * user's work in any project. On first appearance it loads all users into a picker, listing
 * enabled users first and marking disabled ones, and creates a date filter handed to the page
 * through AddFilter. Picker positions match the users list, so generating maps the selected index
 * straight to a user id, reads the filter's dates, calls the reports layer and pushes the
 * confirmation page. CanExecute is cleared during each operation so both guarded commands stay
 * disabled.
 */
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Acr.UserDialogs;
using RalleLia.Resources;

namespace RalleLia.ViewModels
{
    public class WorkInAnyProjectByUserParametersViewModel : BaseViewModel
    {
        private MessagingService messagingService;
        private UsersBL usersBL;
        private ReportsBL reportsBL;

        /// <summary>
        /// After LoadUsers sorts it, this list is in the same order as PickerUsersItemsSource, so
        /// an index into one is valid for the other.
        /// </summary>
        private List<User> users;

        private DateFilter dateFilter;

        /// <summary>
        /// Set true in the constructor and cleared by the first appearance; a failed load sets it
        /// back so the next appearance retries.
        /// </summary>
        private bool firstTime;

        private bool canExecute = true;

        private ObservableCollection<string> pickerUsersItemsSource;
        /// <summary>
        /// Bound to the picker; -1 means nothing is selected, which GenerateReportCommand treats as
        /// a missing user.
        /// </summary>
        private int pickerUsersSelectedIndex;

        /// <summary>
        /// Shown when a report is requested without a selected user, and hidden again once one is
        /// selected.
        /// </summary>
        private bool labelEmptyUserIsVisible;

        public INavigation Navigation { get; set; }

        public Action<DateFilter> AddFilter { get; set; }

        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                GenerateReportCommand.ChangeCanExecute();
            }
        }

        public ObservableCollection<string> PickerUsersItemsSource
        {
            get { return pickerUsersItemsSource; }
            set { SetProperty(ref pickerUsersItemsSource, value); }
        }

        public int PickerUsersSelectedIndex
        {
            get { return pickerUsersSelectedIndex; }
            set { SetProperty(ref pickerUsersSelectedIndex, value); }
        }

        public bool LabelEmptyUserIsVisible
        {
            get { return labelEmptyUserIsVisible; }
            set { SetProperty(ref labelEmptyUserIsVisible, value); }
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command GenerateReportCommand { get; }

        public WorkInAnyProjectByUserParametersViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, ReportsBL _reportsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            reportsBL = _reportsBL;

            Title = AppResources.WorkInAnyProjectByUser_Title;

            // OnAppearingCommand is guarded by CanExecute too, so it cannot start while another
            // operation is running.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            GenerateReportCommand = new Command(async () => await ExecuteGenerateReportCommand(), () => CanExecute);

            firstTime = true;
        }

        private async Task ExecuteGenerateReportCommand()
        {
            try
            {
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // userId stays 0 when nothing is selected, and the check below then skips
                    // generation without raising an error; the label is the only feedback.
                    long userId = 0;
                    int selectedIndex = PickerUsersSelectedIndex;

                    if (selectedIndex >= 0)
                    {
                        LabelEmptyUserIsVisible = false;
                        // Depends on the picker items matching users index by index; for example,
                        // index 2 picks the third user of the sorted list.
                        userId = users[selectedIndex].Id;
                    } 
                    else
                    {
                        LabelEmptyUserIsVisible = true;
                    }

                    // Report generation and navigation happen only for a positive id.
                    if (userId > 0)
                    {
                        (DateTime startDate, DateTime endDate) = dateFilter.GetDates();

                        await reportsBL.GenerateWorkDoneInAnyProjectByUserInExcel(userId, startDate, endDate);

                        // Load Reports Generated view.
                        await Navigation.PushAsync(new ReportGeneratedView());
                    }
                }
            }
            catch (RentariaException e)
            {
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // The flag is checked before CanExecute is cleared, so a repeat appearance returns
                // at once; the finally block still sets CanExecute to true.
                if (!firstTime)
                {
                    return;
                }
                firstTime = false;
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();

                    CreateDateFilter();
                }
            }
            catch (RentariaException e)
            {
                firstTime = true;
                await messagingService.ShowMessageAsync(e);
            }
            catch (Exception e)
            {
                firstTime = true;
                await messagingService.ShowWarningAsync(e);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand()
        {

        }

        private async Task LoadUsers()
        {
            try
            {
                // A null result leaves the picker untouched and returns normally, so appearance
                // still creates the date filter.
                users = await usersBL.GetAllAsync();
                if (users != null)
                {
                    // Ordering by the bool puts false before true, so enabled users come first;
                    // OrderBy is stable, keeping the fetched order within each group, e.g. [A
                    // disabled, B, C] becomes [B, C, A].
                    users = users.OrderBy(o => o.Disabled).ToList();

                    // A fresh collection is assigned through the property so the binding is
                    // notified, then filled in the same order as users.
                    PickerUsersItemsSource = new ObservableCollection<string>();

                    foreach (var user in users)
                    {
                        if (!user.Disabled)
                        {
                            PickerUsersItemsSource.Add(user.ToString());
                        }
                        else
                        {
                            // Disabled users remain selectable, shown with the Employee_Disabled
                            // text appended to their ToString.
                            PickerUsersItemsSource.Add(user.ToString() + AppResources.Employee_Disabled);
                        }
                    }

                    // Setting -1 first makes the following 0 differ from the stored value even if
                    // the index was already 0, leaving the first entry selected.
                    PickerUsersSelectedIndex = -1;
                    PickerUsersSelectedIndex = 0;
                }
            }
            catch (RentariaException e)
            {
                // Rethrown to ExecuteOnAppearingCommand, which resets firstTime and reports the
                // error.
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void CreateDateFilter()
        {
            // AddFilter must be assigned before the first appearance because it is invoked
            // directly.
            dateFilter = new DateFilter(6, 1);
            AddFilter.Invoke(dateFilter);
        }
    }
}
