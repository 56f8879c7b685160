/*
 * Drives the procedures menu page, which lists holiday, work-leave and workday-approval entries
 * and opens the one the user picks. Each time the page appears it takes the licence from
 * SessionData or LicencesBL and then builds Items. The two personal entries are always listed. The
 * approval entries appear only for users who approve holiday policies or work leaves, or who are
 * managers, and each carries a badge with its pending count. A pick goes through the SelectedItem
 * setter to ChangeItem, which pushes the page or, on the free plan, a modal premium warning, and
 * then clears the selection. Failures are shown through MessagingService.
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
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;
using System.Collections.ObjectModel;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// Navigation must be set by the page before any pick; WorkLeavesBL, HolidaysBL,
    /// WorkLeavesRequestBL and TimeRecordsBL are used only while InitializeScreen builds the menu.
    /// </summary>
    public class ProceduresViewModel : BaseViewModel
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
        /// TimeRecordsBL instance
        /// </summary>
        private TimeRecordsBL timeRecordsBL;

        /// <summary>
        /// HolidaysBL instance
        /// </summary>
        private HolidaysBL holidaysBL;

        /// <summary>
        /// WorkLeavesRequestBL instance
        /// </summary>
        private WorkLeavesRequestBL workLeavesRequestBL;

        /// <summary>
        /// WorkLeavesBL instance
        /// </summary>
        private WorkLeavesBL workLeavesBL;

        /// <summary>
        /// Holds information about licence
        /// </summary>
        private Licence _licence;

        /// <summary>
        /// The items
        /// </summary>
        private ObservableCollection<ListElementProcedures> items;

        /// <summary>
        /// Selected item
        /// </summary>
        private ListElementProcedures selectedItem;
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
        public ObservableCollection<ListElementProcedures> Items { get => items; set => SetProperty(ref items, value); }

        /// <summary>
        /// Gets or sets the selected item
        /// </summary>
        /// <value>The selected item.</value>
        public ListElementProcedures SelectedItem
        {
            get => selectedItem;
            set
            {
                SetProperty(ref selectedItem, value);
                // Also runs when ChangeItem's finally block resets the selection to null; that
                // nested call returns at the null check.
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
        /// Every dependency is optional and is stored as passed; each one is first used when its
        /// method runs during loading or navigation.
        /// </summary>
        public ProceduresViewModel(MessagingService _messagingService = null,
                                    LicencesBL _licencesBL = null,
                                    TimeRecordsBL _timeRecordsBL = null,
                                    HolidaysBL _holidaysBL = null,
                                    WorkLeavesRequestBL _workLeavesRequestBL = null,
                                    WorkLeavesBL _workLeavesBL = null)
        {
            messagingService = _messagingService;
            holidaysBL = _holidaysBL;
            licencesBL = _licencesBL;
            timeRecordsBL = _timeRecordsBL;
            workLeavesRequestBL = _workLeavesRequestBL;
            workLeavesBL = _workLeavesBL;

            Title = AppResources.PauseOptions_Title;

            #region Set commands
            OnAppearingCommand = new Command(async () =>
                                             await ExecuteOnAppearingCommand());

            OnDisappearingCommand = new Command(() =>
                                                ExecuteOnDisappearingCommand());
            #endregion

            // This assignment overwrites the one above, so the page shows the enterprise title.
            Title = AppResources.EnterprisePage_Title;
        }

        /// <summary>
        /// Both catch clauses rethrow, so licence or menu-building failures reach
        /// ExecuteOnAppearingCommand, which shows them.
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
        /// async void because the property setter cannot await; this is where navigation errors are
        /// turned into a message for RentariaException or a warning for anything else.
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
                // The loading dialog covers the push and is disposed before finally clears the
                // selection; an option with no case pushes nothing.
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true, null))
                {
                    // Depending on the option selected we go up to another page
                    switch (SelectedItem.ProceduresOption)
                    {
                        // ApprovedWorkdays has no plan gate; InitializeScreen lists it only for
                        // managers.
                        case EProceduresOption.ApprovedWorkdays:
                            var timestampApprove = new WorkdaysPendingRequestListView();
                            await Navigation.PushAsync(timestampApprove);
                            break;
                        case EProceduresOption.MyHolidays:
                            // On CHRONOS_FREE the premium warning opens instead; MyWorkLeaves,
                            // ApproveDenyHolidays and ManageWorkLeaves use the same gate.
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                var holidaysView = new HolidaysRequestListView();
                                await Navigation.PushAsync(holidaysView);
                            }
                            break;
                        case EProceduresOption.ApproveDenyHolidays:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                var managemantView = new HolidaysApprovalsListView();
                                await Navigation.PushAsync(managemantView);
                            }
                            break;
                        case EProceduresOption.MyWorkLeaves:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                var workleavesView = new WorkLeavesRequestListView();
                                await Navigation.PushAsync(workleavesView);
                            }
                            break;
                        case EProceduresOption.ManageWorkLeaves:
                            if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                                await ShowPremiumInfo();
                            else
                            {
                                var manageview = new WorkLeavesRequestManageListView();
                                await Navigation.PushAsync(manageview);
                            }
                            break;
                    }
                }
            }
            catch (RentariaException ex)
            {
                // Both catch clauses rethrow so that OnChangeItem can display the error once
                // finally has reset the selection.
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
        /// Pushes the premium warning modally on the page's Navigation and rethrows any failure to
        /// ChangeItem.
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
        /// Uses the cached SessionData licence and fetches through LicencesBL only when none is
        /// cached; a null result leaves Items unchanged.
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

            // Awaited because building this menu calls services for approver status and badge
            // counts.
            await InitializeScreen(_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM);
        }

        /// <summary>
        /// Assigns an empty ObservableCollection first, which empties the bound list at once; each
        /// Add below then raises a collection change, so entries appear as the service calls
        /// finish.
        /// </summary>
        async Task InitializeScreen(bool userHasPremiumLicence)
        {
            Items = new ObservableCollection<ListElementProcedures>();

            // Workleaves / holidays badges
            var holidaysWorkLeavesBadges = new HolidaysWorkleavesBadges();

            // Work-leave approver status, together with the holiday policies below, decides
            // whether badge counts are fetched.
            var isApproverForWorkLeaves = await workLeavesBL.IsApproverForWorkLeaves();

            // Holiday policies for which the logged-in user is the approver; a null or empty
            // result means there is no ApproveDenyHolidays entry.
            var holidaysPolicies = await holidaysBL.GetAllPoliciesByApproverAsync(SessionData.LoggedUser.Id);

            // Counts are fetched only for approvers; otherwise the default-constructed badges
            // object above supplies the totals.
            if (isApproverForWorkLeaves || (holidaysPolicies != null && holidaysPolicies.Count > 0))
                holidaysWorkLeavesBadges = await workLeavesRequestBL.GetHolidaysWorkleavesBadgesAsync();
            
            // The personal entries are always listed and never carry a badge.
            Items.Add(new ListElementProcedures()
            {
                ProceduresOption = EProceduresOption.MyHolidays,
                ImageSource = "myholidays.png",
                Name = AppResources.ProceduresPage_MenuMyHolidaysTitle,
                Description = AppResources.ProceduresPage_MenuMyHolidaysDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png",
                BadgeVisible = false,
                BadgeText = ""
            });
            Items.Add(new ListElementProcedures()
            {
                ProceduresOption = EProceduresOption.MyWorkLeaves,
                ImageSource = "workleaves.png",
                Name = AppResources.ProceduresPage_MenuMyWorkLeavesTitle,
                Description = AppResources.ProceduresPage_MenuMyWorkLeavesDescription,
                PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png",
                BadgeVisible = false,
                BadgeText = ""
            });

            // The badge shows only a positive count: TotalHolidays 3 gives BadgeText "3" and a
            // visible badge, while 0 gives an empty, hidden badge.
            if (holidaysPolicies != null && holidaysPolicies.Count > 0)
                Items.Add(new ListElementProcedures()
                {
                    ProceduresOption = EProceduresOption.ApproveDenyHolidays,
                    ImageSource = "manageholidays.png",
                    Name = AppResources.ProceduresPage_MenuApproveDenyHolidaysTitle,
                    Description = AppResources.ProceduresPage_MenuApproveDenyHolidaysDescription,
                    PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png",
                    BadgeText = holidaysWorkLeavesBadges.TotalHolidays > 0 ? holidaysWorkLeavesBadges.TotalHolidays.ToString() : "",
                    BadgeVisible = holidaysWorkLeavesBadges.TotalHolidays > 0
                });
            // Calls the service again instead of reusing isApproverForWorkLeaves; this second
            // answer alone decides whether ManageWorkLeaves is listed.
            if (await workLeavesBL.IsApproverForWorkLeaves())
                Items.Add(new ListElementProcedures()
                {
                    ProceduresOption = EProceduresOption.ManageWorkLeaves,
                    ImageSource = "manageworkleaves.png",
                    Name = AppResources.ProceduresPage_MenuManageWorkLeavesTitle,
                    Description = AppResources.ProceduresPage_MenuManageWorkLeavesDescription,
                    PremiumStar = userHasPremiumLicence ? null : "premiumstar_20.png",
                    BadgeText = holidaysWorkLeavesBadges.TotalWorkleaves > 0 ? holidaysWorkLeavesBadges.TotalWorkleaves.ToString() : "",
                    BadgeVisible = holidaysWorkLeavesBadges.TotalWorkleaves > 0
                });
            // Only managers get the workday approval entry, which has no star and takes its badge
            // from its own count.
            if (SessionData.LoggedUser.Role == ERole.Manager)
            {
                // For example, 5 pending requests give BadgeText "5" with the badge shown, and 0
                // gives an empty, hidden badge.
                var numberPendingRequestsByCustomer = await timeRecordsBL.GetNumberPendingRequestsByCustomerAsync();
                Items.Add(new ListElementProcedures()
                {
                    ProceduresOption = EProceduresOption.ApprovedWorkdays,
                    ImageSource = "workdaysapproved.png",
                    Name = AppResources.ProceduresPage_MenuApprovedWorkdaysTitle,
                    Description = AppResources.ProceduresPage_MenuApprovedWorkdaysDescription,
                    PremiumStar = null,
                    BadgeText = numberPendingRequestsByCustomer > 0 ? numberPendingRequestsByCustomer.ToString() : "",
                    BadgeVisible = numberPendingRequestsByCustomer > 0
                });
            }
        }

        /// <summary>
        /// Unlike the enterprise page, LoadInit is awaited directly rather than through Task.Run;
        /// it runs on every appearance, so badge counts are refreshed each time.
        /// </summary>
        private async Task ExecuteOnAppearingCommand()
        {
            try
            {
                using (UserDialogs.Instance.Loading(AppResources.Loading, null, null, true, null))
                {
                    await LoadInit();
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
    /// Row model for one procedures entry: the enterprise row fields plus a badge for pending
    /// counts.
    /// </summary>
    public class ListElementProcedures
    {
        public EProceduresOption ProceduresOption { get; set; }
        public string ImageSource { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string PremiumStar { get; set; }
        /// <summary>
        /// Empty whenever the badge is hidden.
        /// </summary>
        public string BadgeText { get; set; }
        /// <summary>
        /// True only when the related pending count is above zero.
        /// </summary>
        public bool BadgeVisible { get; set; }
    }
}
