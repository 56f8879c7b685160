/*
 * Backs a page whose only action returns to the previous page. ReturnCommand broadcasts
 * "UserSchedules_BackToList" with this view model as the sender, and then pops the navigation
 * stack. OnAppearingCommand only turns CanExecute off and back on, and OnDisappearingCommand does
 * nothing. Navigation is set from outside and must be assigned before ReturnCommand runs.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class CalendarScheduleTemplateViewModel : BaseViewModel
    {
        MessagingService messagingService;

        bool canExecute = true;
        public bool CanExecute { get => canExecute; set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute();} }

        public INavigation Navigation { get; set; }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command ReturnCommand { get; }

        public CalendarScheduleTemplateViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;

            Title = "";

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            ReturnCommand = new Command(async () => await ExecuteReturnCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
        }

        /// <summary>
        /// The message is sent before PopAsync, so subscribers handle it while this page is still
        /// on the stack; if the pop throws, the message has already gone out. MessagingCenter
        /// delivers only to subscribers registered for this sender type and message name.
        /// </summary>
        async Task ExecuteReturnCommand()
        {
            try
            {
                CanExecute = false;
                MessagingCenter.Send<CalendarScheduleTemplateViewModel>(this, "UserSchedules_BackToList");
                await Navigation.PopAsync();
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
        /// Disables and then re-enables the guarded command; no data is loaded for this page.
        /// </summary>
        async Task ExecuteOnAppearingCommand()
        {
            try
            {
                CanExecute = false;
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

        void ExecuteOnDisappearingCommand()
        {

        }
    }
}
