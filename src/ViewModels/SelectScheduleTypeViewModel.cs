/*
 * Lets the user pick which kind of schedule template to create. FixScheduleCommand pushes a
 * UserScheduleTemplateView, and CalendarScheduleCommand pushes a CalendarScheduleTemplateView onto
 * Navigation. Both choice commands and OnAppearingCommand share one CanExecute flag. That flag is
 * cleared while a command runs and restored in finally, so both choices are disabled while a push
 * is in progress. Errors from a push are shown through messagingService instead of propagating to
 * the caller.
 */
using RalleLia.Exceptions;
using RalleLia.Models;
using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    public class SelectScheduleTypeViewModel : BaseViewModel
    {
        MessagingService messagingService;

        bool canExecute = true;
        /// <summary>
        /// All three guarded commands re-query the flag whenever it changes, keeping the buttons
        /// bound to them in step.
        /// </summary>
        public bool CanExecute { get => canExecute; set { SetProperty(ref canExecute, value); OnAppearingCommand.ChangeCanExecute(); FixScheduleCommand.ChangeCanExecute(); CalendarScheduleCommand.ChangeCanExecute();} }

        public INavigation Navigation { get; set; }

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        public Command FixScheduleCommand { get; }
        public Command CalendarScheduleCommand { get; }

        public SelectScheduleTypeViewModel(MessagingService _messagingService = null)
        {
            messagingService = _messagingService;

            Title = AppResources.SelectScheduleType_Title;

            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => { return CanExecute; });
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());

            FixScheduleCommand = new Command(async () => await ExecuteFixScheduleCommand(), () => { return CanExecute; });
            CalendarScheduleCommand = new Command(async () => await ExecuteCalendarScheduleCommand(), () => { return CanExecute; });
        }

        /// <summary>
        /// The new page is created with its default constructor, and this view model passes it no
        /// data. CanExecute is restored only after PushAsync completes, so bound buttons stay
        /// disabled and a quick second tap does not push another page.
        /// </summary>
        async Task ExecuteFixScheduleCommand()
        {
            try
            {
                CanExecute = false;

                UserScheduleTemplateView page = new UserScheduleTemplateView();
                await Navigation.PushAsync(page);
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
        /// Same flow as the fixed-schedule choice, but pushes the calendar template page instead.
        /// </summary>
        async Task ExecuteCalendarScheduleCommand()
        {
            try
            {
                CanExecute = false;

                CalendarScheduleTemplateView page = new CalendarScheduleTemplateView();
                await Navigation.PushAsync(page);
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
        /// Only cycles CanExecute; nothing is loaded when this page appears.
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
