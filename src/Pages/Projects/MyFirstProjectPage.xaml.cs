/*
 * Collects a customer name and a project name, creates the customer, then reads the customer list
 * back and creates a project under the Id of its first entry. When the project add finishes, the
 * page raises MyFirstProjectCreatedEvent and pops itself off the navigation stack.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.Resources;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;




namespace RalleLia.Pages.Projects
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MyFirstProjectPage : ContentPage
	{
        /// <summary>
        /// Singleton that supplies the customer and project business-logic objects used by the
        /// click handler.
        /// </summary>
        private GlobalVariables _gv;

        public event EventHandler MyFirstProjectCreatedEvent;
        public MyFirstProjectPage ()
		{
			InitializeComponent ();
            _gv = GlobalVariables.Instance;
        }
        private async void Handle_Clicked(object sender, EventArgs e)
        {
            // Both entries must hold text; a null or empty value shows a warning and returns
            // before anything is created.
            if (String.IsNullOrEmpty(EntryCustomerName.Text) || String.IsNullOrEmpty(EntryProjectName.Text))
            {
                await DisplayAlert(
                    AppResources.Alert_Warning,
                    AppResources.MyFirstProjectPage_EntryAllValues,
                    AppResources.Alert_Cancel);
                return;
            }
            else
            {
                //ADD CUSTOMER
                await _gv.GetMyCustomersBL().AddAsync(EntryCustomerName.Text);
                // The list is fetched after the customer add completes, and the new project is
                // attached to whatever customer comes first in it.
                List<ChronosApi.Models.Mycustomers.GetAllDTO> lst = await _gv.GetMyCustomersBL().GetAllAsync();
                if (lst != null)
                {

                    long mycustomerid = lst[0].Id;
                    AddMyProjectDTO dto = new AddMyProjectDTO();
                    dto.MyCustomerId = mycustomerid;
                    dto.Name = EntryProjectName.Text;
                    await _gv.GetMyProjectsBL().AddAsync(dto);
                    // The null check lets the page run with no subscriber; the event fires only
                    // after the project add has been awaited.
                    if (MyFirstProjectCreatedEvent != null)
                    {
                        MyFirstProjectCreatedEvent(this, EventArgs.Empty);
                    }
                    Navigation.PopAsync();
                } 
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Logs the screen view under the "projects" category, using the runtime class name as
            // the screen name.
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(GetType().Name, "projects");
        }
    }
}
