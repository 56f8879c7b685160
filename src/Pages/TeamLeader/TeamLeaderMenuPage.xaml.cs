/*
 * Flyout menu for team leaders: it builds the fixed list of menu entries, whose Type values the
 * master-detail shell switches on, and shows the logged user's name and profile photo in its
 * header. If no user is logged in at construction, it re-authenticates in the background with the
 * stored credentials and fills the header afterwards. Otherwise it fills the header at once and
 * refreshes the licence. The header also follows the shared name-change and profile-image events,
 * which are subscribed whenever the header is filled and removed when the page disappears.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RalleLia.ChronosApi;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Helpers;
using RalleLia.Resources;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Pages.TeamLeader
{
    public partial class TeamLeaderMenuPage : ContentPage
    {
        BL.GlobalVariables _gv;

        List<MenuItem> _menuItems;

        /// <summary>
        /// Exposes the XAML list so the shell can handle ItemSelected and clear the selection.
        /// </summary>
        public ListView ListView { get { return listView; } }

        public TeamLeaderMenuPage()
        {
            InitializeComponent();

            _gv = BL.GlobalVariables.Instance;
            // The order of the entries below is the display order, and each Type is matched in the
            // shell's OnItemSelected switch.
            _menuItems = new List<MenuItem>();
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Dashboard, IconSource = "dashboard.png", Type = EMenuItemType.ManagerDashboard, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_TimeRecord, IconSource = "clock.png", Type= EMenuItemType.TimeRecordPanel, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Pin, IconSource = "menu_pin.png", Type = EMenuItemType.Pin, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Workdays, IconSource = "list.png", Type = EMenuItemType.WorkdayList, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Calendar, IconSource = "menu_calendar.png", Type = EMenuItemType.Calendar, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Search, IconSource = "menu_search.png", Type = EMenuItemType.TimeRecordList, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Reports, IconSource = "reports.png", Type = EMenuItemType.Reports, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Procedures, IconSource = "menu_procedures.png", Type = EMenuItemType.Procedures, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Help, IconSource = "help.png", Type = EMenuItemType.Help, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Profile, IconSource = "profile.png", Type = EMenuItemType.Profile, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_WeHearYou, IconSource = "hear.png", Type = EMenuItemType.WeHearYou, TextColor = RentariaColors.DarkText });
            _menuItems.Add(new MenuItem { Title = AppResources.Menu_Logout, IconSource = "logout.png", Type = EMenuItemType.Logout, TextColor = RentariaColors.DarkText });
            listView.ItemsSource = _menuItems;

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
                Task.Run(async () =>
                {
                    await LoadLicenceAsync();
                });
            }
        }

        /// <summary>
        /// Caches the licence in shared state, where the shell's premium gate reads it.
        /// </summary>
        private async Task LoadLicenceAsync()
        {
            _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
        }

        /// <summary>
        /// The photo is set only when replicated photo info exists. Handlers are removed before
        /// being added, so repeated calls from the constructor, from relogin and from every
        /// OnAppearing leave exactly one subscription per event.
        /// </summary>
        private void ShowData()
        {
            if (_gv != null && _gv.LoggedUser != null)
            {
                LabelUsername.Text = _gv.LoggedUser.Name;

                if (_gv.LoggedUser.Replicated != null && _gv.LoggedUser.Replicated.PhotoInfo != null)
                    ProfilePhoto.Source = _gv.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto;

                _gv.ProfileImageChanged -= Gv_ProfileImageChanged;
                _gv.NameChanged -= Gv_NameChanged;
                _gv.ProfileImageChanged += Gv_ProfileImageChanged;
                _gv.NameChanged += Gv_NameChanged;
            }
        }

        /// <summary>
        /// Signs in with the stored email and password, then loads the request user with the SILENT
        /// no-connection option and fills the header on the main thread. Any failure is swallowed,
        /// so the header stays unfilled and LoggedUser stays null.
        /// </summary>
        private async Task ReloginAsync()
        {
            try
            {
                await _gv.GetAuthenticationBL().AuthenticateAsync(Settings.UserEmail, Settings.UserPass);
                _gv.LoggedUser = await _gv.GetUsersBL().GetRequestUserInBackgroundAsync(ENoInternetConnectionResponse.SILENT);
                Device.BeginInvokeOnMainThread(() =>
                {
                    ShowData();
                });
            }
            catch { }
        }

        private void Gv_ProfileImageChanged(object sender, EventArgs e)
        {
            if(_gv.LoggedUser != null && _gv.LoggedUser.Replicated != null && _gv.LoggedUser.Replicated.PhotoInfo != null && !string.IsNullOrEmpty(_gv.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto))
            {
                // A one-second cache validity makes the image load again from the URL rather than
                // come from a cached copy of the same address.
                ProfilePhoto.Source = new UriImageSource { Uri = new Uri(_gv.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto), CacheValidity = new TimeSpan(0, 0, 1) };
            }
        }

        private void Gv_NameChanged(object sender, EventArgs e)
        {
            // Raised by the shared name-change event while this page is subscribed.
            LabelUsername.Text = _gv.LoggedUser.Name;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TeamLeaderMenuPage", "teamleader");
            // Fills the header again on each appearance, which also re-subscribes the change
            // handlers that OnDisappearing removes.
            if (_gv != null && _gv.LoggedUser != null)
                ShowData();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _gv.ProfileImageChanged -= Gv_ProfileImageChanged;
            _gv.NameChanged -= Gv_NameChanged;
        }
    }
}
