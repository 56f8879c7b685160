/*
 * Drives the premium information screen shown before a user upgrades. On appearing it sets the
 * return button's visibility from ShowReturnButton and stores a platform-specific LicencesBL
 * answer about whether the account has been premium before. The OK command loads the session
 * licence if needed. For a free or missing licence it checks that the in-app billing store can be
 * reached before pushing SelectPlanView. Continue hands control to the NextPage delegate, NotNow
 * swaps the menu's detail page by user role, and size changes switch the background between
 * portrait and horizontal images.
 */
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using System;
using System.Threading.Tasks;
using RalleLia.Resources;
using Xamarin.Forms;
using RalleLia.Views;
using Plugin.InAppBilling;
using RalleLia.Models.Enums;
using System.Collections.Generic;

namespace RalleLia.ViewModels
{
    public class PremiumInfoViewModel: BaseViewModel
    {
        #region Atributtes

        private MessagingService messagingService;
        private LicencesBL licencesBL;

        /// <summary>
        /// Set on each appearing from the Android or non-Android LicencesBL check.
        /// </summary>
        private bool hasItBeenPremium;

        #endregion

        #region Properties

        public INavigation Navigation { get; set; }      
        /// <summary>
        /// Supplied by the view; ExecuteContinueCommand invokes it, so it must be set before
        /// Continue runs.
        /// </summary>
        public Action NextPage { get; set; }
        public Action PreviousPage { get; set; }
        /// <summary>
        /// Copied to BtnReturnIsVisible on each appearing, so a change takes effect on the next
        /// appearing.
        /// </summary>
        public bool ShowReturnButton { get; set; }

        private bool canExecute = true;
        /// <summary>
        /// The setter refreshes Continue, OK and NotNow; OnAppearingCommand and SizeChangedCommand
        /// also read CanExecute but are not refreshed here.
        /// </summary>
        public bool CanExecute
        {
            get { return canExecute; }
            set
            {
                SetProperty(ref canExecute, value);
                ContinueCommand.ChangeCanExecute();
                OkCommand.ChangeCanExecute();
                NotNowCommand.ChangeCanExecute();
            }
        }

        private bool btnReturnIsVisible;
        public bool BtnReturnIsVisible
        {
            get { return btnReturnIsVisible; }
            set
            {
                SetProperty(ref btnReturnIsVisible, value);
            }
        }

        private ImageSource imgBackgroundSource;
        public ImageSource ImgBackgroundSource
        {
            get { return imgBackgroundSource; }
            set { SetProperty(ref imgBackgroundSource, value); }
        }

        private string btnContinue2Text;
        public string BtnContinue2Text
        {
            get { return btnContinue2Text; }
            set { SetProperty(ref btnContinue2Text, value); }
        }

        #endregion

        #region Commands

        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        public Command SizeChangedCommand { get; }
        public Command ContinueCommand { get; }
        public Command OkCommand { get; }
        public Command NotNowCommand { get; }

        #endregion

        #region Constructor

        public PremiumInfoViewModel(MessagingService _messagingService = default(MessagingService),
            LicencesBL _licencesBL = default(LicencesBL))
        {
            messagingService = _messagingService;
            licencesBL = _licencesBL;

            Title = AppResources.PremiumAccountPage_Title;
            OnAppearingCommand = new Command(async () => await ExecuteOnAppearingCommand(), () => CanExecute);
            OnDisappearingCommand = new Command(() => ExecuteOnDisappearingCommand());
            // The parameter must hold "height" and "width" keys; a missing key throws
            // KeyNotFoundException, which is shown as a warning.
            SizeChangedCommand = new Command<Dictionary<string, double>>(async(param) => await ExecuteOnSizeChangedCommand(param), (param) => CanExecute);
            ContinueCommand = new Command(async () => await ExecuteContinueCommand(), () => CanExecute);
            OkCommand = new Command(async () => await ExecuteOkCommand(), () => CanExecute);
            NotNowCommand = new Command(async () => await ExecuteNotNowCommand(), () => CanExecute);

            // The portrait image is the starting value until the first size change chooses by
            // orientation.
            ImgBackgroundSource = "premium_background.jpg";

            // Replaced with the Continue text the first time Continue runs.
            BtnContinue2Text = AppResources.PremiumInfoPage_TestPremium;
        }
        #endregion

        #region Methods

        private async Task ExecuteOnSizeChangedCommand(Dictionary<string, double> heightWidth)
        {
            try
            {
                CanExecute = false;
                LoadImages(heightWidth["height"], heightWidth["width"]);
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
                CanExecute = false;
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    BtnReturnIsVisible = ShowReturnButton;
                    // Awaited inside the using block, so the loading dialog stays up until the
                    // check returns.
                    await GetHasItBeenPremiumAsync();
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

        private void ExecuteOnDisappearingCommand()
        {
        }

        private async Task ExecuteContinueCommand()
        {
            try
            {
                CanExecute = false;
                BtnContinue2Text = AppResources.PremiumInfoPage_Continue;
                NextPage();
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

        /// <summary>
        /// Loads the licence into SessionData only when none is cached. A licence still missing
        /// afterwards is treated like a free one, and paid users get an already-premium warning
        /// instead of the plan page.
        /// </summary>
        private async Task ExecuteOkCommand()
        {
            try
            {
                CanExecute = false;
                if (SessionData.Licence == null)
                {
                    SessionData.Licence = await licencesBL.GetLicenceAsync();
                }
                if (SessionData.Licence == null || SessionData.Licence.ProductPlan == EProductPlans.CHRONOSPRO_FREE)
                {
                    // The plan page opens only if the billing store answered; otherwise a
                    // connection warning is shown.
                    if (await StoreConnection())
                    {
                        SelectPlanView page = new SelectPlanView(true);
                        await Navigation.PushAsync(page);
                    }
                    else
                    {
                        await messagingService.ShowWarningAsync(AppResources.PremiumInfoView_TheConnectionToTheStoreCouldNotBeMade);
                    }
                }
                else
                {
                    await messagingService.ShowWarningAsync(AppResources.PremiumInfoPage_YouAreAlreadyPremium);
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

        /// <summary>
        /// Returns false when in-app billing is unsupported or ConnectAsync reports failure. Once
        /// ConnectAsync is reached, the finally disconnects even if the connect throws, so the
        /// check leaves no connection open.
        /// </summary>
        private async Task<bool> StoreConnection()
        {
            if (!CrossInAppBilling.IsSupported)
                return false;
            var billing = CrossInAppBilling.Current;
            try
            {
                var connected = await billing.ConnectAsync(true);
                if (!connected)
                    return false;
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                await billing.DisconnectAsync();
            }
        }

        /// <summary>
        /// Replaces the detail page of the current MenuView by role: managers get
        /// ManagerDashboardView and everyone else TimeRecordPanelView. If the main page is not a
        /// MenuView, the cast throws InvalidCastException and a warning is shown.
        /// </summary>
        private async Task ExecuteNotNowCommand()
        {
            try
            {
                CanExecute = false;
                if (SessionData.LoggedUser.Role == ERole.Manager)
                {
                    ((MenuView)Application.Current.MainPage).Detail = new NavigationPage(new ManagerDashboardView());
                }
                else
                {              
                    ((MenuView)Application.Current.MainPage).Detail = new NavigationPage(new TimeRecordPanelView());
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

        /// <summary>
        /// Android and all other platforms use separate LicencesBL checks; errors are rethrown to
        /// ExecuteOnAppearingCommand, which shows them.
        /// </summary>
        private async Task GetHasItBeenPremiumAsync()
        {
            try
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    hasItBeenPremium = await licencesBL.HasItBeenPremiumAndroidAsync();
                }
                else
                {
                    hasItBeenPremium = await licencesBL.HasItBeenPremiumIOSAsync();
                }
            }
            catch (RentariaException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// The test is strictly greater, so height 800 by width 480 picks the portrait image, while
        /// 600 by 600 or 768 by 1024 pick the horizontal one.
        /// </summary>
        private void LoadImages(double height, double width)
        {
            if (height > width)
            {
                ImgBackgroundSource = ImageSource.FromFile("premium_background.jpg");
            }
            else
            {
                ImgBackgroundSource = ImageSource.FromFile("premium_backgroundh.jpg");
            }
            
        }
        #endregion
    }
}
