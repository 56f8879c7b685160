/*
 * Lets the user create a project for a customer, or rename or delete an existing one, depending on
 * which constructor builds the page. The one-argument constructor loads all customers into a
 * picker in the background and preselects the passed customer. The two-argument constructor loads
 * the project's name and shows the delete section instead of the picker. A _myProjectId of zero
 * marks create mode, and CheckData and SaveProject branch on it. After an add, update or delete,
 * MyProjectModifiedEvent tells the opener, either right before popping or, after
 * save-and-continue, once when the page disappears.
 */
using RalleLia.BL;
using RalleLia.Models;
using RalleLia.ChronosApi.Models.MyProjects;
using RalleLia.Resources;
using RalleLia.Services;
using RalleLia.Utility;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RalleLia.Models.MyProjectDTO;

namespace RalleLia.Pages.Projects
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectTemplatePage : ContentPage
    {
        private BL.GlobalVariables _gv;

        /// <summary>
        /// Customers in the same order as the picker items, so PickerCustomer.SelectedIndex indexes
        /// this list directly. It is loaded only in create mode and stays null until
        /// LoadMyCustomersAsync finishes.
        /// </summary>
        private List<GetAllDTO> _customers;
        /// <summary>
        /// Zero means a new project is being created; otherwise it holds the id of the project
        /// being edited.
        /// </summary>
        private long _myProjectId;
        private long _myCustomerId;
        /// <summary>
        /// Set when save-and-continue adds a project while the page stays open. OnDisappearing
        /// reads it to raise MyProjectModifiedEvent once, then clears it.
        /// </summary>
        private bool _projectSaved;

        public event EventHandler MyProjectModifiedEvent;

        public ProjectTemplatePage(long myCustomerId)
        {
            InitializeComponent();
            Initialize();
            _myCustomerId = myCustomerId;

            // The customer load is not awaited, so the constructor returns before the picker is
            // filled. A save tried before then finds no selection, and CheckData rejects it.
            Task.Run(async () => await LoadMyCustomersAsync());
            StackCustomer.IsVisible = true;
            _myProjectId = 0;
            ChangeSaveAndContinueElementsVisibility(true);
        }
        public ProjectTemplatePage(long myCustomerId, long myProjectId)
        {
            InitializeComponent();
            Initialize();
            _myProjectId = myProjectId;
            _myCustomerId = myCustomerId;
            // Editing keeps the project's customer, so the picker is hidden and CheckData skips
            // the customer check because _myProjectId is nonzero.
            StackCustomer.IsVisible = false;
            // Fills the name entry in the background. Until it completes the entry is empty, so
            // CheckData would refuse a save.
            Task.Run(async () => await LoadMyProjectAsync());
            ChangeSaveAndContinueElementsVisibility(false);
            StackDelete.IsVisible = true;
        }
        private void ChangeSaveAndContinueElementsVisibility(bool isVisible)
        {
            BtnSaveAndContinue.IsVisible = isVisible;
            LabelSaveAndContinue.IsVisible = isVisible;
        }
        private async Task LoadMyProjectAsync()
        {
            // Runs off the UI thread, so the entry is written through BeginInvokeOnMainThread. A
            // null result leaves the entry empty.
            MyProjectDTO myProject = await _gv.GetMyProjectsBL().GetByIdAsync(_myProjectId);

            if (myProject != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    EntryName.Text = myProject.Name;
                });
            }
        }
        /// <summary>
        /// Shared by both constructors. _projectSaved starts false, so OnDisappearing raises no
        /// event unless a save-and-continue happened.
        /// </summary>
        private void Initialize()
        {
            _gv = BL.GlobalVariables.Instance;
            _projectSaved = false;
        }
        private async Task LoadMyCustomersAsync()
        {
            _customers = await _gv.GetMyCustomersBL().GetAllAsync();

            // Clearing before adding keeps the picker items and _customers aligned one-to-one; a
            // null list leaves the picker empty.
            Device.BeginInvokeOnMainThread(() =>
            {
                PickerCustomer.Items.Clear();
                if (_customers != null)
                {
                    foreach (GetAllDTO getAllDTO in _customers)
                    {
                        PickerCustomer.Items.Add(getAllDTO.Name);
                    }
                }
            });

            // Selects the caller's customer by id. ProjectsListPage passes -1 when it has no
            // selection, which the >= 0 test skips, and an id not in the list gives index -1 and
            // selects nothing. Example: ids [4, 9, 12] with _myCustomerId 9 selects index 1.
            if (_myCustomerId >= 0 && _customers != null)
            {
                int index = _customers.FindIndex(x => x.Id == _myCustomerId);
                if (index >= 0)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        PickerCustomer.SelectedIndex = index;
                    });
                }
            }
        }
        /// <summary>
        /// Shows a warning for each failed rule and keeps checking, so an empty name in create mode
        /// with no customer chosen shows both alerts and returns false.
        /// </summary>
        private bool CheckData()
        {
            bool isOk = true;
            if (string.IsNullOrEmpty(EntryName.Text))
            {
                isOk = false;
                DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.MyProjectsPage_EnterProjectName, Resources.AppResources.Alert_Ok);
            }
            if (_myProjectId == 0 && PickerCustomer.SelectedIndex < 0)
            {
                DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.MyProjectsPage_SelectCustomer, Resources.AppResources.Alert_Ok);
                isOk = false;
            }

            return isOk;
        }
        private async void HandleSave_Clicked(object sender, EventArgs e)
        {
            SaveProject();
        }
        /// <summary>
        /// Adds the project but stays on the page and clears the name, so another project can be
        /// entered for the same customer. The opener is told later, once, through _projectSaved in
        /// OnDisappearing.
        /// </summary>
        private async void HandleSaveAndContinue_Clicked(object sender, EventArgs e)
        {
            if (!CheckData())
                return;

            // CheckData has already ensured SelectedIndex is not negative, and the picker was
            // filled from _customers in order.
            GetAllDTO customer = _customers[PickerCustomer.SelectedIndex];
            AddMyProjectDTO  dto = new AddMyProjectDTO();
            dto.Name = EntryName.Text;
            dto.MyCustomerId = customer.Id;
            await _gv.GetMyProjectsBL().AddAsync(dto);
         
            EntryName.Text = "";
            _projectSaved = true;
        }
        private async void SaveProject()
        {

            if (!CheckData())
                return;

            //Creo la tarea y si funciona vuelvo hacia atrás.
            if (_myProjectId == 0)
            {
                // Create mode: the picker index maps straight into _customers to find the customer
                // id.
                GetAllDTO customer = _customers[PickerCustomer.SelectedIndex];
                AddMyProjectDTO dto = new AddMyProjectDTO();
                dto.Name = EntryName.Text;
                dto.MyCustomerId = customer.Id;
                await _gv.GetMyProjectsBL().AddAsync(dto);
            }
            else
            {
                // Edit mode sets only Id and Name, so the project's customer cannot change here.
                MyProjectDTO dto = new MyProjectDTO();
                dto.Id = _myProjectId;
                dto.Name = EntryName.Text;
                await _gv.GetMyProjectsBL().UpdateAsync(dto);
            }

            // Raised before popping, so the list page reloads while this page is still on the
            // stack.
            if (MyProjectModifiedEvent != null)
                MyProjectModifiedEvent(this, EventArgs.Empty);

            Navigation.PopAsync();
        }
        private async void HandleDelete_Clicked(object sender, EventArgs e)
        {
            // Deletes only if the user picks Proceed; Cancel makes DisplayAlert return false and
            // nothing changes.
            if (await DisplayAlert(Resources.AppResources.Alert_Warning, Resources.AppResources.MyProjectsPage_AllInformationWillBeDeleted, Resources.AppResources.Proceed, Resources.AppResources.Cancel))
            {
                await _gv.GetMyProjectsBL().DeleteAsync(_myProjectId);
                if (MyProjectModifiedEvent != null)
                    MyProjectModifiedEvent(this, null);
                Navigation.PopAsync();
            }
        }
        /// <summary>
        /// Covers the save-and-continue path: any number of adds made while the page was open
        /// produce a single notification when it leaves the screen, and the cleared flag stops a
        /// later disappearance from repeating it.
        /// </summary>
        protected override void OnDisappearing()
        {
            if (_projectSaved)
            {
                if (MyProjectModifiedEvent != null)
                    MyProjectModifiedEvent(this, null);
                _projectSaved = false;
            }
            base.OnDisappearing();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Records a screen view under the projects group each time the page appears.
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ProjectTemplatePage", "projects");
        }

    }
}
