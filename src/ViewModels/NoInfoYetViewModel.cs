/*
 * Drives a placeholder page shown when there are no workdays or no time records yet. On appearing
 * it picks which explanation texts to show from Type, and shows the employees option only to
 * managers. Its two navigation commands push either the time record panel or the employees zone,
 * then ask the view to close this page through CloseThisPage. Type, Navigation and CloseThisPage
 * are set from outside and must be in place before the page appears or a command runs.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class NoInfoYetViewModel : BaseViewModel
    {
        private readonly MessagingService messagingService;

        private bool noWorkDaysDescriptionIsVisible;
        private bool noTimeRecordsDescriptionIsVisible;
        private bool goToTimeRecordsForWorkDayDescriptionIsVisible;
        private bool goToTimeRecordsForTimeRecordsDescriptionIsVisible;
        private bool stackOptionsEmployeesIsVisible;
        /// <summary>
        /// Invoked right after a new page is pushed, so this placeholder is removed rather than
        /// left beneath it.
        /// </summary>
        public Action CloseThisPage { get; set; }
        public INavigation Navigation { get; set; }
        private bool canExecute = true;
        /// <summary>
        /// The setter raises a can-execute change on both navigation commands each time the flag is
        /// set.
        /// </summary>
        public bool CanExecute
        {
            get => canExecute;
            set
            {
                SetProperty(ref canExecute, value);
                TimeRecordsCommand.ChangeCanExecute();
                EmployeesCommand.ChangeCanExecute();
            }
        }

        /// <summary>
        /// Read only on appearing; set it beforehand to choose which description pair is shown.
        /// </summary>
        public ENoInfoYetType Type { get; set; }

        public bool NoWorkDaysDescriptionIsVisible
        {
            get => noWorkDaysDescriptionIsVisible;
            set => SetProperty(ref noWorkDaysDescriptionIsVisible, value);
        }
        public bool NoTimeRecordsDescriptionIsVisible
        {
            get => noTimeRecordsDescriptionIsVisible;
            set => SetProperty(ref noTimeRecordsDescriptionIsVisible, value);
        }
        public bool GoToTimeRecordsForWorkDayDescriptionIsVisible
        {
            get => goToTimeRecordsForWorkDayDescriptionIsVisible;
            set => SetProperty(ref goToTimeRecordsForWorkDayDescriptionIsVisible, value);
        }
        public bool GoToTimeRecordsForTimeRecordsDescriptionIsVisible
        {
            get => goToTimeRecordsForTimeRecordsDescriptionIsVisible;
            set => SetProperty(ref goToTimeRecordsForTimeRecordsDescriptionIsVisible, value);
        }
        public bool StackOptionsEmployeesIsVisible
        {
            get => stackOptionsEmployeesIsVisible;
            set => SetProperty(ref stackOptionsEmployeesIsVisible, value);
        }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command TimeRecordsCommand { get; }
        public Command EmployeesCommand { get; }

        public NoInfoYetViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;

            Title = Resources.AppResources.PauseOptions_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            TimeRecordsCommand = new Command(async () => await ExecuteTimeRecordsCommand());

            EmployeesCommand = new Command(async () => await ExecuteEmployeesCommand());
        }

        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // Each case shows one description and its matching hint and hides the other pair;
                // any other Type value leaves the flags as they were, which starts as all false.
                switch (Type)
                {
                    case ENoInfoYetType.WORKDAYS:
                        NoWorkDaysDescriptionIsVisible = true;
                        NoTimeRecordsDescriptionIsVisible = false;
                        GoToTimeRecordsForWorkDayDescriptionIsVisible = true;
                        GoToTimeRecordsForTimeRecordsDescriptionIsVisible = false;
                        break;
                    case ENoInfoYetType.TIMERECORDS:
                        NoWorkDaysDescriptionIsVisible = false;
                        NoTimeRecordsDescriptionIsVisible = true;
                        GoToTimeRecordsForWorkDayDescriptionIsVisible = false;
                        GoToTimeRecordsForTimeRecordsDescriptionIsVisible = true;
                        break;
                }


                // Only the Manager role sees the employees option; every other role, Employee
                // included, has it hidden.
                StackOptionsEmployeesIsVisible = SessionData.LoggedUser.Role == Models.Enums.ERole.Manager;

            }
            catch (RentariaException bx)
            {
                // Application exceptions are shown as messages and anything else as a warning;
                // there is no finally here because this command never changes CanExecute.
                await messagingService.ShowMessageAsync(bx);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
        }
        private async Task ExecuteEmployeesCommand()
        {
            try
            {
                CanExecute = false;
                // The employees zone page is pushed first and this page is closed only after the
                // push completes; if pushing throws, CloseThisPage is skipped and the error is
                // shown instead.
                await Navigation.PushAsync(new EmployeesZoneView());
                CloseThisPage();
            }
            catch (RentariaException bx)
            {
                await messagingService.ShowMessageAsync(bx);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }
        private async Task ExecuteTimeRecordsCommand()
        {
            try
            {
                CanExecute = false;
                // Same push-then-close order as the employees command, targeting the time record
                // panel.
                await Navigation.PushAsync(new TimeRecordPanelView());
                CloseThisPage();
            }
            catch (RentariaException bx)
            {
                await messagingService.ShowMessageAsync(bx);
                return;
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
                return;
            }
            finally
            {
                CanExecute = true;
            }
        }
        private void ExecuteOnDisappearingCommand() { }
    }
}
