/*
 * Backs a calendar's user filter. FilterUsersCommand sends the current UsersList under the
 * MultiSelectUsersList message and opens MultiSelectUsersPage modally. The chosen list comes back
 * through the UsersList message subscribed in the constructor. Navigation must be set before the
 * command runs.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Pages.MultiSelectPages;
using Plugin.Geolocator.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Maps;

namespace RalleLia.ViewModels.Calendar
{
    public class MyCalendarViewModel : BaseViewModel
    {
        GlobalVariables gv;

        /// <summary>
        /// Guards the command against re-entry while a run is in progress.
        /// </summary>
        public bool FilterEnabled
        {
            get => filterEnabled;
            set => SetProperty(ref filterEnabled, value);
        }
        bool filterEnabled = true;

        public INavigation Navigation { get; set; }

        public Command FilterUsersCommand { get; }
        public List<MultiSelectUserItem> UsersList
        {
            get => usersList;
            set => SetProperty(ref usersList, value);
        }
        List<MultiSelectUserItem> usersList = new List<MultiSelectUserItem>();

        public MyCalendarViewModel()
        {            
            IsBusy= true;
            FilterUsersCommand = new Command(async () => await ExecuteFilterUsersCommand());

            MessagingCenter.Subscribe<object, List<MultiSelectUserItem>>(this, "UsersList", (sender, args) =>
            {
                UsersList = args;
            });

            gv = GlobalVariables.Instance;

            IsBusy = false;
        }

        private async Task ExecuteFilterUsersCommand()
        {
            if (!FilterEnabled)
                return;
            
            FilterEnabled = false;

            // The licence is fetched once and cached on GlobalVariables for later runs.
            if (gv.Licence == null)
                gv.Licence = await gv.GetLicenceBL().GetLicenceAsync();

            // A not_contracted plan stops here without opening the filter page.
            if(gv.Licence.ProductPlan == TenantProductPlan.not_contracted)
			{
                return;
            }

            IsBusy = true;

            // The page is constructed before the list is sent, so a subscription made during its
            // construction receives it.
            MultiSelectUsersPage page = new MultiSelectUsersPage();
            MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "MultiSelectUsersList", UsersList);
            await Navigation.PushModalAsync(page);

            IsBusy = false;

            FilterEnabled = true;
        }

    }
}
