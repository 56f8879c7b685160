/*
 * Lets the user tick which users belong to one schedule and saves the ticks. The constructor
 * starts LoadUsersAsync in the background, which merges all users with the ids already assigned to
 * the schedule into AssignUserViewModel rows and binds them on the main thread. The OK toolbar
 * item runs SaveAssignement, which writes each enabled row back and then closes the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.UserSchedules
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssignUserSchedulePage : ContentPage
    {
        private GlobalVariables _gv;
        private long _scheduleId;
        private List<AssignUserViewModel> _usersVM;

        public AssignUserSchedulePage(long scheduleId, string scheduleName)
        {
            InitializeComponent();
            this._gv = GlobalVariables.Instance;
            _scheduleId = scheduleId;
            this.HeaderTitle.Text = scheduleName;

            InitializeToolBar();

            // Runs on a thread-pool thread, so until the load ends _usersVM is null and OK does
            // nothing.
            Task.Run(async () => { await LoadUsersAsync(); });

        }
        private void InitializeToolBar()
        {
            ToolbarItem tbi = new ToolbarItem(AppResources.Ok, "", SaveAssignement, ToolbarItemOrder.Default, 0);
            this.ToolbarItems.Add(tbi);
        }

        private async Task LoadUsersAsync()
        {
            var users = await _gv.GetUsersBL().GetAllAsync();

            if (users != null)
            {
                // OrderBy on a bool puts false first, so enabled users come before disabled ones:
                // [A disabled, B, C] becomes [B, C, A]. A null result skips sorting and leaves the
                // list empty.
                users = users.OrderBy(o => o.Disabled).ToList();
            }

            var usersassigned = await _gv.GetUserSchedulesBL().GetUsersAssignedToScheduleAsync(_scheduleId);

            if (usersassigned == null)
            {
                usersassigned = new List<long>();
            }

            _usersVM = new List<AssignUserViewModel>();

            if (users != null)
            {
                foreach (var item in users)
                {
                    // IndexOf returns -1 for users not assigned to this schedule.
                    int index = usersassigned.IndexOf(item.Id);

                    var avm = new AssignUserViewModel();
                    avm.Name = item.Name + (item.Disabled ? AppResources.Employee_Disabled : "");
                    avm.UserId = item.Id;
                    avm.Selected = index >= 0;
                    avm.Disabled = item.Disabled;
                    // Disabled rows get a name suffix and are marked not enabled; save skips them,
                    // so their current assignment stays as it is.
                    avm.IsEnabled = !item.Disabled;

                    _usersVM.Add(avm);
                }
            }

            // The load runs off the UI thread, so setting ItemsSource must go back to it.
            Device.BeginInvokeOnMainThread(() => {
                this.UsersList.ItemsSource = _usersVM;
            });
        }

        private async void SaveAssignement()
        {
            if (this._usersVM == null)
            {
                return;
            }

            // Each enabled row gets an assign or unassign call, changed or not, awaited one at a
            // time; the page pops only after the last one.
            foreach (var avm in this._usersVM)
            {
                if (!avm.Disabled)
                {
                    if (avm.Selected)
                    {
                        await _gv.GetUserSchedulesBL().AssignUserToScheduleAsync(avm.UserId, _scheduleId);
                    }
                    else
                    {
                        await _gv.GetUserSchedulesBL().UnassignUserToScheduleAsync(avm.UserId, _scheduleId);
                    }
                }
            }

            await Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("AssignUserSchedulePage", "userschedules");
        }
    }

    public class AssignUserViewModel
    {
        public string Name { get; set; }
        public long UserId { get; set; }
        public bool Selected { get; set; }
        public bool Disabled { get; set; }
        public bool IsEnabled { get; set; }
    }
}
