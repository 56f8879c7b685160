/*
 * Builds the procedures menu for the logged user and routes taps on its entries to the workday
 * approval and holiday pages. The licence is taken from GlobalVariables, or fetched if absent, on
 * a background task. Once it is known, the list is built on the main thread. BuildList picks the
 * entries from the user's role and from whether any holiday policy names the user as approver, and
 * fills the pending-request badge for managers. On the free plan, holiday entries open a premium
 * dialog instead of their page. Pull-to-refresh rebuilds the list from the same licence.
 */
namespace RalleLia.Pages.Procedures
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    using RalleLia.BL;
    using RalleLia.ChronosApi.Models;
    using RalleLia.Models;
    using RalleLia.Models.Enums;
    using RalleLia.ChronosApi.Models.ExceptionInfo;
    using RalleLia.Components;
    using RalleLia.Pages.BaseClocking;
    using RalleLia.Pages.Workdays;
    using RalleLia.Pages.HolidaysRequests;
    using RalleLia.Pages.InAppPurchase;


    public partial class ProceduresPage : ContentPage
    {
        /// <summary>
        /// Set once by GetLicenceInfoAsync, then read by pull-to-refresh and by tap handling to
        /// decide by plan.
        /// </summary>
        private Licence _licence;
        private int numberpendingrequest;
        /// <summary>
        /// Entries of the menu most recently built; GetNumberPendingRequestAsync edits its workday
        /// entry in place.
        /// </summary>
        List<ListElement> list;
        private GlobalVariables _gv;
        private ListElement _optionApprovedWorkdays;
        private ListElement _optionMyHolidays;
        private ListElement _optionApproveDenyHolidays;
        /// <summary>
        /// Cell currently highlighted by ViewCell_Tapped, kept so its background can be cleared
        /// when another cell is tapped.
        /// </summary>
        private ViewCell lastCell;
        /// <summary>
        /// Result of the last IsUserApproverAsync call; BuildList reads it right after awaiting
        /// that call.
        /// </summary>
        private bool IsUserApprover;

        public ProceduresPage()
        {
            this.InitializeComponent();
            _gv = GlobalVariables.Instance;
            IsUserApprover = false;

            ProceduresOptionList.IsPullToRefreshEnabled = true;
            ProceduresOptionList.RefreshCommand = new Command(async () => {
                ProceduresOptionList.IsRefreshing = true;
                // Rebuilds with the plan already held in _licence; no new licence is fetched on
                // refresh.
                await RefreshList(_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM);
                ProceduresOptionList.IsRefreshing = false;
            });

            // The licence lookup may await a business-layer call, so it runs off the UI thread;
            // the screen is built only if it ends with a non-null licence.
            Task.Run(async () => {
                await GetLicenceInfoAsync();
            });
        }

        private async Task GetLicenceInfoAsync()
        {
            if (_gv.Licence == null)
            {
                _licence = await _gv.GetLicenceBL().GetLicenceAsync();
            }
            else
            {
                _licence = _gv.Licence;
            }

            if (_licence != null)
            {
                // Marshalled to the main thread because this continuation runs on the background
                // task and InitializeScreen touches the list view.
                Device.BeginInvokeOnMainThread(() => {
                    InitializeScreen(_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM);
                });
            }
        }

        private async void InitializeScreen(bool userHasPremiumLicence)
        {
            ProceduresOptionList.ItemsSource = await BuildList(userHasPremiumLicence);
            // Subscribed only here, once; RefreshList replaces ItemsSource without touching the
            // handler, so a tap is not handled twice.
            ProceduresOptionList.ItemTapped += HandleItemSelected;
        }

        private async Task<List<ListElement>> BuildList(bool userHasPremiumLicence)
        {
            // BadgeText starts empty; GetNumberPendingRequestAsync later sets the count, or hides
            // the badge when there is none.
            _optionApprovedWorkdays = new ListElement()
            {
                ProceduresOption = EProceduresOption.ApprovedWorkdays,
                ImageSource = "workdaysapproved.png",
                Name = RalleLia.Resources.AppResources.ProceduresPage_MenuApprovedWorkdaysTitle,
                Description = RalleLia.Resources.AppResources.ProceduresPage_MenuApprovedWorkdaysDescription,
                IsPremiumStarVisible = false,
                BadgeVisible = true,
                BadgeText = ""
            };

            // Both holiday entries show the premium star whenever the plan is not premium.
            _optionMyHolidays = new ListElement()
            {
                ProceduresOption = EProceduresOption.MyHolidays,
                ImageSource = "myholidays.png",
                Name = RalleLia.Resources.AppResources.ProceduresPage_MenuMyHolidaysTitle,
                Description = RalleLia.Resources.AppResources.ProceduresPage_MenuMyHolidaysDescription,
                IsPremiumStarVisible = !userHasPremiumLicence,
                BadgeVisible = false
            };

            _optionApproveDenyHolidays = new ListElement()
            {
                ProceduresOption = EProceduresOption.ApproveDenyHolidays,
                ImageSource = "holidaysapproved.png",
                Name = RalleLia.Resources.AppResources.ProceduresPage_MenuApproveDenyHolidaysTitle,
                Description = RalleLia.Resources.AppResources.ProceduresPage_MenuApproveDenyHolidaysDescription,
                IsPremiumStarVisible = !userHasPremiumLicence,
                BadgeVisible = false
            };

            // Entry order: workday approvals for managers, then holiday approvals for approvers,
            // then My Holidays for every user. A manager who approves no policy thus sees two
            // entries, a plain approver two, anyone else one.
            list = new List<ListElement>();

            if (_gv.LoggedUser.Role == ERole.Manager)
            {
                list.Add(_optionApprovedWorkdays);
                // Called after the workday entry is added, because the badge update looks that
                // entry up in list.
                await GetNumberPendingRequestAsync();
            }

            await IsUserApproverAsync();

            if (IsUserApprover)
            {
                list.Add(_optionApproveDenyHolidays);
            }

            list.Add(_optionMyHolidays);

            return list;
        }

        private async Task RefreshList(bool userHasPremiumLicence)
        {
            ProceduresOptionList.ItemsSource = await BuildList(userHasPremiumLicence);
        }

        private async Task IsUserApproverAsync()
        {
            // The user counts as approver when at least one holidays policy is returned for their
            // id; a null or empty result counts as not.
            List<HolidaysPolicy> data = await _gv.GetHolidaysBL().GetAllPoliciesByApproverAsync(_gv.LoggedUser.Id);

            if (data == null || data.Count == 0)
            {
                IsUserApprover = false;
            }
            else
            {
                IsUserApprover = true;
            }
        }

        private async Task ShowPremiumInfo()
        {
            // The analytics event is logged for managers only, but every user still sees the
            // dialog.
            if (_gv.LoggedUser.Role == ERole.Manager)
            {
                _gv.FirebaseAnalytics.LogEvent("premium_holidays", new Analytics.FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _gv.Licence).Params, "ProceduresPage", "procedures");
            }

            PremiumWarningDialogPage page = new PremiumWarningDialogPage();
            Navigation.PushModalAsync(page);
            // The handler is attached after the push; it opens the premium info page when the
            // dialog raises the event.
            page.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
        }

        private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
        {
            PremiumInfoPage page = new PremiumInfoPage(true);
            Navigation.PushAsync(page);
        }

        async void HandleItemSelected(object sender, ItemTappedEventArgs e)
        {
            // Items are ListElement values, so the cast unboxes a copy of the tapped entry.
            var itemSelected = (ListElement)e.Item;
            switch (itemSelected.ProceduresOption)
            {
                case EProceduresOption.ApprovedWorkdays:

                    WorkdaysPendingRequestListPage workdaysPage = new WorkdaysPendingRequestListPage();
                    await Navigation.PushAsync(workdaysPage);
                    break;

                case EProceduresOption.MyHolidays:
                    // Only the free plan is redirected to the premium dialog; any other plan opens
                    // the page directly.
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        HolidaysRequestListPage myHolidaysPage = new HolidaysRequestListPage();
                        await Navigation.PushAsync(myHolidaysPage);
                    }
                    break;

                case EProceduresOption.ApproveDenyHolidays:
                    if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        await ShowPremiumInfo();
                    }
                    else
                    {
                        HolidaysApprovalsListPage holidaysApprovalsPage = new HolidaysApprovalsListPage();
                        await Navigation.PushAsync(holidaysApprovalsPage);
                    }
                    break;
            }
        }


        async Task GetNumberPendingRequestAsync()
        {
            // Awaited inside BuildList, so the list is returned only after the count is known; the
            // badge edit itself is queued to the main thread.
            numberpendingrequest = await _gv.GetTimeRecordBL().GetNumberPendingRequestsByCustomerAsync();

            Device.BeginInvokeOnMainThread(() =>
            {
                // ListElement is a struct, so item is a copy and changes to it do not reach the
                // list until the write-back below. Example: a count of 3 sets BadgeText to "3" and
                // shows the badge, while a count of 0 hides it.
                ListElement item = list.FirstOrDefault(e => e.ProceduresOption == EProceduresOption.ApprovedWorkdays);

                if (numberpendingrequest > 0)
                {
                    item.BadgeText = numberpendingrequest.ToString();
                    item.BadgeVisible = true;
                }
                else
                {
                    item.BadgeVisible = false;
                }

                // Stores the modified copy back at the index of the workday entry.
                list[list.FindIndex(f => f.ProceduresOption == EProceduresOption.ApprovedWorkdays)] = item;
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ProceduresPage", "procedures");
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            // Clears the previous highlight so that at most one cell is coloured at a time.
            if (lastCell != null)
                lastCell.View.BackgroundColor = Color.Transparent;
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                // A dynamic resource is used, so the colour follows whatever ListViewSelectedColor
                // currently holds in the resources.
                viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }
    }

    /// <summary>
    /// Value type holding one menu row's option, texts and badge state; being a struct, every read
    /// from the list yields a copy.
    /// </summary>
    struct ListElement
    {
        public EProceduresOption ProceduresOption { get; set; }
        public string ImageSource { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPremiumStarVisible { get; set; }
        public string BadgeText { get; set; }
        public bool BadgeVisible { get; set; }
    }
}
