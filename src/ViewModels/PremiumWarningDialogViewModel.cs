/*
 * Drives a modal dialog about premium features whose text depends on the logged-in user's role.
 * OnAppearingCommand fills Description2Text, NotNowText and GoToPremiumIsVisible: managers get the
 * manager wording and a visible go-to-premium button, while every other role gets employee wording
 * and no button. GoToPremiumCommand logs an analytics event, pushes a PremiumInfoView onto the
 * detail navigation of the root MenuView and then pops this modal. NotNowCommand only pops the
 * modal. The view must assign Navigation before either closing command runs.
 */
using RalleLia.Helpers;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

using RalleLia.MessageService;
using RalleLia.Resources;
using RalleLia.Components;
using RalleLia.Exceptions;
using RalleLia.ChronosAnalytics;
using RalleLia.Views;

namespace RalleLia.ViewModels
{
    public class PremiumWarningDialogViewModel : BaseViewModel
    {
        #region Services
        /// <summary>
        /// Comes from an optional constructor parameter that defaults to null. Every command's
        /// catch blocks call it, so it has to be supplied for errors to reach the user.
        /// </summary>
        private MessagingService messagingService;
        #endregion
        #region Constructors

        public PremiumWarningDialogViewModel (
            MessagingService _messagingService = null
            )
        {
            messagingService = _messagingService;
            Title = AppResources.PauseOptions_Title;

            //Commands definition
            OnAppearingCommand = new Command (execute: async () => await ExecuteOnAppearingCommand (), canExecute: () => CanExecute);
            OnDisappearingCommand = new Command (execute: () => ExecuteOnDisappearingCommand ());
            GoToPremiumCommand = new Command (execute: async () => await ExecuteGoToPremiumCommand (), canExecute: () => CanExecute);
            NotNowCommand = new Command (execute: async () => await ExecuteNotNowCommand (), canExecute: () => CanExecute);
        }

        #endregion
        #region INavigation

        /// <summary>
        /// Set by the hosting view. Both closing commands call PopModalAsync on it, so the dialog
        /// must have been pushed modally on this navigation.
        /// </summary>
        public INavigation Navigation { get; set; }

        #endregion

        #region Properties


        //Property CanExecute
        bool canExecute = true;
        /// <summary>
        /// Each async command clears this while it runs and restores it in finally. The setter only
        /// raises the property change and does not call ChangeCanExecute, so bound controls
        /// re-query the gated commands only when something else prompts them.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty (ref canExecute, value);
            }
        }

        //Property Description2Text
        private string description2Text;
        public string Description2Text
        {
            get { return description2Text; }
            set { SetProperty (ref description2Text, value); }
        }

        //Property NotNowText
        private string notNowText;
        public string NotNowText
        {
            get { return notNowText; }
            set { SetProperty (ref notNowText , value); }
        }

        //Property GoToPremiumIsVisible
        private bool goToPremiumIsVisible;
        /// <summary>
        /// After OnAppearing this is true only for managers, which hides the go-to-premium button
        /// for every other role.
        /// </summary>
        public bool GoToPremiumIsVisible
        {
            get { return goToPremiumIsVisible; }
            set { SetProperty (ref goToPremiumIsVisible, value); }
        }

        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command GoToPremiumCommand { get; }
        public Command NotNowCommand { get; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Order matters here. The premium page is pushed onto the root menu's detail stack before
        /// this modal is popped, so it is already in place underneath when the dialog closes.
        /// RentariaException is shown as a message and any other exception as a warning.
        /// </summary>
        private async Task ExecuteGoToPremiumCommand ()
        {
            try
            {
                CanExecute = false;


                SessionData.FirebaseAnalytics.LogEvent (
                    eventId: "APP_DescubrePremium",
                    parameters: new FirebaseParams (SessionData.LoggedCustomer, SessionData.LoggedUser, SessionData.Licence).Params,
                    screenName: "PremiumWarningDialogView",
                    screenClass: "PremiumWarningDialogViewModel");

                //Go to premium info
                PremiumInfoView page = new PremiumInfoView (true);

                // The cast assumes the application's main page is a MenuView. Any other root type
                // throws InvalidCastException, which lands in the generic warning branch.
                Page Detail = Application.Current.MainPage;
                MenuView menu = (MenuView)Detail;


                //Push onto the main Detail.
                await menu.Detail.Navigation.PushAsync (page);

                //Close page
                await Navigation.PopModalAsync ();
            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        /// <summary>
        /// Only closes the modal; no analytics event is logged on this path.
        /// </summary>
        private async Task ExecuteNotNowCommand ()
        {
            try
            {
                CanExecute = false;

                //Close page
                await Navigation.PopModalAsync ();

            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                canExecute = true;
            }
        }

        private async Task ExecuteOnAppearingCommand ()
        {
            try
            {
                CanExecute = false;

                //Aquí segun el rol
                if (SessionData.LoggedUser.Role == Models.Enums.ERole.Manager)
                {
                    Description2Text = AppResources.PremiumWarningDialogPage_Description2;
                    GoToPremiumIsVisible = true;
                    NotNowText = AppResources.PremiumWarningDialogPage_NotNow;
                }
                else
                {
                    Description2Text = AppResources.PremiumWarningDialogPage_Description2_Employee;
                    GoToPremiumIsVisible = false;
                    NotNowText = AppResources.PremiumWarningDialogPage_NotNow_Employee;
                }


            }
            catch (RentariaException exception)
            {
                await messagingService.ShowMessageAsync (exception);
            }
            catch (Exception exception)
            {
                await messagingService.ShowWarningAsync (exception);
            }
            finally
            {
                CanExecute = true;
            }
        }

        private void ExecuteOnDisappearingCommand ()
        {

        }

        #endregion
    }
}
