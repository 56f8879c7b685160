using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RalleLia.BL;
using RalleLia.Exceptions;
using RalleLia.Helpers;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using RalleLia.Views;
using Xamarin.Forms;

namespace RalleLia.ViewModels
{
    /// <summary>
    /// This class is the ViewModel of MyCalendar page
    /// </summary>
    public class MyCalendarViewModel : BaseViewModel
    {
        #region Attributes

        private MessageService.MessagingService messagingService;
        private LicencesBL licencesBL;

        private bool filterEnabled = true;   // For prevent the double click on evenTapped event - Its value will be replaced several times while running the app
        private List<MultiSelectUserItem> usersList = new List<MultiSelectUserItem>();

        #endregion


        #region Properties

        /// <summary>
        /// Gets or sets the filter enabled
        /// </summary>
        public bool FilterEnabled
        {
            get { return filterEnabled; }
            set { SetProperty(ref filterEnabled, value); }
        }


        /// <summary>
        /// We need the navigation for going to pages
        /// </summary>
        public INavigation Navigation { get; set; }


        /// <summary>
        /// Filter users command
        /// </summary>
        public Command FilterUsersCommand { get; }


        /// <summary>
        /// Gets or sets the users list
        /// </summary>
        public List<MultiSelectUserItem> UsersList
        {
            get { return usersList; }
            set { SetProperty(ref usersList, value); }
        }

        #endregion


        #region Contructor

        /// <summary>
        /// Constructor
        /// </summary>
        public MyCalendarViewModel(MessageService.MessagingService _messagingService = null, LicencesBL _licencesBL = null)
        {
            // Get instances
            this.messagingService = _messagingService;
            this.licencesBL = _licencesBL;

            FilterUsersCommand = new Command(async () => await ExecuteFilterUsersCommand());

            MessagingCenter.Subscribe<object, List<MultiSelectUserItem>>(this, "UsersList", (sender, args) =>
            {
                UsersList = args;
            });
        }

        #endregion


        #region Async Tasks

        /// <summary>
        /// Execute the filter users view command
        /// </summary>
        /// <returns></returns>
        private async Task ExecuteFilterUsersCommand()
        {
            // Check busy
            if (IsBusy)
                return;

            // Check filter enabled
            if (FilterEnabled == false)
                return;

            try
            {
                // Is busy
                IsBusy = true;
                FilterEnabled = false;


                // Show the loading dialog while checking the licence
                using (UserDialogs.Instance.Loading(AppResources.Loading))
                {
                    // Check global variable licence
                    if (SessionData.Licence == null)
                        SessionData.Licence = await licencesBL.GetLicenceAsync();

                    // Check if the plan is free - if so return
                    if (SessionData.Licence.ProductPlan == EProductPlans.CHRONOS_FREE)
                    {
                        // Return
                        return;
                    }
                }


                // Create the new page
                MultiSelectEmployeesView multiSelectEmployeesView = new MultiSelectEmployeesView();

                // Passing parameters to another page
                MessagingCenter.Send<object, List<MultiSelectUserItem>>(this, "MultiSelectUsersList", UsersList);

                // Navigate to the page
                await Navigation.PushModalAsync(multiSelectEmployeesView);
            }
            catch (RentariaException ex)
            {
                await this.messagingService.ShowMessageAsync(ex);
            }
            catch (Exception ex)
            {
                await this.messagingService.ShowWarningAsync(ex);
            }
            finally
            {
                IsBusy = false;
                FilterEnabled = true;
            }
        }
        #endregion
    }
}
