/*
 * Lets the user pick an employee and a date range, then opens TimeRecordListDetailPage for that
 * pair. Managers and team leaders get a picker that is filled in the background from the users BL.
 * Other roles have the picker hidden and are filtered to themselves. The OK toolbar item runs
 * SaveFilterAsync, which resolves the user id and reads the range from the DateFilter control.
 * Under the Demo product plan it also limits how far back the range may start before it navigates.
 */
using RalleLia.BL;
using RalleLia.ChronosApi;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    public partial class FilterTimeRecordPage : ContentPage
    {
        GlobalVariables _gv;
        /// <summary>
        /// Kept in the same order as the picker items, so a picker index is also an index into this
        /// list.
        /// </summary>
        List<User> _users;

        DateFilter _dateFilter;

        public event EventHandler FilterApplied;
        /// <summary>
        /// Set by SaveFilterAsync; zero means no user could be resolved, and then nothing is
        /// opened.
        /// </summary>
        public long UserId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public FilterTimeRecordPage()
        {
            InitializeComponent();
            InitializeToolBar();

            _gv = GlobalVariables.Instance;

            if (_gv.LoggedUser.Role == ERole.Manager)
            {
                // Runs off the UI thread, and LoadUsersAsync posts its picker changes back to the
                // main thread. Until it finishes the picker is empty, so OK only shows
                // LabelEmptyUser.
                System.Threading.Tasks.Task.Run(async () => await LoadUsersAsync());
            }
            else if (_gv.LoggedUser.Role == ERole.TeamLeader)
            {
                System.Threading.Tasks.Task.Run(async () => await LoadUsersAsync());
            }
            else
            {
                PickerUsers.IsVisible = false;
            }

            CreateDateFilter();
        }

        private void CreateDateFilter()
        {
            // Workdays range, preselected to the current week; GetDates later returns the chosen
            // start and end as a pair.
            _dateFilter = new DateFilter(DateFilter.EFilterType.Workdays, DateFilter.EDefaultSelectedFilter.CurrentWeek);
            StackDateFilter.Children.Add(_dateFilter);
        }

        private async System.Threading.Tasks.Task LoadUsersAsync()
        {
            _users = await _gv.GetUsersBL().GetAllAsync();

            // A null result leaves the picker empty, so SelectedIndex stays -1 and saving is
            // refused.
            if (_users != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    PickerUsers.Items.Clear();

                    // OrderBy is stable and false sorts before true, so active users come first in
                    // their original order and disabled ones follow with a suffix. The sorted list
                    // is reassigned so its indexes still match the picker.
                    _users = _users.OrderBy(o => o.Disabled).ToList();
                    foreach (var user in _users)
                    {
                        if (user.Disabled)
                        {
                            PickerUsers.Items.Add(user.ToString() + AppResources.Employee_Disabled);
                        }
                        else
                        {
                            PickerUsers.Items.Add(user.ToString());
                        }
                    }

                    // Preselects the first user, who is active if any active user exists, so OK
                    // works without touching the picker.
                    PickerUsers.SelectedIndex = 0;
                });
            }
        }

        private void InitializeToolBar()
        {
            var toolbarItemOK = new ToolbarItem("OK", "", SaveFilterAsync);
            ToolbarItems.Add(toolbarItemOK);
        }

        private async void SaveFilterAsync()
        {
            // Reset so that an id from an earlier run can't carry over into this one.
            UserId = 0;

            if (_gv.LoggedUser.Role == ERole.Worker)
            {
                UserId = _gv.LoggedUser.Id;
            }
            else
            {
                // -1 means nothing is selected, for example because the users are not loaded yet.
                var pos = PickerUsers.SelectedIndex;
                if (pos >= 0)
                {
                    LabelEmptyUser.IsVisible = false;
                    var user = _users[pos];
                    UserId = user.Id;
                }
                else
                {
                    LabelEmptyUser.IsVisible = true;
                }
            }

            if (UserId > 0)
            {
                var dates = _dateFilter.GetDates();
                StartDate = dates.Item1;
                EndDate = dates.Item2;

                // The licence is fetched once and cached on the shared GlobalVariables.
                if (_gv.Licence == null)
                {
                    _gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
                }

                if (_gv.Licence.ProductPlan == Pages.InAppPurchase.EProductPlan.Demo)
                {
                    // Demo plans only show the last month. If the range starts two months back, a
                    // manager is offered the premium info page. A manager who declines, like any
                    // other role, gets StartDate moved to exactly one month before the current UTC
                    // time, while EndDate stays as chosen.
                    if (StartDate < DateTime.UtcNow.AddMonths(-1))
                    {
                        if (_gv.LoggedUser.Role == ERole.Manager)
                        {
                            if (await DisplayAlert(AppResources.Alert_Warning, AppResources.FilterTimeRecord_OnlyAvailableInPremium, AppResources.FilterTimeRecord_YesPlease, AppResources.Alert_Cancel))
                            {
                                // Accepting opens only the premium page; no list is shown in this
                                // branch.
                                Navigation.PushAsync(new InAppPurchase.PremiumInfoPage(true));
                            }
                            else
                            {
                                await DisplayAlert(AppResources.Alert_Warning, AppResources.FilterTimeRecord_OnlyShownLastMonth, AppResources.Alert_Ok);
                                StartDate = DateTime.UtcNow.AddMonths(-1);
                                Navigation.PushAsync(new TimeRecordListDetailPage(UserId, StartDate, EndDate));
                            }
                        }
                        else
                        {
                            StartDate = DateTime.UtcNow.AddMonths(-1);
                            Navigation.PushAsync(new TimeRecordListDetailPage(UserId, StartDate, EndDate));
                        }
                    }
                    else
                    {
                        Navigation.PushAsync(new TimeRecordListDetailPage(UserId, StartDate, EndDate));
                    }
                }
                else
                {
                    Navigation.PushAsync(new TimeRecordListDetailPage(UserId, StartDate, EndDate));
                }
            }


        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("FilterTimeRecordPage", "root");
        }
    }
}
