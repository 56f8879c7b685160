/*
 * Checks an email token passed to the page, reports the outcome, then closes the modal page. When
 * the page appears, the check runs with the command disabled and a loading dialog shown.
 * UsersBL.ValidateEmailAsync decides the result, and both outcomes come back as a
 * RentariaException whose message the MessagingService shows. Token and Navigation must be set
 * before the page appears.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using RalleLia.MessageService;
using RalleLia.BL;
using Acr.UserDialogs;
using RalleLia.Resources;
using RalleLia.Exceptions;

namespace RalleLia.ViewModels.Help
{
    public class ValidateEmailViewModel:BaseViewModel
    {
        private MessagingService messagingService;
        private UsersBL usersBL;

        public INavigation Navigation { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// Setting this re-evaluates OnAppearingCommand's can-execute state, so bound controls see
        /// the command disabled while a check is running.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                OnAppearingCommand.ChangeCanExecute();
            }
        }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }

        /// <summary>
        /// This is initialized directly rather than through CanExecute, whose setter would call
        /// ChangeCanExecute on a command that has not been created yet.
        /// </summary>
        bool canExecute = true;

        /// <summary>
        /// Both services default to null but are used without checks, so callers must supply them.
        /// </summary>
        public ValidateEmailViewModel(MessagingService _messagingService = null, UsersBL _usersBL = null)
        {
            messagingService = _messagingService;
            usersBL = _usersBL;
            Title = AppResources.ValidateEmailPage_Title;

            OnAppearingCommand = new Command(async () =>
            {
                await ExecuteOnAppearingCommand();
            },
            () =>
            {
                return CanExecute;
            });

            OnDisappearingCommand = new Command(() =>
            {
                ExecuteOnDisappearingCommand();
            });
        }
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                // The inner try handles the errors. The outer finally re-enables the command and
                // pops the page even if showing a message itself throws.
                try
                {
                    CanExecute = false;
                    using (UserDialogs.Instance.Loading(AppResources.Loading))
                    {
                        await ValidateEmail();
                    }
                }
                catch (RentariaException exception)
                {
                    await messagingService.ShowMessageAsync(exception);
                }
                catch (Exception exception)
                {
                    await messagingService.ShowWarningAsync(exception);
                }
            }
            finally
            {
                CanExecute = true;
               await Navigation.PopModalAsync();
            }
        }
        private void ExecuteOnDisappearingCommand()
        {

        }
        public async Task ValidateEmail()
        {
            try
            {
                var result = await usersBL.ValidateEmailAsync(Token);
                if (result)
                {
                    // Success is also signalled by throwing, so the caller's RentariaException
                    // handler shows it the same way as the expired-token message.
                    throw new RentariaException(AppResources.ValidateEmailPage_ValidateSuccesfully, Models.Enums.EMessageType.Warning);
                }
                else
                {
                    throw new RentariaException(AppResources.ValidateEmailPage_TokenExpiredOrNotValidError, Models.Enums.EMessageType.Warning);
                }
            }
            catch(RentariaException ex)
            {
                throw ex;
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}
