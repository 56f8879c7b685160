/*
 * Builds the app's main flyout shell. The constructor picks a start page for the detail area from
 * the logged-in user's role. It then binds a left-menu view model that receives this page's
 * navigation and a callback for showing notification pages. Selecting a menu item does one of four
 * things: alerts that the option is unavailable, logs out to the login page, shows a premium
 * warning modal, or creates the item's page by reflection inside a fresh navigation page. Opening
 * or closing the flyout runs a view model command, and the back button only pops within the detail
 * stack.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Models;
using RalleLia.Helpers;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Acr.UserDialogs;
using RalleLia.ViewModels;
using RalleLia.ChronosAnalytics;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuView : FlyoutPage
    {
        public MenuView()
        {
            InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, "");

            NavigationPage.SetHasNavigationBar(this, false);

            IsPresentedChanged += OnPresentedChanged;


            FlyoutPage.MenuList.ItemSelected += OnItemSelected;

            //si el usuario es manager, se ira la dashboard
            if (SessionData.LoggedUser.Role == ERole.Manager)
            {
                // Team leaders and employees both get the time-record panel and differ only in its
                // title; any other role gets no detail page from this constructor.
                var page = (Page)Activator.CreateInstance(typeof(ManagerDashboardView));
                page.Title = AppResources.DashBoard_Title;
                Detail = new NavigationPage(page);
            }
            else if (SessionData.LoggedUser.Role == ERole.TeamLeader)//si es jefe de equipo al panel de fichaje
            {
                var page = (Page)Activator.CreateInstance(typeof(TimeRecordPanelView));
                page.Title = AppResources.DashBoard_Title;
                Detail = new NavigationPage(page);
            }
            else if (SessionData.LoggedUser.Role == ERole.Employee)//si es empleado al panel de fichaje
            {
                var page = (Page)Activator.CreateInstance(typeof(TimeRecordPanelView));
                page.Title = AppResources.TimeRecordPanel_Title;
                Detail = new NavigationPage(page);
            }

            // Navigation and the notification callback are assigned before InitViewModel, so
            // initialisation already has them.
            var viewModel = Startup.ServiceProvider.GetService<LeftMenuViewModel>() ?? new LeftMenuViewModel(null);
            viewModel.Navigation = Navigation;
            viewModel.ShowInAppNotifications = delegate (Page page) { ShowInAppNotifications(page); };
            viewModel.InitViewModel();
            BindingContext = viewModel;
        }

        void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A deselection, or an item that is not a LeftMenuItem, gives null and is ignored.
            var item = e.SelectedItem as LeftMenuItem;

            if (item == null)
                return;

            if (item.TargetType == null)//la opción no existe
            {
                // The alert is not awaited, and the early return leaves the flyout open.
                UserDialogs.Instance.AlertAsync("Esta opción no se encuentra disponible", "No disponible");
                return;
            }
            else if (item.TargetType == typeof(LoginView))//logout del usuario
            {
                SessionData.Reset();
                // Logout replaces the whole application main page, not just the detail.
                Application.Current.MainPage = new LoginView();
                FlyoutPage.MenuList.SelectedItem = null;
            }
            else
            {
                //mostramos el aviso si la opción es premium star y no somos premium
                if (!SessionData.IsPremium && item.PremiumStar != null)
                {
                    // Non-premium users get a modal warning instead of the page; the selection is
                    // still cleared and the flyout closed.
                    var dialog = new PremiumWarningDialogView();
                    Navigation.PushModalAsync(dialog);
                }
                else
                {
                    if (item.TargetType == typeof(PremiumInfoView))
                    {
                        var eventParams = new FirebaseParams(SessionData.LoggedCustomer, SessionData.LoggedUser, SessionData.Licence);
                        SessionData.FirebaseAnalytics.LogEvent("APP_DescubrePremium", eventParams.Params, "MenuView", "MenuViewModel");
                    }

                    // TargetType needs a public parameterless constructor and must derive from
                    // Page, or this throws.
                    var page = (Page)Activator.CreateInstance(item.TargetType);
                    //la página aún no tiene título
                    page.Title = item.Title;
                    Detail = new NavigationPage(page);
                }
                // Clearing the selection lets the same item fire ItemSelected again on the next
                // tap.
                FlyoutPage.MenuList.SelectedItem = null;
            }
            IsPresented = false;
        }

        private void OnPresentedChanged(object sender, EventArgs e)
        {
            ((LeftMenuViewModel)BindingContext).OnPresentedChangedCommand.Execute(null);
        }

        private void ShowInAppNotifications(Page page)
        {
            // Called through the view model's callback; it discards the current detail stack.
            Detail = new NavigationPage(page);
            IsPresented = false;
        }

        protected override bool OnBackButtonPressed()
        {
            // prevent backward navigation from panel page
            if (Detail.Navigation.NavigationStack.Count > 1)
            {
                Detail.Navigation.PopAsync();
            }

            // Always returning true keeps the system back button from leaving this page; the pop
            // above is not awaited.
            return true;
        }
    }
}
