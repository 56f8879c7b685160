/*
 * Lets a new user choose between signing up as a manager or as an employee. Two Rol rows are bound
 * to RolesList, and a tap is routed by RolId: "Manager" logs an event and opens RegisterPage, and
 * any other id logs a different event and opens the employee instructions. Both the back-to-login
 * button and the hardware back button replace the app's main page with a LoginPage wrapped in a
 * new NavigationPage, with its bar hidden.
 */
using Xamarin.Forms;
using RalleLia.Components;
using RalleLia.BL;

namespace RalleLia.Pages
{
    /// <summary>
    /// Row data for RolesList; RolId selects the route and the other properties are display values.
    /// </summary>
    public class Rol
    {
        public string RolId { get; set; }
        public string ImageRol { get; set; }
        public string TitleRol { get; set; }
        public string DescriptionRol { get; set; }
        public string RightArrow { get; set; }
    }

    public partial class SelectCompanyOrEmployeePage : ContentPage
    {
        ViewCell lastCell;
        System.Collections.Generic.List<Rol> RolesItems;

        public SelectCompanyOrEmployeePage ()
        {
            InitializeComponent ();

            NavigationPage.SetBackButtonTitle (this, " ");
            // The navigation back button is hidden; leaving this page is handled by
            // BackToLogin_Clicked and OnBackButtonPressed instead.
            NavigationPage.SetHasBackButton (this, false);

            LoadRoles ();
        }

        private void LoadRoles()
        {
            RolesItems = new System.Collections.Generic.List<Rol> ();

            // Agregamos los elementos a la lista.
            RolesItems.Add (new Rol (){
                RolId = "Manager",
                DescriptionRol = RalleLia.Resources.AppResources.SelectCompanyOrEmployee_ManagerDescription,
                TitleRol = RalleLia.Resources.AppResources.SelectCompanyOrEmployee_ManagerTitle,
                ImageRol = "manager.png",
                RightArrow = "right_arrow.png"
            });

            RolesItems.Add (new Rol (){
                RolId = "Employee",
                DescriptionRol = RalleLia.Resources.AppResources.SelectCompanyOrEmployee_EmployeeDescription,
                TitleRol = RalleLia.Resources.AppResources.SelectCompanyOrEmployee_EmployeeTitle,
                ImageRol = "employee_profile.png",
                RightArrow="right_arrow.png"
            });

            RolesList.ItemsSource = RolesItems;

            // Subscribed once, because LoadRoles runs only from the constructor.
            RolesList.ItemTapped += HandleItemSelected;
        }

        private void HandleItemSelected (object sender, ItemTappedEventArgs e)
        {
            // Only the exact string "Manager" goes to registration; every other id, including
            // "Employee", goes to the instructions page.
            if (((Rol)e.Item).RolId == "Manager")
            {
                GlobalVariables.Instance.FirebaseAnalytics.LogEvent ("sign_up_screen", null,
                    "SelectCompanyOrEmployeePage", "root");

                var page = new RegisterPage ();
                Navigation.PushAsync (page);
            }
            else
            {
                GlobalVariables.Instance.FirebaseAnalytics.LogEvent ("sign_up_employee_instructions", null,
                    "SelectCompanyOrEmployeePage", "root");
                var employeeSignupinstructionsPage = new EmployeeSignupInstructions ();
                Navigation.PushAsync (employeeSignupinstructionsPage);
            }
        }

        protected override void OnAppearing ()
        {
            base.OnAppearing ();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView ("SelectCompanyOrEmployeePage","root");
        }
            
        /// <summary>
        /// Same highlighting as in ReportsPage: the previous cell goes transparent and the tapped
        /// one takes the ListViewSelectedColor resource.
        /// </summary>
        void ViewCell_Tapped (object sender, System.EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource (VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        /// <summary>
        /// Replacing MainPage discards the current navigation stack. The cast requires this page to
        /// sit inside a NavigationPage that is the app's MainPage.
        /// </summary>
        private void BackToLogin_Clicked (object sender, System.EventArgs e)
        {
            var loginPage = new LoginPage ();
            ((App)this.Parent.Parent).MainPage = new NavigationPage (loginPage);
            NavigationPage.SetHasNavigationBar (loginPage, false);
        }

        protected override bool OnBackButtonPressed ()
        { 
            var loginPage = new LoginPage ();
            ((App)this.Parent.Parent).MainPage = new NavigationPage (loginPage);
            NavigationPage.SetHasNavigationBar (loginPage, false);
            // Returning true marks the back press as handled, so the default pop does not also
            // happen.
            return true;
        }
    }
}
