using RalleLia.BL;
using RalleLia.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.MyCustomers
{
    public partial class MyCustomersPage : ContentPage
    {
        GlobalVariables _gv;

        private MyCustomerDTO _myCustomer;

        private long _myCustomerId;

        private Task _loadCustomerTask;

        public event EventHandler MyCustomerModifiedEvent;

        // Indicates that a new customer has been created with save and continue
        private bool _somethingSaved;

        /// <summary>
        /// Pantalla para crear una cliente
        /// </summary>
        public MyCustomersPage()
        {
            InitializeComponent();

            Initialize();

            ChangeSaveAndContinueElementsVisibility(isVisible: true);
        }

        /// <summary>
        /// Pantalla para ver/editar un cliente
        /// </summary>
        /// <param name="myCustomerId"></param>
        public MyCustomersPage(long myCustomerId)
        {
            InitializeComponent();

            Initialize();

            // Send id to API and bring data
            this._myCustomerId = myCustomerId;
            _loadCustomerTask = Task.Run(async () => { await LoadCustomerAsync(); });
            _loadCustomerTask.ContinueWith(t => Device.BeginInvokeOnMainThread(async () =>
            {
                await DisplayAlert(Resources.AppResources.Alert_Warning, t.Exception.GetBaseException().Message, Resources.AppResources.Alert_Ok);
            }), TaskContinuationOptions.OnlyOnFaulted);

            ChangeSaveAndContinueElementsVisibility(isVisible: false);
            StackDelete.IsVisible = true;
        }

        /// <summary>
        /// Initializes some variables
        /// </summary>
        private void Initialize()
        {
            // Global variables
            _gv = GlobalVariables.Instance;

            EntryName.Focus();

            _somethingSaved = false;
        }

        /// <summary>
        /// Changes the visibility of the saveAndContinue UI elements
        /// </summary>
        /// <param name="isVisible"></param>
        private void ChangeSaveAndContinueElementsVisibility(bool isVisible)
        {
            BtnSaveAndContinue.IsVisible = isVisible;
            LabelSaveAndContinue.IsVisible = isVisible;
        }

        /// <summary>
        /// Brings the customer data and fills the controls with it
        /// </summary>
        /// <returns></returns>
        private async Task LoadCustomerAsync()
        {
            // Brings the data of the passed customer
            _myCustomer = await _gv.GetMyCustomersBL().GetByIdAsync(_myCustomerId);

            // Fill data in controls
            if (this._myCustomer != null)
            {
                // Always in main thread
                Device.BeginInvokeOnMainThread(async () =>
                {
                    EntryName.Text = _myCustomer.Name;
                });
            }
        }

        /// <summary>
        /// Check if the data is complete to continue
        /// </summary>
        /// <returns></returns>
        private bool CheckData()
        {
            bool validationOk = true;

            if (string.IsNullOrEmpty(EntryName.Text))
            {
                validationOk = false;
                DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.MyCustomersPage_EnterCustomerName, Resources.AppResources.Alert_Ok);
            }

            return validationOk;
        }

        /// <summary>
        /// Handles save click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void HandleSave_Clicked(object sender, EventArgs e)
        {
            if (!CheckData()) { return; }

            if (_loadCustomerTask != null)
            {
                try
                {
                    await _loadCustomerTask;
                }
                catch (Exception ex)
                {
                    await DisplayAlert(Resources.AppResources.Alert_Warning, ex.GetBaseException().Message, Resources.AppResources.Alert_Ok);
                    return;
                }
            }

            // If they don't pass an id, we will try to create a new one
            if (this._myCustomer == null)
            {
                await _gv.GetMyCustomersBL().AddAsync(EntryName.Text);
            }
            else
            {
                _myCustomer.Name = EntryName.Text;
                await _gv.GetMyCustomersBL().UpdateAsync(this._myCustomer.Id, EntryName.Text);
            }

            // Send event to reload data
            MyCustomerModifiedEvent?.Invoke(this, null);

            // Close page
            Navigation.PopAsync();
        }

        /// <summary>
        /// Handles save and continue click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void HandleSaveAndContinue_Clicked(object sender, EventArgs e)
        {
            if (!CheckData()) { return; }

            // We only try to create (to edit we will use the save button)
            await GlobalVariables.Instance.GetMyCustomersBL().AddAsync(EntryName.Text);

            // Clear controls
            EntryName.Text = "";
            EntryName.Focus();

            _somethingSaved = true;
        }

        /// <summary>
        /// Deletes the customer and his information
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void HandleDelete_Clicked(object sender, EventArgs e)
        {
            // First check that the client has no associated projects
            List<ChronosApi.Models.MyProjects.GetByMyCustomerDTO> myProjects = await _gv.GetMyProjectsBL().GetByMyCustomerAsync(_myCustomerId);

            if (myProjects != null && myProjects.Count > 0)
            {
                await DisplayAlert(
                    Resources.AppResources.Alert_Warning,
                    Resources.AppResources.MyCustomersPage_IsNotEmpty,
                    Resources.AppResources.Ok);

                return;
            }

            // Display warning alert, delete if confirmed
            if (await DisplayAlert(
                Resources.AppResources.Alert_Warning,
                Resources.AppResources.MyCustomersPage_AllInformationWillBeDeleted,
                Resources.AppResources.Proceed,
                Resources.AppResources.Cancel))
            {
                try
                {
                    await _gv.GetMyCustomersBL().DeleteAsync(this._myCustomerId);

                    // If delete was successfull, notify the caller
                    MyCustomerModifiedEvent?.Invoke(this, null);

                    // Leave
                    Navigation.PopAsync();
                }
                catch
                {
                    await DisplayAlert(
                    Resources.AppResources.Alert_Warning,
                    Resources.AppResources.MyCustomersPage_IsNotEmpty,
                    Resources.AppResources.Ok);
                }
            }
        }

        /// <summary>
        /// Handles on pop
        /// </summary>
        protected override void OnDisappearing()
        {
            // If something has been saved, send an event to the parent call
            if (_somethingSaved)
            {
                MyCustomerModifiedEvent?.Invoke(this, null);
                _somethingSaved = false;
            }

            base.OnDisappearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("MyCustomersPage", "mycustomers");
        }
    }
}
