using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Components;
using Xamarin.Forms;
using RalleLia.Models;
using RalleLia.Resources;
using RalleLia.MessageService;
using RalleLia.Exceptions;
using RalleLia.Views;
using RalleLia.Helpers;

namespace RalleLia.ViewModels
{
    public class WorkSummaryParametersViewModel : BaseViewModel
    {
        #region Private properties
        /// <summary>
        /// MessagingService instance
        /// </summary>
        private MessagingService messagingService;

        /// <summary>
        /// UsersBL instance
        /// </summary>
        private UsersBL usersBL;

        /// <summary>
        /// ReportsBL instance
        /// </summary>
        private ReportsBL reportsBL;

        /// <summary>
        /// Set to true when this viewmodel appears for first time. Used for avoid multiple calls
        /// </summary>
        private bool firstOnAppearing = true;

        /// <summary>
        /// Holds whether this viewmodel is available or not for executing commands
        /// </summary>
        private bool canExecute = true;

        /// <summary>
        /// List of users
        /// </summary>
        private List<User> users;

        /// <summary>
        /// List of selected users
        /// </summary>
        private List<User> selectedusers;

        /// <summary>
        /// DateFilter instance which holds the date filter for report generating
        /// </summary>
        private DateFilter dateFilter;

        /// <summary>
        /// Names of the selected users shown in the users entry
        /// </summary>
        private string entryUsersText;
        #endregion

        #region Public properties
        /// <summary>
        /// Navigation instance injected by Xamarin Forms
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Action which let ContentPage to add controls ("Desde" - "Hasta") into the Stack
        /// </summary>
        /// <value>The action add filter.</value>
        public Action<DateFilter> AddFilter { get; set; }

        /// <summary>
        /// Gets or sets the can execute.
        /// </summary>
        /// <value>The can execute.</value>
        public bool CanExecute 
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                GenerateReportCommand.ChangeCanExecute();
                UsersFocusedCommand.ChangeCanExecute();
            }
        }
        #endregion

        public string EntryUsersText { get => entryUsersText; set => SetProperty(ref entryUsersText, value); }

        #region Commands
        /// <summary>
        /// Gets the on appearing command.
        /// </summary>
        /// <value>The on appearing command.</value>
        public Command OnAppearingCommand { get; }

        /// <summary>
        /// Gets the on disappearing command.
        /// </summary>
        /// <value>The on disappearing command.</value>
        public Command OnDisappearingCommand { get; }

        /// <summary>
        /// Gets the generate report command.
        /// </summary>
        /// <value>The generate report command.</value>
        public Command GenerateReportCommand { get; }

        /// <summary>
        /// Gets the users focused command.
        /// </summary>
        /// <value>The users focused command.</value>
        public Command UsersFocusedCommand { get; }
        #endregion

        public WorkSummaryParametersViewModel(MessagingService _messagingService = null, 
                                              UsersBL _usersBL = null,
                                              ReportsBL _reportsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            reportsBL = _reportsBL;
            Title = AppResources.WorkSummaryReport_Title;

            #region Set commands
            OnAppearingCommand = new Command(async () =>
                                             await ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() =>
                                                ExecuteOnDisappearingCommand());

            GenerateReportCommand = new Command(async () =>
                                                await ExecuteGenerateReportCommand(),
                                                () => CanExecute);

            UsersFocusedCommand = new Command(async () =>
                                              await ExecuteUsersFocusedCommand(),
                                              () => CanExecute);
            #endregion
        }

        #region Commands' methods
        /// <summary>
        /// Function which generates the work summary report and shows the result page
        /// </summary>
        private async Task ExecuteGenerateReportCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true, null))
                {
                    var dates = dateFilter.GetDates();
                    var dateFrom = dates.Item1;
                    var dateTo = dates.Item2;
                    var usersId = new List<long>();

                    if(selectedusers != null && selectedusers.Count > 0)
                    {
                        foreach (var user in selectedusers)
                            usersId.Add(user.Id);
                    }

                    await reportsBL.GenerateWorkSummaryInExcelAsync(usersId, dateFrom, dateTo);

                    await Navigation.PushAsync(new ReportGeneratedView());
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
        /// Function where to load data from server and initialize UI elements
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
               
                CanExecute = false;

                if (!firstOnAppearing)
                    return;

                firstOnAppearing = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true, null))
                {
                    await LoadUsers();
                    CreateDateFilter();
                 }
            }
            catch (RentariaException ex)
            {
                firstOnAppearing = true;
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                firstOnAppearing = true;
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
        /// Function which go to users selector view
        /// </summary>
        private async Task ExecuteUsersFocusedCommand()
        {
            try
            {
                CanExecute = false;

                var usersView = new ReportsSelectUsersView(users, selectedusers);

                MessagingCenter.Subscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users",
                                                                                    async (obj, listUsers) => await UpdateUsers(listUsers));

                // Go to users selector
                await Navigation.PushAsync(usersView);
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

        private async Task LoadUsers()
        {
            try
            {
                users = await usersBL.GetAllAsync();
                selectedusers = users.Where(w => !w.Disabled).ToList().DeepCopy();

                EntryUsersText = GetUsersNames(selectedusers);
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
            dateFilter = new DateFilter(6, 1);
            AddFilter(dateFilter);            
        }

        private string GetUsersNames(List<User> users)
        {
            if (users == null)
                return "";

            var displayUsers = "";
            foreach(var user in users)
            {
                if (displayUsers == "")
                    displayUsers = user.Name;
                else
                    displayUsers += ", " + user.Name;
            }

            return displayUsers;
        }

        private async Task UpdateUsers(List<User> selectedUsers)
        {
            try
            {
                CanExecute = false;

                // Unsubscribe
                MessagingCenter.Unsubscribe<ReportsSelectUsersViewModel, List<User>>(this, "Update_Users");

                EntryUsersText = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());

                selectedusers = selectedUsers;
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
    }
}
