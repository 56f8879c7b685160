/*
 * Turns exceptions and strings into alerts through Acr.UserDialogs, taking titles and button text
 * from AppResources. Authentication failures also replace the main page with a login view.
 * Connection failures push a modal no-connection page instead of showing an alert. The async
 * methods complete once the alert is dismissed, except on the modal path.
 */
using RalleLia.Exceptions;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.ViewModels;
using RalleLia.Views;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.MessageService
{
    public class MessagingService : IMessagingService
    {
        public async Task ShowMessageAsync(RentariaException exception)
        {
            // These are exact type checks, so a subclass of these exception types does not match
            // here and falls through to the MessageType branches.
            if (exception.GetType() == typeof(NoAuthenticatedException))
            {
                await UserDialogs.Instance.AlertAsync(exception.Message, AppResources.Alert_Warning, AppResources.Alert_Ok);
                // Runs only after the user dismisses the alert, and replacing MainPage discards
                // the current navigation stack.
                Application.Current.MainPage = new LoginView();
            }
            else if (exception.GetType() == typeof(DidntHaveGoodCoverage) || exception.GetType() == typeof(NoInternetException))
            {
                // Queued on the main thread and not awaited, so the returned task can finish
                // before the modal page appears.
                Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.Navigation.PushModalAsync(new NoConnectionView(exception.Message)));
            }
            else if (exception.MessageType == EMessageType.Error || exception.MessageType == EMessageType.Warning)
            {
                await UserDialogs.Instance.AlertAsync(exception.Message, AppResources.Alert_Warning, AppResources.Alert_Ok);
            }
            else if (exception.MessageType == EMessageType.Info)
            {
                // Info gets the informative title, and any MessageType other than Error, Warning
                // or Info shows nothing.
                await UserDialogs.Instance.AlertAsync(exception.Message, AppResources.Alert_Informative, AppResources.Alert_Ok);
            }
        }

        public async Task ShowWarningAsync(string message)
        {
            await UserDialogs.Instance.AlertAsync(message, AppResources.Alert_Warning, AppResources.Alert_Ok);
        }

        public async Task ShowWarningAsync(string title, string message)
        {
            await UserDialogs.Instance.AlertAsync(message, title, AppResources.Alert_Ok);
        }

        public void ShowWarning(string message)
        {
            // Returns without waiting for the user to close the alert.
            UserDialogs.Instance.Alert(message, AppResources.Alert_Warning, AppResources.Alert_Ok);
        }

        public async Task ShowWarningAsync(Exception exception)
        {
            // These are pattern checks, so subclasses match. The branches are tried in this order,
            // so the first matching type decides the text, and any unrecognized exception shows a
            // generic message instead of its own.
            if (exception is NoInternetException)
            {
                await UserDialogs.Instance.AlertAsync(AppResources.NoInternetException, AppResources.Alert_Warning, AppResources.Alert_Ok);
            }
            else if (exception is NoAuthenticatedException)
            {
                await UserDialogs.Instance.AlertAsync(AppResources.Login_Retry, AppResources.Alert_Warning, AppResources.Alert_Ok);
                Application.Current.MainPage = new LoginView();
            }
            else if (exception is RentariaException)
            {
                await UserDialogs.Instance.AlertAsync(exception.Message, AppResources.Alert_Warning, AppResources.Alert_Ok);
            }
            else
            {
                await UserDialogs.Instance.AlertAsync(AppResources.ErrorException, AppResources.Alert_Warning, AppResources.Alert_Ok);
            }
        }

        public async Task ShowInfoAsync(string message)
        {
            await UserDialogs.Instance.AlertAsync(message, AppResources.Alert_Informative, AppResources.Alert_Ok);
        }
    }
}
