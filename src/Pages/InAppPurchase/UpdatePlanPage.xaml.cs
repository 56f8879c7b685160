/*
 * Lets the user pick a paid plan by licence count and by monthly or yearly billing, then sends
 * that choice on to a resume page. The licence constructor takes its starting interval from the
 * current licence and starts two background tasks. One counts the users and passes the count to
 * the LicenceManager as a minimum package. The other loads the current licence into the manager
 * and fills in the labels. The plus, minus and interval handlers change the manager's package or
 * `_interval` and then refresh the labels. Each refresh also stores the price and product id that
 * Continue passes on.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Pages.ExternalPurchase;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Pages.InAppPurchase
{
    public partial class UpdatePlanPage : ContentPage
    {
        private enum EInterval
        {
            Month,
            Year
        }

        private GlobalVariables _gv;
        private LicenceManager _licenceManager;

        /// <summary>
        /// Billing period now selected. It decides which of the manager's prices and product ids
        /// are shown and stored, and which interval button is highlighted.
        /// </summary>
        private ELicenceInterval _interval;
        private string _selectedPrice; //Valor del plan (mes o año) seleccionado a mostrar
        private string _selectedProductId;
        private Licence _actualLicence;
        

        #region Constructors
        /// <summary>
        /// Only builds the UI. `_gv` and `_licenceManager` stay null here, so the handlers that use
        /// them need the licence constructor.
        /// </summary>
        public UpdatePlanPage()
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, " ");
        }

        public UpdatePlanPage(Licence actualLicence)
        {
            InitializeComponent();
            NavigationPage.SetBackButtonTitle(this, " ");
            _gv = GlobalVariables.Instance;

            _licenceManager = new LicenceManager();

            _actualLicence = actualLicence;
            //Configracion inicial
            if (_actualLicence.LicenceInterval.HasValue)
            {
                // The cast keeps the raw number, so the stored interval must use the same numeric
                // values as ELicenceInterval.
                _interval = (ELicenceInterval)(_actualLicence.LicenceInterval.Value);
            }
            else
            {
                _interval = ELicenceInterval.Month;
            }

            // Stays empty until RefreshLicenceInfo runs. The two Task.Run calls below are not
            // awaited, so the constructor returns before any data arrives, and nothing orders them
            // against each other.
            _selectedPrice = "";

            //Recuperamos el número de agentes que tenemos
            Task.Run(async () => await this.DetectMiniumNumberOfLicencesAsync());

            //Recuperar información del plan que se debe tener por defecto
            Task.Run(async () => await this.SetActualLicenceInfoAsync());
        }
        #endregion


        #region Methods

        /// <summary>
        /// Pushes the manager's current package into the labels on the main thread, because it is
        /// also called from background tasks. For the chosen interval it also records
        /// `_selectedPrice` and `_selectedProductId`, which Continue passes on.
        /// </summary>
        private void RefreshLicenceInfo()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                LblNumberLicences.Text = _licenceManager.NumberLicences.ToString();

                if (_interval == ELicenceInterval.Year)
                {
                    LblPrice.Text = _licenceManager.YearPrice;
                    LblSuffix.Text = AppResources.UpdatePlanPage_SufixYear;

                    _selectedPrice = _licenceManager.YearPrice;
                    _selectedProductId = _licenceManager.ProductYearId;
                }
                else
                {
                    LblPrice.Text = _licenceManager.MonthPrice;
                    LblSuffix.Text = AppResources.UpdatePlanPage_SufixMonth;

                    _selectedPrice = _licenceManager.MonthPrice;
                    _selectedProductId = _licenceManager.ProductMonthId;
                }

                BtnMinus.IsVisible = !_licenceManager.InFirstPackage;
                // Runs after BtnMinus is updated in the same callback, so the replacement shows
                // exactly when minus is hidden, at the first package.
                MinusReplacement.IsVisible = !BtnMinus.IsVisible;
                BtnPlus.IsVisible = !_licenceManager.InLastPackage;
                
                // The discount block belongs only to yearly billing.
                StackDiscount.IsVisible = _interval == ELicenceInterval.Year;
            });
        }

        /// <summary>
        /// Swaps the spinners with the value labels. It also sets the discount block, so that block
        /// hides during loading.
        /// </summary>
        private void ChangeLoadingIndicatorsStatus(bool isVisible)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                PriceIndicator.IsRunning = isVisible;
                PriceIndicator.IsVisible = isVisible;

                NumberLicencesIndicator.IsRunning = isVisible;
                NumberLicencesIndicator.IsVisible = isVisible;

                LblPrice.IsVisible = !isVisible;
                LblNumberLicences.IsVisible = !isVisible;

                // For example, with loading finished it is visible for Year and hidden for Month.
                StackDiscount.IsVisible = !isVisible && _interval == ELicenceInterval.Year;
            });
        }

        /// <summary>
        /// A null user list counts as zero agents before the count reaches SetMinimunPackage.
        /// </summary>
        private async Task DetectMiniumNumberOfLicencesAsync()
        {
            int numberOfAgents = 0;

            //Recuperamos el número de agentes que tenemos
            List<User> users = await _gv.GetUsersBL().GetAllAsync();

            if (users != null)
            {
                numberOfAgents = users.Count;
            }

            //Seteamos al mínimo que se deba tener
            _licenceManager.SetMinimunPackage(numberOfAgents);
        }

        /// <summary>
        /// The refresh calls and the final spinner-off are posted to the main thread in this order.
        /// The new values are therefore written before the labels reappear.
        /// </summary>
        private async Task SetActualLicenceInfoAsync()
        {
            //Cambiar a que se está cargando
            ChangeLoadingIndicatorsStatus(true);

            //Reiniciar manager con la licencia vigente
            await _licenceManager.LoadLicenceAsync(_actualLicence);

            //Actualizar información de la licencia
            RefreshLicenceInfo();

            //Actualizar boton del intervalo
            ChangeIntervalButtonsStatus();

            //Cambiar a que se termino de cargar
            ChangeLoadingIndicatorsStatus(false);
        }

        /// <summary>
        /// Marks the selected interval button dark with white text and gives the other one light
        /// gray.
        /// </summary>
        private void ChangeIntervalButtonsStatus()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_interval == ELicenceInterval.Month)
                {
                    BtnYear.BackgroundColor = RentariaColors.LightGray;
                    BtnYear.TextColor = RentariaColors.DarkGray;

                    BtnMonth.BackgroundColor = RentariaColors.DarkGray;
                    BtnMonth.TextColor = RentariaColors.WhiteText;
                }
                else
                {
                    BtnYear.BackgroundColor = RentariaColors.DarkGray;
                    BtnYear.TextColor = RentariaColors.WhiteText;

                    BtnMonth.BackgroundColor = RentariaColors.LightGray;
                    BtnMonth.TextColor = RentariaColors.DarkGray;
                }
            });
        }
        #endregion


        #region Handlers
        /// <summary>
        /// The labels stay hidden behind spinners while the manager moves to the previous package,
        /// then show the new count and price.
        /// </summary>
        private async void HandleMinus_Clicked(object sender, EventArgs e)
        {
            ChangeLoadingIndicatorsStatus(true);

            await _licenceManager.Previous();

            RefreshLicenceInfo();

            ChangeLoadingIndicatorsStatus(false);
        }

        private async void HandlePlus_Clicked(object sender, EventArgs e)
        {
            ChangeLoadingIndicatorsStatus(true);

            await _licenceManager.Next();

            RefreshLicenceInfo();

            ChangeLoadingIndicatorsStatus(false);
        }

        /// <summary>
        /// Passes the interval, product id, licence count and price that the last refresh stored,
        /// plus a false flag.
        /// </summary>
        private async void HandleContinue_Clicked(object sender, EventArgs e)
        {
            //Mandar los parametros a la pantalla de resume
            ResumePage resumePage = new ResumePage(_interval, _selectedProductId,
                _licenceManager.NumberLicences, _selectedPrice, false);

            this.Navigation.PushAsync(resumePage);
        }

        /// <summary>
        /// Acts only on a real change, so clicking Year again does nothing. Prices are re-read from
        /// the manager without reloading it.
        /// </summary>
        private async void HandleYear_Clicked(object sender, EventArgs e)
        {
            if (_interval == ELicenceInterval.Month)
            {
                _interval = ELicenceInterval.Year;

                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }
        }

        /// <summary>
        /// Mirror of HandleYear_Clicked for monthly billing.
        /// </summary>
        private async void HandleMonth_Clicked(object sender, EventArgs e)
        {
            if (_interval == ELicenceInterval.Year)
            {
                _interval = ELicenceInterval.Month;

                RefreshLicenceInfo();
                ChangeIntervalButtonsStatus();
            }
        }

        /// <summary>
        /// Logs the event with customer, user and licence parameters, then opens the reason page as
        /// a modal. It subscribes to that page's event before pushing it.
        /// </summary>
        private async void HandleConvertToFree_Clicked(object sender, EventArgs e)
        {
            #region Analytics
            _gv.FirebaseAnalytics
                        .LogEvent("free_back_plan_free",
                                  new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params,
                                  nameof(UpdatePlanPage),
                                  "inapppurchase");
            #endregion Analytics 
            
            PremiumReturnToFreeReasonPage NewRetPage = new PremiumReturnToFreeReasonPage();
            NewRetPage.ConvertedToFreeEvent += ReasonPage_ConvertedToFreeEvent;

            this.Navigation.PushModalAsync(NewRetPage);
        }

        /// <summary>
        /// After a conversion to free, drops every page above the root.
        /// </summary>
        private async void ReasonPage_ConvertedToFreeEvent(object sender, EventArgs e)
        {
            this.Navigation.PopToRootAsync();
        }

        /// <summary>
        /// Opens the external purchase page for the same licence this page started with.
        /// </summary>
        private async void HandleSubscriptions_Clicked(object sender, EventArgs e)
        {
            UpdatePlanExternalPage updatePlanExternalPage = new UpdatePlanExternalPage(_actualLicence);

            this.Navigation.PushAsync(updatePlanExternalPage);
        }
        #endregion


        #region Override methods

        /// <summary>
        /// Logs a screen view each time the page appears, not only on first creation.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(UpdatePlanPage), "inapppurchase");
        }

        #endregion
    }
}
