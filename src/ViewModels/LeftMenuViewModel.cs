/*
 * Drives the side flyout menu of a Xamarin.Forms app. It exposes the logged user's name and photo,
 * a notifications badge, a debug-mode flag and a role-dependent list of menu entries as bindable
 * properties. All of these values are read from the static SessionData, so InitViewModel needs
 * SessionData.LoggedUser to be set before it runs. After construction the view model listens on
 * MessagingCenter: a menu-update message rebuilds everything through InitViewModel, while separate
 * notification, debug-mode and user messages refresh only their own properties. Errors in those
 * handlers and in the notifications command go to the injected MessagingService, with
 * RentariaException kept apart from any other exception.
 */
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.MessageService;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Bindable state for the flyout. Each settable property below stores into its backing field
    /// through SetProperty inherited from BaseViewModel.
    /// </summary>
    public class LeftMenuViewModel : BaseViewModel
    {
        #region Fileds
        /// <summary>
        /// Set once in the constructor. The catch blocks of the notifications command and of the
        /// message handlers await ShowMessageAsync or ShowWarningAsync on it, so those error paths
        /// need a non-null instance.
        /// </summary>
        MessagingService messagingService;
        ImageSource profilePhoto;
        string labelUsername;
        bool debugModeIsVisible;
        bool notificationsIsVisible;
        string notificationsNumberText;
        /// <summary>
        /// Backing field for MenuItems. InitViewModel replaces the whole collection for each role
        /// rather than editing it, apart from the premium entry it inserts for managers.
        /// </summary>
        ObservableCollection<LeftMenuItem> menuItems;
        #endregion

        #region Properties
        public INavigation Navigation { get; set; }
        /// <summary>
        /// Callback supplied by the owning page. ExecuteInAppNotificationsCommand builds the
        /// notifications page and hands it here, so the caller decides how it is shown. It must be
        /// assigned before InAppNotificationsCommand runs, or Invoke throws NullReferenceException,
        /// which the general catch turns into a warning.
        /// </summary>
        public Action<Page> ShowInAppNotifications { get; set; }
        /// <summary>
        /// Set from the logged user's medium-resolution photo value, both in InitViewModel and in
        /// UserUpdate.
        /// </summary>
        public ImageSource ProfilePhoto 
        { 
            get => profilePhoto; 
            set => SetProperty(ref profilePhoto, value); 
        }
        /// <summary>
        /// Header text, refreshed from SessionData.LoggedUser.Name on a full init and on the
        /// user-update message.
        /// </summary>
        public string LabelUsername 
        { 
            get => labelUsername; 
            set => SetProperty(ref labelUsername, value); 
        }
        /// <summary>
        /// Mirrors SessionData.DebugMode and is read again on init and on the debug-mode message.
        /// </summary>
        public bool DebugModeIsVisible 
        { 
            get => debugModeIsVisible; 
            set => SetProperty(ref debugModeIsVisible, value); 
        }
        /// <summary>
        /// True only while the notification count is above zero. A count of 0 hides the badge even
        /// though NotificationsNumberText still holds "0".
        /// </summary>
        public bool NotificationsIsVisible 
        { 
            get => notificationsIsVisible; 
            set => SetProperty(ref notificationsIsVisible, value); 
        }
        /// <summary>
        /// The count rendered with int.ToString, so 12 becomes "12"; no capping or other formatting
        /// is applied.
        /// </summary>
        public string NotificationsNumberText 
        { 
            get => notificationsNumberText; 
            set => SetProperty(ref notificationsNumberText, value); 
        }
        /// <summary>
        /// Entries shown in the flyout. Each one carries an Id, a title, an icon, an optional
        /// premium-star icon, a premium flag and the page type to open.
        /// </summary>
        public ObservableCollection<LeftMenuItem> MenuItems 
        { 
            get => menuItems; 
            set => SetProperty(ref menuItems, value); 
        }
        public Command OnPresentedChangedCommand { get; }
        public Command OnAppearingCommand { get; }
        public Command OnDisappearingCommand { get; }
        /// <summary>
        /// Opens the in-app notifications page through ShowInAppNotifications.
        /// </summary>
        public Command InAppNotificationsCommand { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor only wires commands and message subscriptions and fills no property. The
        /// menu therefore stays empty until InitViewModel is called directly or a
        /// MenuViewFlyout_MenuUpdate message arrives.
        /// </summary>
        public LeftMenuViewModel(MessagingService _messagingService = null)
        {
            //Init Fields
            messagingService = _messagingService;

            //Init Command
            OnPresentedChangedCommand = new Command(async () => await ExecuteOnPresentedChangedCommand());
            // Both commands wrap an async method in an async lambda, so Execute returns at once.
            // Exceptions are handled inside the awaited methods, not by the Command.
            InAppNotificationsCommand = new Command(async () => await ExecuteInAppNotificationsCommand());

            //Mesaging de Menu
            MessagingCenter.Subscribe<Application>(this, "MenuViewFlyout_MenuUpdate", (obj) => { RefreshData(); });

            //Mesaging de notificaciones, modo debug y usuario
            MessagingCenter.Subscribe<object, int>(this, "MenuViewFlyout_NotificationsUpdate", async (obj, notifications) =>
            {
                // The subscription uses sender type object and an int argument, so only messages
                // sent as Send<object, int> under this name reach it. The int is the new badge
                // count.
                await RefreshNotificationsNumber(notifications);
            });

            // Subscribed with sender type object and no argument, so a sender must publish with
            // the same single generic type to be matched.
            MessagingCenter.Subscribe<object>(this, "MenuViewFlyout_DebugModeUpdate", async (obj) =>
            {
                // No payload is passed on; DebugModeUpdate re-reads SessionData.DebugMode, so the
                // sender must update SessionData before sending.
                await DebugModeUpdate();
            });

            MessagingCenter.Subscribe<object>(this, "MenuViewFlyout_UserUpdate", async (obj) =>
            {
                // Works the same way for the header: UserUpdate re-reads name and photo from
                // SessionData.LoggedUser, which must already hold the new values.
                await UserUpdate();
            });
        }

        #endregion
        #region Async
        async Task ExecuteOnPresentedChangedCommand()
        {

        }

        /// <summary>
        /// Creates a new notifications page on every call, passing EDataSource.ReadFromUser to its
        /// constructor, and hands it to the owner's callback.
        /// </summary>
        async Task ExecuteInAppNotificationsCommand()
        {
            try
            {
                var inAppNotificationsView = new InAppNotificationsView(EDataSource.ReadFromUser);
                ShowInAppNotifications.Invoke(inAppNotificationsView);
            }
            catch (RentariaException bex)
            {
                // The RentariaException clause must come before the general Exception clause,
                // because C# rejects the reverse order. A RentariaException is shown as a message,
                // and any other exception falls through to the warning below.
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Handler for MenuViewFlyout_MenuUpdate, which is subscribed with sender type Application.
        /// It reruns InitViewModel and passes any exception on to the caller instead of reporting
        /// it through messagingService as the other handlers do.
        /// </summary>
        void RefreshData()
        {
            try
            {
                InitViewModel();
            }
            catch (RentariaException bex)
            {
                throw bex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds every bindable property from SessionData in a fixed order: badge, debug flag,
        /// header, then the menu for the user's role. A null LoggedUser, Replicated or PhotoInfo
        /// throws NullReferenceException after the earlier properties are already set and before
        /// MenuItems is replaced, so the previous menu stays.
        /// </summary>
        public void InitViewModel()
        {
            #region NOTIFICATIONS
            // For example, a stored count of 3 makes the badge visible with the text "3", while a
            // count of 0 hides it.
            NotificationsIsVisible = SessionData.InAppNotificationsNumber > 0;
            NotificationsNumberText = SessionData.InAppNotificationsNumber.ToString();

            #endregion
            #region DEBUG MODE
            DebugModeIsVisible = SessionData.DebugMode;
            #endregion
            #region HEADER
            // Name and photo are read from the same LoggedUser that the role check below uses.
            LabelUsername = SessionData.LoggedUser.Name;
            // The photo is reached through three nested objects, and UserUpdate uses the same
            // path, so a change to the user model has to be made in both places.
            ProfilePhoto = SessionData.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto;
            #endregion

            #region MENU ITEMS
            //Si Tengo el User Cargado entro a diferentes secciones del menu dependiendo de su rol
            if (SessionData.LoggedUser.Role == ERole.Manager)
            {
                // Manager branch: all 15 entries with Ids 1 to 15 in ascending order. It is the
                // full set from which the other two roles take subsets.
                MenuItems = new ObservableCollection<LeftMenuItem>(new[]
               {
                    //Menu---1--->Dashboard
                    new LeftMenuItem {
                        // Ids are set by hand and shared across roles, so a page keeps the same Id
                        // whatever the role. Only the calendar entry, Id 6, sets ShouldBePremium,
                        // and it gets the premium-star icon only when SessionData.IsPremium is
                        // false.
                        Id = 1,
                        Title = AppResources.Menu_Dashboard,
                        IconSource = "dashboard.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ManagerDashboardView)
                    },
                    //Menu----2--->Empleados
                    new LeftMenuItem {
                        Id = 2,
                        Title = AppResources.Menu_Employees,
                        IconSource = "employee.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(EmployeesZoneView)
                    },
                    //Menu---3----FICHAR
                    new LeftMenuItem {
                        Id = 3,
                        Title = AppResources.Menu_TimeRecord,
                        IconSource = "clock.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(TimeRecordPanelView)
                    },
                    //Menu---4----PIN
                    new LeftMenuItem {
                        Id = 4,
                        Title = AppResources.Menu_Pin,
                        IconSource = "menu_pin.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(PinPageCarouselView)
                    },
                    //Menu---5----MI JORNADA LABORAL
                    new LeftMenuItem {
                        Id = 5,
                        Title = AppResources.Menu_Workdays,
                        IconSource = "list.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(WorkdayListView)
                    },
                    //Menu---6----CALENDARIO
                    new LeftMenuItem {
                        Id = 6,
                        Title = AppResources.Menu_Calendar,
                        IconSource = "menu_calendar.png",
                        PremiumStar = SessionData.IsPremium ? null : "premiumstar_20.png",
                        ShouldBePremium = true,
                        TargetType = typeof(MyCalendarView)
                    },
                    //Menu---7----FILTRO FICHAJES
                    new LeftMenuItem
                    {
                        Id = 7,
                        Title = AppResources.Menu_Search,
                        IconSource = "menu_search.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(FilterTimeRecordView)
                    },
                    //Menu---8----VALIDA
                    new LeftMenuItem
                    {
                        Id = 8,
                        Title = AppResources.Menu_Validate,
                        IconSource = "menu_validate.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(TimeRecordsValidateView)
                    },
                    //Menu---9----INFORMES
                    new LeftMenuItem {
                        Id = 9,
                        Title = AppResources.Menu_Reports,
                        IconSource = "reports.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ReportsView),
                    },
                    //Menu---10----PROCEDURAL
                    new LeftMenuItem
                    {
                        Id = 10,
                        Title = AppResources.Menu_Procedures,
                        IconSource = "menu_procedures.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ProceduresView)
                    },
                    //Menu---11----ORGANIZATION
                    new LeftMenuItem
                    {
                        Id = 11,
                        Title = AppResources.Menu_Enterprise,
                        IconSource = "menu_enterprise.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(EnterpriseView)
                    },
                    //Menu---12---AYUDA
                    new LeftMenuItem {
                        Id = 12,
                        Title = AppResources.Menu_Help,
                        IconSource = "help.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(WebHelpView)
                    },
                    //Menu---13----PERFIL
                    new LeftMenuItem {
                        Id = 13,
                        Title = AppResources.Menu_Profile,
                        IconSource = "profile.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ProfileView)
                    },
                    //Menu---14----WE HEAR YOU
                    new LeftMenuItem {
                        Id = 14,
                        Title = AppResources.Menu_WeHearYou,
                        IconSource = "hear.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(SendMessageToMarketingView)
                    },
                    //Menu---15---SALIR
                    new LeftMenuItem
                    {
                        Id = 15,
                        Title = AppResources.Menu_Logout,
                        IconSource = "logout.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(LoginView)
                    }
                });

                foreach (var item in MenuItems)
                {
                    if (item.Id == 0)
                    {
                        MenuItems.Remove(item);
                    }
                }

                //Si el App es Free le agrego la opción de descubrir premium
                if (!SessionData.IsPremium)
                {
                    // Non-premium managers get an extra Discover Premium entry at index 0, so
                    // their list has 16 entries and starts with Id 0. This entry does not set
                    // ShouldBePremium, and team leaders and employees never get it.
                    MenuItems.Insert(0, new LeftMenuItem
                    {
                        Id = 0,
                        Title = AppResources.Menu_DiscoverPremium,
                        IconSource = "menu_discoverpremium.png",
                        TargetType = typeof(PremiumInfoView),
                        PremiumStar = null
                    });
                }
            }
            else if (SessionData.LoggedUser.Role == ERole.TeamLeader)
            {
                // Team leader branch: 13 entries, the manager list without Id 2 (employees) and Id
                // 11 (enterprise). No Discover Premium entry is added here, even for free
                // accounts.
                MenuItems = new ObservableCollection<LeftMenuItem>(new[]
               {
                    //Menu---1--->Dashboard
                    new LeftMenuItem {
                        // Entries keep the manager Ids, so list positions no longer match Ids; Id
                        // 3, for example, sits at index 1 here.
                        Id = 1,
                        Title = AppResources.Menu_Dashboard,
                        IconSource = "dashboard.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ManagerDashboardView)
                    },
                    //Menu---3----FICHAR
                    new LeftMenuItem {
                        Id = 3,
                        Title = AppResources.Menu_TimeRecord,
                        IconSource = "clock.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(TimeRecordPanelView)
                    },
                    //Menu---4----PIN
                    new LeftMenuItem {
                        Id = 4,
                        Title = AppResources.Menu_Pin,
                        IconSource = "menu_pin.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(PinPageCarouselView)
                    },
                    //Menu---5--MI JORNADA LABORAL
                    new LeftMenuItem {
                        Id = 5,
                        Title = AppResources.Menu_Workdays,
                        IconSource = "list.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(WorkdayListView)
                    },
                    //Menu---6----CALENDARIO
                    new LeftMenuItem {
                        Id = 6,
                        Title = AppResources.Menu_Calendar,
                        IconSource = "menu_calendar.png",
                        PremiumStar = SessionData.IsPremium ? null : "premiumstar_20.png",
                        ShouldBePremium = true,
                        TargetType = typeof(MyCalendarView)
                    },
                    //Menu---7----FILTRO FICHAJES
                    new LeftMenuItem
                    {
                        Id = 7,
                        Title = AppResources.Menu_Search,
                        IconSource = "menu_search.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(FilterTimeRecordView)
                    },
                    //Menu---8----VALIDA
                    new LeftMenuItem
                    {
                        Id = 8,
                        Title = AppResources.Menu_Validate,
                        IconSource = "menu_validate.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(TimeRecordsValidateView)
                    },
                    //Menu---9----INFORMES
                    new LeftMenuItem {
                        Id = 9,
                        Title = AppResources.Menu_Reports,
                        IconSource = "reports.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ReportsView)
                    },
                    //Menu---10----PROCEDURAL
                    new LeftMenuItem
                    {
                        Id = 10,
                        Title = AppResources.Menu_Procedures,
                        IconSource = "menu_procedures.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ProceduresView)
                    },
                    //Menu---12---AYUDA
                    new LeftMenuItem {
                        Id = 12,
                        Title = AppResources.Menu_Help,
                        IconSource = "help.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(WebHelpView)
                    },
                    //Menu---13----PERFIL
                    new LeftMenuItem {
                        Id = 13,
                        Title = AppResources.Menu_Profile,
                        IconSource = "profile.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ProfileView)
                    },
                    //Menu---14----WE HEAR YOU
                    new LeftMenuItem {
                        Id = 14,
                        Title = AppResources.Menu_WeHearYou,
                        IconSource = "hear.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(SendMessageToMarketingView)
                    },
                    //Menu---15---SALIR
                    new LeftMenuItem
                    {
                        Id = 15,
                        Title = AppResources.Menu_Logout,
                        IconSource = "logout.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(LoginView)
                    }
                });
            }
            else if (SessionData.LoggedUser.Role == ERole.Employee)
            {
                // Employee branch: 10 entries with Ids 3, 5, 6, 8, 9, 10, 12, 13, 14 and 15, so
                // there is no dashboard, PIN, search or enterprise page. A role other than the
                // three handled leaves MenuItems as it was before the call.
                MenuItems = new ObservableCollection<LeftMenuItem>(new[]
                {
                    //Menu---3----FICHAR
                    new LeftMenuItem {
                        // The first entry is Id 3, so index 0 holds the time-record page for
                        // employees, where managers and team leaders have the dashboard.
                        Id = 3,
                        Title = AppResources.Menu_TimeRecord,
                        IconSource = "clock.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(TimeRecordPanelView)
                    },
                    //Menu---5--MI JORNADA LABORAL
                    new LeftMenuItem {
                        Id = 5,
                        Title = AppResources.Menu_Workdays,
                        IconSource = "list.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(WorkdayListView)
                    },
                    //Menu---6----CALENDARIO
                    new LeftMenuItem {
                        Id = 6,
                        Title = AppResources.Menu_Calendar,
                        IconSource = "menu_calendar.png",
                        PremiumStar = SessionData.IsPremium ? null : "premiumstar_20.png",
                        ShouldBePremium = true,
                        TargetType = typeof(MyCalendarView)
                    },
                    //Menu---8----VALIDA
                    new LeftMenuItem
                    {
                        Id = 8,
                        Title = AppResources.Menu_Validate,
                        IconSource = "menu_validate.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(TimeRecordsValidateView)
                    },
                    //Menu---9----INFORMES
                    new LeftMenuItem {
                        Id = 9,
                        Title = AppResources.Menu_Reports,
                        IconSource = "reports.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ReportsView)
                    },
                    //Menu---10----PROCEDURAL
                    new LeftMenuItem
                    {
                        Id = 10,
                        Title = AppResources.Menu_Procedures,
                        IconSource = "menu_procedures.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ProceduresView)
                    },
                    //Menu---12----AYUDA
                    new LeftMenuItem {
                        Id = 12,
                        Title = AppResources.Menu_Help,
                        IconSource = "help.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(WebHelpView)
                    },
                    //Menu---13----PERFIL
                    new LeftMenuItem {
                        Id = 13,
                        Title = AppResources.Menu_Profile,
                        IconSource = "profile.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(ProfileView)
                    },
                    //Menu---14----WE HEAR YOU
                    new LeftMenuItem {
                        Id = 14,
                        Title = AppResources.Menu_WeHearYou,
                        IconSource = "hear.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(SendMessageToMarketingView)
                    },
                    //Menu---15----SALIR
                    new LeftMenuItem
                    {
                        Id = 15,
                        Title = AppResources.Menu_Logout,
                        IconSource = "logout.png",
                        PremiumStar = null,
                        ShouldBePremium = false,
                        TargetType = typeof(LoginView)
                    }
                });
            }

            #endregion
        }

        /// <summary>
        /// Handler for the notifications message. It uses the count carried by the message, not
        /// SessionData.InAppNotificationsNumber as InitViewModel does, and it does not write the
        /// count back to SessionData.
        /// </summary>
        async Task RefreshNotificationsNumber(int notifications)
        {
            try
            {
                // For example, a message carrying 5 sets the text to "5" and shows the badge. A
                // message carrying -1 gives "-1" and hides the badge, because only values above
                // zero show it.
                NotificationsNumberText = notifications.ToString();
                NotificationsIsVisible = notifications > 0;
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Re-reads SessionData.DebugMode and ignores the message itself, so the flag has to be
        /// stored in SessionData before the message is sent.
        /// </summary>
        async Task DebugModeUpdate()
        {
            try
            {
                DebugModeIsVisible = SessionData.DebugMode;
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Refreshes only the header and leaves MenuItems alone even if the user's role has
        /// changed; rebuilding the menu needs the menu-update message.
        /// </summary>
        async Task UserUpdate()
        {
            try
            {
                // Both values come from the same LoggedUser. If Name is read but the photo chain
                // hits a null, the name is already updated and the exception goes to the warning
                // path.
                LabelUsername = SessionData.LoggedUser.Name;
                ProfilePhoto = SessionData.LoggedUser.Replicated.PhotoInfo.UrlMediumResPhoto;
            }
            catch (RentariaException bex)
            {
                await messagingService.ShowMessageAsync(bex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }
        #endregion
    }
}
