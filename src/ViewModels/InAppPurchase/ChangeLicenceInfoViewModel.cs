/*
 * Backs the modal confirmation screen shown after a licence change. It exposes the plan and a
 * matching localized caption, logs a premium-purchase analytics event through the shared
 * GlobalVariables singleton, and closes itself when the user accepts. The host page must assign
 * Navigation before AcceptCommand runs, because the command pops the modal stack through it.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels.InAppPurchase
{
    public class ChangeLicenceInfoViewModel : BaseViewModel
    {
        #region Attributes
        private EProductPlans productPlan;
        private GlobalVariables gv;
        #endregion

        #region Properties
        public EProductPlans ProductPlan
        {
            get => productPlan;
            set => SetProperty(ref productPlan, value);
        }

        /// <summary>
        /// Any plan other than CHRONOS_PREMIUM maps to the free-plan caption.
        /// </summary>
        public string ProductPlanText
        {
            get
            {
                if (productPlan == EProductPlans.CHRONOS_PREMIUM)
                    return Resources.AppResources.ChangeLicenceInfoPage_Premium;
                else
                    return Resources.AppResources.ChangeLicenceInfoPage_Free;
            }
        }

        public INavigation Navigation { get; set; }
        #endregion

        #region Commands
        public Command AcceptCommand { get; }
        #endregion

        #region Constructor
        public ChangeLicenceInfoViewModel()
        {
            IsBusy = true;

            gv = GlobalVariables.Instance;

            // The check reads the plan this instance holds while the constructor runs. The event's
            // parameters come from the customer, user and licence in the shared GlobalVariables
            // instance.
            if (ProductPlan == EProductPlans.CHRONOS_PREMIUM)
            {
                gv.FirebaseAnalytics.LogEvent("premium_purchase_completed", new FirebaseParams(gv.LoggedCustomer, gv.LoggedUser, gv.Licence).Params
                    , "ChangeLicenceInfoViewModel", "inapppurchases");
            }

            AcceptCommand = new Command(async () => await ExecuteAcceptCommand());

            IsBusy = false;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Closes the modal page. IsBusy brackets the await so bound UI can show progress while the
        /// pop runs.
        /// </summary>
        private async Task ExecuteAcceptCommand()
        {
            IsBusy = true;

            await Navigation.PopModalAsync();

            IsBusy = false;
        }
        #endregion
    }
}
