/*
 * Loads the stored work calendars and shows them newest year first, or shows an empty-state panel
 * when there are none. From the list, the user can open a calendar page to add or edit a calendar,
 * or delete a calendar after confirming, which then reloads the list. The shared CanExecute flag
 * is set to false while any command runs and back to true in its finally block, which disables the
 * bound commands during that time. Loaders rethrow their errors, and the command that called them
 * reports those errors through the messaging service.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class WorkCalendarListViewModel : BaseViewModel
    {
        #region Services

        private readonly MessagingService messagingService;
        private readonly UsersBL usersBL;
        private readonly WorkCalendarsBL workCalendarsBL;

        #endregion

        #region Properties

        List<User> users;
        List<WorkCalendar> workCalendars;
        /// <summary>
        /// Starts true so the page's commands are enabled before the first load has run.
        /// </summary>
        private bool canExecute = true;
        private bool stackNoWorkCalendarsIsVisible;
        /// <summary>
        /// The list starts visible and the empty-state panel starts hidden; LoadWorkCalendars
        /// switches them once it knows whether any calendar exists.
        /// </summary>
        private bool workCalendarsListIsVisible = true;
        private ObservableCollection<WorkCalendar> workCalendarsListItemsSource;

        public INavigation Navigation { get; set; }
        public Action SwipeAnimation { get; set; }

        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                // After the value is stored, every predicate-guarded command re-queries CanExecute
                // so bound controls enable or disable at once.
                SetProperty(ref canExecute, value);

                OnAppearingCommand.ChangeCanExecute();
                AddCommand.ChangeCanExecute();
                EditCommand.ChangeCanExecute();
                DeleteCommand.ChangeCanExecute();
                TapCommand.ChangeCanExecute();
            }
        }
        public bool StackNoWorkCalendarsIsVisible
        {
            get { return stackNoWorkCalendarsIsVisible; }
            set { SetProperty(ref stackNoWorkCalendarsIsVisible, value); }
        }
        public bool WorkCalendarsListIsVisible
        {
            get { return workCalendarsListIsVisible; }
            set { SetProperty(ref workCalendarsListIsVisible, value); }
        }
        public ObservableCollection<WorkCalendar> WorkCalendarsListItemsSource
        {
            get { return workCalendarsListItemsSource; }
            set { SetProperty(ref workCalendarsListItemsSource, value); }
        }

        #endregion
        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command AddCommand { get; }
        public Command EditCommand { get; }
        public Command DeleteCommand { get; }
        public Command TapCommand { get; }

        #endregion
        /// <summary>
        /// The services default to null but are used without checks: messagingService in every
        /// catch block, and the two BL services in the loaders and in delete, so callers must
        /// supply all three.
        /// </summary>
        public WorkCalendarListViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null, WorkCalendarsBL _workCalendarsBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;

            Title = AppResources.WorkCalendarListPage_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            // Has no predicate, so CanExecute changes never affect it; the handler does nothing.
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            AddCommand = new Command(async () => await ExecuteAddCommand(), () => { return CanExecute; });
            EditCommand = new Command<WorkCalendar>(async (workCalendar) => await ExecuteEditCommand(workCalendar), (workCalendar) => { return CanExecute; });
            DeleteCommand = new Command<WorkCalendar>(async (workCalendar) => await ExecuteDeleteCommand(workCalendar), (workCalendar) => { return CanExecute; });
            TapCommand = new Command<WorkCalendar>(async (workCalendar) => await ExecuteTapCommand(workCalendar), (workCalendar) => { return CanExecute; });
            workCalendarsBL = _workCalendarsBL;
        }

        #region Private Methods

        /// <summary>
        /// Loads users, then calendars, in sequence behind a loading overlay; because both loaders
        /// rethrow, any failure ends here as a warning and the finally block re-enables the
        /// commands.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                // Disposing the overlay handle hides it whether both loads finish or one of them
                // throws.
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    await LoadUsers();
                    await LoadWorkCalendars();
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowWarningAsync(ex);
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

        private async Task ExecuteAddCommand()
        {
            try
            {
                CanExecute = false;

                // The page gets the same collection instance that the list is bound to, and no id
                // is passed, unlike in edit.
                WorkCalendarView workCalendarView = new WorkCalendarView(workCalendarsListItemsSource);

                await Navigation.PushAsync(workCalendarView);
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

        private async Task ExecuteEditCommand(WorkCalendar workCalendar)
        {
            try
            {
                CanExecute = false;

                // Same page as add, but the calendar's Id is also passed; a null workCalendar
                // would throw here and be shown as a warning.
                WorkCalendarView workCalendarView = new WorkCalendarView(workCalendarsListItemsSource, workCalendar.Id);

                await Navigation.PushAsync(workCalendarView);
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
        /// Asks for confirmation before deleting; if the user cancels, nothing is changed and
        /// nothing is reloaded.
        /// </summary>
        private async Task ExecuteDeleteCommand(WorkCalendar workCalendar)
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    if (await UserDialogs.Instance.ConfirmAsync(AppResources.WorkCalendarPage_AllInformationWillBeDeleted, AppResources.Alert_Warning, AppResources.Proceed, AppResources.Cancel))
                    {
                        await workCalendarsBL.DeleteWorkCalendarAsync(workCalendar.Id);
                        // Command.Execute returns void, so the reload is started but not awaited,
                        // and this method's finally block may run before the reload ends.
                        OnAppearingCommand.Execute(null);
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
        /// A tap on a row takes the same path as the edit command for that calendar.
        /// </summary>
        private async Task ExecuteTapCommand(WorkCalendar workCalendar)
        {
            try
            {
                CanExecute = false;

                await ExecuteEditCommand(workCalendar);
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
        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Errors are rethrown unchanged so that ExecuteOnAppearingCommand reports them.
        /// </summary>
        private async Task LoadUsers()
        {
            try
            {
                users = await usersBL.GetAllAsync();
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
        private async Task LoadWorkCalendars()
        {

            try
            {
                workCalendars = await workCalendarsBL.GetAllWorkCalendarsAsync();
                // Sorts by Year, highest first; for example, years 2022, 2024, 2023 become 2024,
                // 2023, 2022.
                workCalendars = workCalendars.OrderByDescending(o => o.Year).ToList();

                // Exactly one of the two views is set visible: the empty-state panel when there
                // are no calendars, otherwise the list.
                if (workCalendars == null || workCalendars.Count == 0)
                {
                    StackNoWorkCalendarsIsVisible = true;
                    WorkCalendarsListIsVisible = false;
                }
                else
                {
                    StackNoWorkCalendarsIsVisible = false;
                    WorkCalendarsListIsVisible = true;

                    // A new collection replaces the bound one, so the UI rebinds to the freshly
                    // loaded, sorted calendars.
                    WorkCalendarsListItemsSource = new ObservableCollection<WorkCalendar>(workCalendars);
                    // Only the first item, the newest year after sorting, is flagged to animate on
                    // start.
                    workCalendarsListItemsSource[0].AnimationOnStart = true;


                }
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



        #endregion
    }
}
