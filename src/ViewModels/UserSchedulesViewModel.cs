/*
 * Backs a page that lists a customer's schedules and sends the user to pages for adding, editing,
 * assigning and deleting them. The appearing command and a confirmed delete both call
 * LoadSchedules, which fetches the list through the schedules business layer and switches the two
 * visibility flags between the empty-state area and the list. Each handler with a can-execute
 * predicate clears the shared CanExecute flag on entry and sets it again in its finally block, so
 * bound controls are disabled while an operation runs. Adding a schedule subscribes to a
 * back-to-list message from two template view models, and BackToList unsubscribes and pops the
 * navigation stack. Errors are shown through the messaging service, with the custom exception type
 * handled apart from all others.
 */
using Xamarin.Forms;
using RalleLia.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.Exceptions;
using System.Collections.ObjectModel;
using RalleLia.MessageService;
using RalleLia.Models.Enums;
using RalleLia.BL;
using RalleLia.Views;

namespace RalleLia.ViewModels
{
    public class UserSchedulesViewModel : BaseViewModel
    {
        #region Attributes

        private readonly MessagingService messagingService;
        /// <summary>
        /// Source of the schedule list and target of deletes, used by LoadSchedules and
        /// ExecuteDeleteScheduleCommand.
        /// </summary>
        private readonly UsersSchedulesBL usersSchedulesBL;

        /// <summary>
        /// Starts true, so the commands are enabled when the page first binds.
        /// </summary>
        private bool canExecute = true;
        /// <summary>
        /// Set false in the constructor and only ever cleared in this class; while it is false,
        /// CheckIfAssignUsersFirstSchedule skips its inner branch.
        /// </summary>
        private bool checkAssignFirstSchedule;
        private bool stackNoSchedulesIsVisible;
        /// <summary>
        /// Starts true, so the list area shows until a load finds no schedules.
        /// </summary>
        private bool stackSchedulesIsVisible = true;

        private ObservableCollection<GetAllSchedulesByCustomerRecordDTO> schedulesItems;
        private GetAllSchedulesByCustomerRecordDTO selectedSchedule;
        #endregion

        #region Properties    
        /// <summary>
        /// Must be assigned before any navigating command runs, because the handlers push and pop
        /// through it directly.
        /// </summary>
        public INavigation Navigation { get; set; }

        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                // ChangeCanExecute makes controls bound to each listed command re-query their
                // can-execute delegate, and those delegates return this flag.
                // OnDisappearingCommand is not refreshed because it has no such delegate.
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
                DeleteScheduleCommand.ChangeCanExecute();
                EditScheduleCommand.ChangeCanExecute();
                AssignScheduleCommand.ChangeCanExecute();
                TapScheduleCommand.ChangeCanExecute();
            }
        }

        public bool StackNoSchedulesIsVisible
        {
            get => stackNoSchedulesIsVisible;
            set
            {
                SetProperty(ref stackNoSchedulesIsVisible, value);
            }
        }

        public bool StackSchedulesIsVisible
        {
            get => stackSchedulesIsVisible;
            set
            {
                SetProperty(ref stackSchedulesIsVisible, value);
            }
        }

        public ObservableCollection<GetAllSchedulesByCustomerRecordDTO> SchedulesItems
        {
            get => schedulesItems;
            set
            {
                // LoadSchedules replaces the whole collection instead of changing it in place, so
                // this setter's change notification is what refreshes the bound list.
                SetProperty(ref schedulesItems, value);
            }
        }

        public GetAllSchedulesByCustomerRecordDTO SelectedSchedule
        {
            get => selectedSchedule;
            set
            {
                SetProperty(ref selectedSchedule, value);
            }
        }

        #endregion

        #region Commands
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command DeleteScheduleCommand { get; }
        public Command EditScheduleCommand { get; }
        public Command AssignScheduleCommand { get; }
        public Command TapScheduleCommand { get; }
        public Command AddScheduleCommand { get; }
        #endregion

        public UserSchedulesViewModel(MessagingService _messagingService = null, UsersSchedulesBL _usersSchedulesBL = null)
        {
            messagingService = _messagingService;
            usersSchedulesBL = _usersSchedulesBL;
            Title = Resources.AppResources.UserSchedules_Title;
            // The generic Command<T> instances receive the schedule as their parameter. Every
            // predicate ignores that parameter and returns CanExecute.
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            DeleteScheduleCommand = new Command<GetAllSchedulesByCustomerRecordDTO>(async (schedule) => await ExecuteDeleteScheduleCommand(schedule), (schedule) => { return CanExecute; });
            EditScheduleCommand = new Command<GetAllSchedulesByCustomerRecordDTO>(async (schedule) => await ExecuteEditScheduleCommand(schedule), (schedule) => { return CanExecute; });
            AssignScheduleCommand = new Command<GetAllSchedulesByCustomerRecordDTO>(async (schedule) => await ExecuteAssignScheduleCommand(schedule), (schedule) => { return CanExecute; });
            TapScheduleCommand = new Command<GetAllSchedulesByCustomerRecordDTO>(async (schedule) => await ExecuteTapScheduleCommand(schedule), (schedule) => { return CanExecute; });
            AddScheduleCommand = new Command(async () => await ExecuteAddScheduleCommand(), () => { return CanExecute; });
            // Hides the empty-state area until LoadSchedules finds an empty list.
            StackNoSchedulesIsVisible = false;
            checkAssignFirstSchedule = false;
        }

        #region Methodhs

        /// <summary>
        /// Execute the command that assigne the chosen schedule.
        /// </summary>
        /// <param name="schedule"></param>
        /// <returns></returns>
        private async Task ExecuteAssignScheduleCommand(GetAllSchedulesByCustomerRecordDTO schedule)
        {
            try
            {
                CanExecute = false;

                // Only Variable and Annual lead anywhere. Any other type falls through the switch,
                // and the command ends without navigating.
                switch (schedule.Type)
                {
                    case EScheduleType.Variable:
                        // The assignment page for a variable schedule gets the schedule's id and
                        // name, while the annual branch opens a calendar page with no arguments.
                        var pageAssign = new AssignUserScheduleView(schedule.Id, schedule.Name);
                        await Navigation.PushAsync(pageAssign);
                        break;
                    case EScheduleType.Annual:
                        var page = new CalendarScheduleTemplateView();
                        await Navigation.PushAsync(page);
                        break;
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Delete the schedule
        /// </summary>
        /// <param name="schedule"></param>
        /// <returns></returns>
        private async Task ExecuteDeleteScheduleCommand(GetAllSchedulesByCustomerRecordDTO schedule)
        {
            try
            {
                CanExecute = false;

                // The loading overlay is disposed when the using block ends, so it stays up
                // through the confirmation, the delete and the reload.
                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading, null, null, true, null))
                {
                    var confirmation = await UserDialogs.Instance.ConfirmAsync(Resources.AppResources.UserSchedules_ConfirmMessage, Resources.AppResources.Alert_Warning, Resources.AppResources.Alert_Ok, Resources.AppResources.Alert_Cancel);
                    // Cancelling the confirmation skips both the delete and the reload, leaving
                    // the list unchanged.
                    if (confirmation)
                    {
                        await usersSchedulesBL.DeleteScheduleTemplateAsync(schedule.Id);
                        // Reloading after the delete makes the list match what GetAllByCustomer
                        // now returns. If the last schedule was removed, the view switches to the
                        // empty-state area.
                        await LoadSchedules();
                    }
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Is execiuted when the page is shows, and loads the schedules by customer.
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;

                using (UserDialogs.Instance.Loading(Resources.AppResources.Loading, null, null, true, null))
                {

                    // Exceptions from LoadSchedules are rethrown there and caught below, where the
                    // messaging service shows them.
                    await LoadSchedules();

                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Executes the command when the user/schedule type is chosen.      
        /// </summary>
        /// <param name="schedule"></param>
        /// <returns></returns>
        private async Task ExecuteEditScheduleCommand(GetAllSchedulesByCustomerRecordDTO schedule)
        {
            try
            {
                CanExecute = false;

                switch (schedule.Type)
                {
                    case EScheduleType.Variable:
                        // A variable schedule opens its template editor by id, while an annual one
                        // opens the calendar page with no id.
                        var pageVariable = new UserScheduleTemplateView(schedule.Id);
                        await Navigation.PushAsync(pageVariable);

                        break;
                    case EScheduleType.Annual:
                        var page = new CalendarScheduleTemplateView();
                        await Navigation.PushAsync(page);
                        break;
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Executes when the user has tapped in a schedule item and opens it for editing.
        /// </summary>
        /// <param name="schedule"></param>
        /// <returns></returns>
        private async Task ExecuteTapScheduleCommand(GetAllSchedulesByCustomerRecordDTO schedule)
        {
            try
            {
                CanExecute = false;

                // Editing has its own try/finally, so its finally sets CanExecute back to true
                // before this method's finally does the same.
                await ExecuteEditScheduleCommand(schedule);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Executes the command that creates a new schedule.
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteAddScheduleCommand()
        {
            try
            {
                CanExecute = false;

                var page = new SelectScheduleTypeView();

                // Both subscriptions use the same message name with different sender types, so
                // either template editor can trigger the return to the list. They are registered
                // before the push, so a message sent from the pushed flow reaches this view model.
                MessagingCenter.Subscribe<UserScheduleTemplateViewModel>(this, "UserSchedules_BackToList", async (obj) =>
                {
                    await BackToList();
                });

                MessagingCenter.Subscribe<CalendarScheduleTemplateViewModel>(this, "UserSchedules_BackToList", async (obj) =>
                {
                    await BackToList();
                });

                await Navigation.PushAsync(page);
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Does nothing. The message subscriptions are removed in BackToList instead.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }

        /// <summary>
        /// Loads the schedules by customer.
        /// </summary>
        /// <returns></returns>
        private async Task LoadSchedules()
        {
            try
            {
                // The list comes back as a List, and a null result is handled like an empty one
                // below.
                List<GetAllSchedulesByCustomerRecordDTO> schedulesList = await usersSchedulesBL.GetAllByCustomer();

                // A null or empty result shows the empty-state area and returns early, leaving
                // SchedulesItems holding whatever it held before.
                if (schedulesList == null || schedulesList.Count == 0)
                {
                    StackNoSchedulesIsVisible = true;
                    StackSchedulesIsVisible = false;
                    return;
                }

                StackNoSchedulesIsVisible = false;
                StackSchedulesIsVisible = true;

                SchedulesItems = new ObservableCollection<GetAllSchedulesByCustomerRecordDTO>(schedulesList);
                // Only the first item is flagged for the start animation. Index 0 exists here
                // because the empty case has already returned.
                SchedulesItems[0].AnimationOnStart = true;

                // Reached only after a non-empty load, with the same list that backs
                // SchedulesItems.
                CheckIfAssignUsersFirstSchedule(schedulesList);

            }
            catch (RentariaException ex)
            {
                // Both catch blocks rethrow, so the command that called LoadSchedules decides how
                // the error is shown.
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether the first schedule has to be assigned.
        /// </summary>
        /// <param name="schedules"></param>
        /// <returns></returns>
        private void CheckIfAssignUsersFirstSchedule(List<GetAllSchedulesByCustomerRecordDTO> schedules)
        {
            try
            {
                // This method does not restore CanExecute. The calling command's finally block
                // sets it back to true after the load.
                CanExecute = false;

                if (checkAssignFirstSchedule)
                {
                    // The flag is cleared on its first check, so the single-schedule test runs at
                    // most once each time the flag is true.
                    checkAssignFirstSchedule = false;

                    if (schedules.Count == 1)
                    {
                    }
                }
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Goes back to this view and unsubscribes the messaging center.
        /// </summary>
        /// <returns></returns>
        private async Task BackToList()
        {
            try
            {
                // Can run from a message handler outside any other command, so it manages
                // CanExecute itself.
                CanExecute = false;

                // Removes both handlers registered by ExecuteAddScheduleCommand, so a later
                // message with this name no longer pops this view model's navigation stack.
                MessagingCenter.Unsubscribe<UserScheduleTemplateViewModel>(this, "UserSchedules_BackToList");
                MessagingCenter.Unsubscribe<CalendarScheduleTemplateViewModel>(this, "UserSchedules_BackToList");

                // Pops one page off the navigation stack.
                await Navigation.PopAsync();
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (System.Exception ex)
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
