/*
 * Builds the manager's side-menu page: a fixed list of fifteen entries bound to the XAML list
 * view, a header with the user's name and photo, and a premium button whose visibility follows the
 * licence. The host page reaches the list and button through the two public properties and handles
 * selection itself; this page only highlights the tapped cell. On construction, if no user is
 * logged in, it re-authenticates in the background with stored settings and then fills the header
 * on the main thread. Otherwise it fills the header at once and loads the licence in the
 * background. While visible, it follows profile photo and name changes through events on the
 * shared GlobalVariables instance.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;
using RalleLia.Components;
using RalleLia.Styles;
using Xamarin.Forms;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Manager
{
    public partial class ManagerMenuPage : ContentPage
    {
        /// <summary>
        /// Shared singleton; also the source of the events subscribed in OnAppearing.
        /// </summary>
        private GlobalVariables _gv;

        /// <summary>
        /// List order is display order; each entry's Type is what ManagerMasterDetailPage switches
        /// on, so a new entry needs a matching case there.
        /// </summary>
        private List<MenuItem> _menuItems;

        /// <summary>
        /// Exposes the XAML list view so the host can subscribe to ItemSelected and clear the
        /// selection.
        /// </summary>
        public ListView ListView
        {
            get
            {
                return this.listView;
            }
        }

        /// <summary>
        /// Exposes the premium button; both this page and the host set its IsVisible.
        /// </summary>
        public ChronosButtonInMenu BTN_DiscoverPremium
        {
            get
            {
                return this.BtnDiscoverPremium;
            }
        }

      


        /// <summary>
        /// The cell currently highlighted, which is reset to transparent when another cell is
        /// tapped; null until the first tap.
        /// </summary>
        private ViewCell lastCell;

        public ManagerMenuPage()
        {
            InitializeComponent();
            _gv = GlobalVariables.Instance;

            _menuItems = new List<MenuItem>();


            // Titles come from the localized AppResources; icons are bundled image file names.
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Dashboard,
                IconSource = "dashboard.png",
                Type = EMenuItemType.ManagerDashboard,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Employees,
                IconSource = "employee.png",
                Type = EMenuItemType.EmployeeZone,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_TimeRecord,
                IconSource = "clock.png",
                Type = EMenuItemType.TimeRecordPanel,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Pin,
                IconSource = "menu_pin.png",
                Type = EMenuItemType.Pin,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Workdays,
                IconSource = "list.png",
                Type = EMenuItemType.WorkdayList,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Calendar,
                IconSource = "menu_calendar.png",
                Type = EMenuItemType.Calendar,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Search,
                IconSource = "menu_search.png",
                Type = EMenuItemType.TimeRecordList,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Validate,
                IconSource = "menu_validate.png",
                Type = EMenuItemType.Validate,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Reports,
                IconSource = "reports.png",
                Type = EMenuItemType.Reports,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Procedures,
                IconSource = "menu_procedures.png",
                Type = EMenuItemType.Procedures,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Enterprise,
                IconSource = "menu_enterprise.png",
                Type = EMenuItemType.Enterprise,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Help,
                IconSource = "help.png",
                Type = EMenuItemType.Help,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Profile,
                IconSource = "profile.png",
                Type = EMenuItemType.Profile,
                TextColor = RentariaColors.DarkText
            });
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_WeHearYou,
                IconSource = "hear.png",
                Type = EMenuItemType.WeHearYou,
                TextColor = RentariaColors.DarkText
            });
            // Logout is last; the host handles it by replacing the application's MainPage.
            _menuItems.Add(new MenuItem()
            {
                Title = RalleLia.Resources.AppResources.Menu_Logout,
                IconSource = "logout.png",
                Type = EMenuItemType.Logout,
                TextColor = RentariaColors.DarkText
            });

            // List<T> raises no change notifications, so entries added after this binding would
            // not appear.
            listView.ItemsSource = _menuItems;

            // Without a logged user the menu re-authenticates first; the licence is not loaded on
            // that path.
            if (_gv.LoggedUser == null)
            {
                Task.Run(async () =>
                {
                    await ReloginAsync();
                });
            }
            else
            {
                ShowData();

                // Runs off the UI thread; the result is written to _gv.Licence, which the host's
                // CheckLicenceAsync later compares against.
                Task.Run(async () => { await LoadLicenceAsync(); });
            }
        }

        /// <summary>
        /// A null licence or CHRONOS_FREE shows the premium button, and any other plan hides it;
        /// for example, CHRONOS_PREMIUM gives a hidden button.
        /// </summary>
        private async Task LoadLicenceAsync()
        {
            _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
            if (_gv.Licence == null || _gv.Licence.ProductPlan == EProductPlans.CHRONOS_FREE)
            {
                BtnDiscoverPremium.IsVisible = true;
            }
            else
            {
                BtnDiscoverPremium.IsVisible = false;
            }
        }

        /// <summary>
        /// Guards both _gv and LoggedUser. The photo is set only when Replicated and PhotoInfo
        /// exist, so a user without photo info keeps the current image.
        /// </summary>
        private void ShowData()
        {
            if (_gv != null && _gv.LoggedUser != null)
            {
                LabelUsername.Text = _gv.LoggedUser.Name;
                if (_gv.LoggedUser.Replicated != null && _gv.LoggedUser.Replicated.PhotoInfo != null)
                    ProfilePhoto.Source = _gv.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto;
            }
        }

        /// <summary>
        /// Signs in with the e-mail and password held in Helpers.Settings, then stores the fetched
        /// user in _gv.LoggedUser for later pages. Any exception is swallowed, which leaves the
        /// header empty while the menu stays usable.
        /// </summary>
        private async Task ReloginAsync()
        {
            try
            {
                await _gv.GetAuthenticationBL().AuthenticateAsync(Helpers.Settings.UserEmail, Helpers.Settings.UserPass);
                _gv.LoggedUser = await _gv.GetUsersBL().GetRequestUserInBackgroundAsync(ENoInternetConnectionResponse.SILENT);

                // This method runs inside Task.Run, so the header update is posted to the UI
                // thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowData();
                });
            }
            catch
            {

            }
        }

        /// <summary>
        /// A one-second CacheValidity makes a new photo behind the same URL be fetched again
        /// instead of served from cache. Empty URLs are skipped because new Uri throws on an empty
        /// string.
        /// </summary>
        private void Gv_ProfileImageChanged(object sender, EventArgs e)
        {
            if (_gv.LoggedUser != null && _gv.LoggedUser.Replicated != null && _gv.LoggedUser.Replicated.PhotoInfo != null && !String.IsNullOrEmpty(_gv.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto))
            {
                ProfilePhoto.Source = new UriImageSource() { Uri = new Uri(_gv.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto) , CacheValidity = new TimeSpan(0,0,1) };
            }

        }

        private void Gv_NameChanged(object sender, EventArgs e)
        {
            LabelUsername.Text = _gv.LoggedUser.Name;
        }

        /// <summary>
        /// Highlights manually: the previous cell goes transparent, and the new one binds to the
        /// ListViewSelectedColor resource dynamically, so it follows later changes to that
        /// resource.
        /// </summary>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Removing before adding keeps a handler from being attached twice when the page
            // appears repeatedly.
            _gv.ProfileImageChanged -= Gv_ProfileImageChanged;
            _gv.ProfileImageChanged += Gv_ProfileImageChanged;
            _gv.NameChanged -= Gv_NameChanged;
            _gv.NameChanged += Gv_NameChanged;
            ShowData();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ManagerMenuPage", "manager");
        }

        /// <summary>
        /// Detaching here stops updates while hidden; ShowData in OnAppearing picks up any change
        /// missed meanwhile.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            _gv.ProfileImageChanged -= Gv_ProfileImageChanged;
            _gv.NameChanged -= Gv_NameChanged;
        }
    }
}
