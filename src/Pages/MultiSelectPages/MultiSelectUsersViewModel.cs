using RalleLia.Pages.Reports;
using RalleLia.ViewModels;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using RalleLia.ChronosApi.Models.UserPreferences;
using System.Collections.Generic;
using RalleLia.ChronosApi.Models;
using System.Linq;

namespace RalleLia.Pages.MultiSelectPages
{
    /// <summary>
    /// Controls the multi-select users page
    /// </summary>
    public class MultiSelectUsersViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Collection of list elements
        /// </summary>
        ObservableCollection<MultiSelectUserItem> items;
        public ObservableCollection<MultiSelectUserItem> Items { get => items; set => SetProperty(ref items, value); }

        /// <summary>
        /// Element selected in the list
        /// </summary>
        MultiSelectUserItem selectedItem;
        public MultiSelectUserItem SelectedItem
        {
            get => selectedItem;
            set
            {
                SetProperty(ref selectedItem, value);

                // Review check and return it to the list
                if (SelectedItem != null)
                {
                    SelectedItem.IsSelected = !SelectedItem.IsSelected;
                    Items[Items.IndexOf(SelectedItem)] = SelectedItem;

                    SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// Command to accept changes
        /// </summary>
        public Command AcceptCommand { get; }

        /// <summary>
        /// Command to cancel
        /// </summary>
        public Command CancelCommand { get; }

        /// <summary>
        /// Command to select all
        /// </summary>
        public Command SelectAllCommand { get; }

        /// <summary>
        /// Navigation property, for modal exit
        /// </summary>
        public INavigation Navigation { get; set; }

        private GlobalVariables gv;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiSelectUsersViewModel()
        {
            // Inicializar comandos
            AcceptCommand = new Command(async () => await ExecuteAcceptCommand());
            CancelCommand = new Command(async () => await ExecuteCancelCommand());
            SelectAllCommand = new Command<bool>(All => ExecuteSelectAllCommand(All));

            gv = GlobalVariables.Instance;

            // Subscribe to a message that will bring the list of users
            MessagingCenter.Subscribe<object, List<MultiSelectUserItem>>(this, "MultiSelectUsersList", (sender, args) =>
            {
                Items = new ObservableCollection<MultiSelectUserItem>(args);
            });
        }

        /// <summary>
        /// Executes the accept command
        /// </summary>
        private async Task ExecuteAcceptCommand()
        {
            // Check that there are selected elements
            if (Items.Where(w => w.IsSelected).Count() == 0)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.DisplayAlert(
                        RalleLia.Resources.AppResources.Alert_Informative,
                        RalleLia.Resources.AppResources.MultiSelectUsersPage_NoUsersSelected,
                        RalleLia.Resources.AppResources.Alert_Ok);
                });

                return;
            }

            // Send message back
            MessagingCenter.Send(this, "SelectedUsers", Items.ToList());

            await Navigation.PopModalAsync();
        }


        /// <summary>
        /// Executes the cancel command
        /// </summary>
        private async Task ExecuteCancelCommand()
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Executes the command to select all
        /// </summary>
        private void ExecuteSelectAllCommand(bool All)
        {
            foreach (var item in Items)
                item.IsSelected = All;
        }
    }
}
