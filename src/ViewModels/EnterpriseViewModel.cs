/*
 * Drives the enterprise menu page: each time the page appears it obtains the session's licence and
 * builds eight menu entries, and when the user picks an entry it pushes the matching page or, on
 * the free plan, a modal premium warning. The licence flows from SessionData or LicencesBL into
 * _licence, which InitializeScreen reads to place the premium stars and ChangeItem reads again to
 * gate navigation. A pick arrives through the SelectedItem setter, which starts navigation without
 * awaiting it; the selection is then reset to null so the same entry can be picked again. Load and
 * navigation errors are shown through MessagingService instead of reaching the view.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using RalleLia.MessageService;
using RalleLia.BL;
using RalleLia.Resources;
using RalleLia.Exceptions;
using RalleLia.Views;
using System.Collections.Generic;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Navigation must be assigned by the page before any entry is picked, because ChangeItem and
    /// ShowPremiumInfo push through it.
    /// </summary>
    public class EnterpriseViewModel : BaseViewModel
    {
        #region Private properties
        /// <summary>
        /// MessagingService instance
        /// </summary>
        private MessagingService messagingService;

        /// <summary>
        /// LicencesBL instance
        /// </summary>
        private LicencesBL licencesBL;

        /// <summary>
        /// Holds information about licence
        /// </summary>
        private Licence _licence;

        /// <summary>
        /// The items
        /// </summary>
        private List<ListElementEnterprise> items;

        /// <summary>
        /// Selected item
        /// </summary>
        private ListElementEnterprise selectedItem;
        #endregion

        #region Public properties
        /// <summary>
        /// Navigation instance injected by Xamarin Forms
        /// </summary>
        public INavigation Navigation { get; set; }

        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public List<ListElementEnterprise> Items { get => items; set => SetProperty(ref items, value); }

        /// <summary>
        /// Gets or sets the selected item
        /// </summary>
        /// <value>The selected item.</value>
        public ListElementEnterprise SelectedItem
        {
            get => selectedItem;
            set
            {
                SetProperty(ref selectedItem, value);
                // Runs on every assignment, including the reset to null in ChangeItem's finally
                // block; that nested call stops at ChangeItem's null check, so the reset does not
                // loop.
                OnChangeItem();
            }
        }
        #endregion

        #region Commands
        /// <summary>
        /// Gets the on appearing command.
        /// </summary>
        /// <value>The on appearing command.</value>
        public Command OnAppearingCommand { get; }

        /// <summary>
        /// Gets the on disappearing command.
        /// </summary>
        /// <value>The on disappearing command.</value>
        public Command OnDisappearingCommand { get; }
        #endregion

        /// <summary>
        /// Both dependencies default to null and are stored as passed; LicencesBL is used only when
        /// SessionData holds no licence, and MessagingService only when loading or navigation
        /// fails.
        /// </summary>
        public EnterpriseViewModel(MessagingService _messagingService = null,
                                    LicencesBL _licencesBL = null)
        {
            licencesBL = _licencesBL;
            messagingService = _messagingService;

            Title = AppResources.PauseOptions_Title;

            #region Set commands
            // Command does not await the async lambda, so every exception has to be handled inside
            // ExecuteOnAppearingCommand.
            OnAppearingCommand = new Command(async () =>
                                             await ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() =>
                                                ExecuteOnDisappearingCommand());
            #endregion

            // This assignment overwrites the one above, so the page ends up with the enterprise
            // title.
            Title = AppResources.EnterprisePage_Title;                        
        }

        /// <summary>
        /// Only delegates to GetLicenceInfoAsync; both catch clauses rethrow, so any failure
        /// reaches the handlers in ExecuteOnAppearingCommand.
        /// </summary>
        async Task LoadInit()
        {
            try
            {
                // Get licence info
                await GetLicenceInfoAsync();
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// async void because a property setter cannot await; this is where navigation errors
        /// become messages: RentariaException is shown as a message and any other exception as a
        /// warning.
        /// </summary>
        private async void OnChangeItem()
        {
            try
            {
                await ChangeItem();
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }

        /// <summary>
        /// Changes the item.
        /// </summary>
        /// <returns>The item.</returns>
        async Task ChangeItem()
        {                        
            // If there is no item selected we return
            if (SelectedItem == null)
                return;

            try
            {
                // The loading dialog stays up while the page is pushed and is disposed when the
                // using block ends, before finally clears the selection.
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true, null))
                {
                    // An option with no case falls through the switch with no navigation, and the
                    // selection is still reset.
                    ContentPage view = null;

                    // Depending on the option selected we go up to another page
                    switch (SelectedItem.EnterpriseOption)
                    {
                        // Employees is open on every plan, so it is pushed with no licence check.
                        case EEnterpriseOption.Employees:
                            await Navigation.PushAsync(new EmployeesZoneView());
                            break;
                        case EEnterpriseOption.Customers:
                            // On CHRONOS_FREE the entry opens the premium warning instead of its
                            // page; any other plan value goes on to the customer selector.
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                // Opens the customer selector for SessionData.LoggedUser in UPDATE
                                // mode.
                                view = new MyCustomersSelectView(SessionData.LoggedUser, EOperationType.UPDATE);
                                await Navigation.PushAsync(view);
                            }
                            break;
                        case EEnterpriseOption.Projects:
                            // Same free-plan gate as Customers; the Schedules, HolidaysPolicies,
                            // WorkCalendars and WorkLeaves branches below repeat it with their own
                            // pages.
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                view = new ProjectsListView();
                                await Navigation.PushAsync(view);
                            }
                            break;
                        case EEnterpriseOption.Licences:
                            // Licences is never blocked: the free plan gets FreeAccountView and
                            // every other plan gets PremiumAccountView.
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await Navigation.PushAsync(new FreeAccountView());
                            else
                                await Navigation.PushAsync(new PremiumAccountView());
                            break;
                        case EEnterpriseOption.Schedules:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                view = new UserSchedulesView();
                                await Navigation.PushAsync(view);
                            }
                            break;
                        case EEnterpriseOption.HolidaysPolicies:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                view = new HolidaysPoliciesListView();
                                await Navigation.PushAsync(view);
                            }
                            break;
                        case EEnterpriseOption.WorkCalendars:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                view = new WorkCalendarListView();
                                await Navigation.PushAsync(view);
                            }
                            break;
                        case EEnterpriseOption.WorkLeaves:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                view = new WorkLeavesListView();
                                await Navigation.PushAsync(view);
                            }
                            break;
                    }
                }
            }
            catch (RentariaException ex)
            {
                // Both catch clauses rethrow so that OnChangeItem shows the error; finally still
                // runs first and clears the selection.
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Reset item
                SelectedItem = null;
            }
        }
        
        /// <summary>
        /// Pushes the premium warning as a modal page on the same Navigation; any exception is
        /// rethrown to ChangeItem.
        /// </summary>
        async Task ShowPremiumInfo()
        {
            try
            {
                var pageShow = new PremiumWarningDialogView();

                await Navigation.PushModalAsync(pageShow);
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the licence cached in SessionData and calls LicencesBL only when none is cached;
        /// the fetched value is not stored back into SessionData here. If both give null, _licence
        /// becomes null and Items keeps whatever it held before.
        /// </summary>
        async Task GetLicenceInfoAsync()
        {
            if (SessionData.Licence == null)
                _licence = await licencesBL.GetLicenceAsync();
            else
                _licence = SessionData.Licence;

            // If we have not obtained license information, we do not initialize screen
            if (_licence == null)
                return;

            // The star depends on equality with CHRONOS_PREMIUM, while ChangeItem gates on
            // equality with CHRONOS_FREE; a plan that is neither gets the star but still opens the
            // pages.
            InitializeScreen(_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM);
        }

        /// <summary>
        /// Assigns a new list to Items and then fills that same list, in the order below, with one
        /// entry per EEnterpriseOption that ChangeItem handles.
        /// </summary>
        void InitializeScreen(bool userHasPremiumLicence)
        {
            Items = new List<ListElementEnterprise>();
            // Employees never gets a star, which matches its ungated branch in ChangeItem.
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.Employees,
                ImageSource = "employee.png",
                Name = AppResources.EnterprisePage_MenuUsersTitle,
                Description = AppResources.EnterprisePage_MenuUsersDescription,
                PremiumStar = null
            });
            // PremiumStar holds an image file name, or null for no star; for example, with
            // userHasPremiumLicence false this entry gets premiumstar_20.png.
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.Customers,
                ImageSource = "customer60.png",
                Name = AppResources.EnterprisePage_MenuCustomersTitle,
                Description = AppResources.EnterprisePage_MenuCustomersDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png"
            });
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.Projects,
                ImageSource = "projects60.png",
                Name = AppResources.EnterprisePage_MenuProjectsTitle,
                Description = AppResources.EnterprisePage_MenuProjectsDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png"
            });
            // Licences has no star either, because its branch in ChangeItem is open on every plan.
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.Licences,
                ImageSource = "settings.png",
                Name = AppResources.EnterprisePage_MenuLicencesTitle,
                Description = AppResources.EnterprisePage_MenuLicencesDescription,
                PremiumStar = null
            });
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.Schedules,
                ImageSource = "menu_schedules.png",
                Name = AppResources.EnterprisePage_MenuSchedulesTitle,
                Description = AppResources.EnterprisePage_MenuSchedulesDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png"
            });
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.HolidaysPolicies,
                ImageSource = "holidayspolicy.png",
                Name = AppResources.EnterprisePage_MenuHolidaysPoliciesTitle,
                Description = AppResources.EnterprisePage_MenuHolidaysPoliciesDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png"
            });
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.WorkCalendars,
                ImageSource = "workcalendar.png",
                Name = AppResources.EnterprisePage_MenuWorkCalendarsTitle,
                Description = AppResources.EnterprisePage_MenuWorkCalendarsDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png"
            });
            Items.Add(new ListElementEnterprise()
            {
                EnterpriseOption = EEnterpriseOption.WorkLeaves,
                ImageSource = "workleaves.png",
                Name = AppResources.EnterprisePage_MenuWorkLeavesTitle,
                Description = AppResources.EnterprisePage_MenuWorkLeavesDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png"
            });
        }

        /// <summary>
        /// Runs LoadInit on a thread-pool thread through Task.Run while the loading dialog is
        /// shown; exceptions thrown there come back through the awaited task into the catches
        /// below. It runs on every appearance, so returning to the page reloads the licence and
        /// rebuilds the menu.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true, null))
                {
                    await Task.Run(async () => await LoadInit());
                }
            }
            catch (RentariaException ex)
            {
                await messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await messagingService.ShowWarningAsync(ex);
            }
        }
        /// <summary>
        /// Bound to OnDisappearingCommand; it has no body.
        /// </summary>
        private void ExecuteOnDisappearingCommand()
        {
        }
    }

    /// <summary>
    /// Row model for one enterprise menu entry, with plain properties and no change notification;
    /// InitializeScreen rebuilds the whole list instead of editing rows.
    /// </summary>
    public class ListElementEnterprise
    {
        /// <summary>
        /// The key ChangeItem switches on to choose the destination page.
        /// </summary>
        public EEnterpriseOption EnterpriseOption { get; set; }
        public string ImageSource { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Star image file name, or null for entries that are open on the free plan.
        /// </summary>
        public string PremiumStar { get; set; }
    }
}
