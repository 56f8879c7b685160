namespace RalleLia.Views
{
    using System.Collections.Generic;
    using RalleLia.Models;
    using RalleLia.ViewModels;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// A user view containing the list of users to select.
    /// </summary>
    public partial class WorkCalendarSelectUsersView : ContentPage
    {

        #region ATTRIBUTES

        private WorkCalendarSelectUsersViewModel viewModel;

        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="WorkCalendarSelectUsersView" /> class.
        /// </summary>
        public WorkCalendarSelectUsersView(List<long> selectedusers, WorkCalendar workCalendar)
        {
            this.InitializeComponent();

            this.viewModel = Startup.ServiceProvider?.GetService<WorkCalendarSelectUsersViewModel>() ?? new WorkCalendarSelectUsersViewModel(null, null, null);

            // Adding selected users to Viewmodel
            this.viewModel.SelectedUsers = selectedusers;

            // Adding work calendar to Viewmodel
            this.viewModel.WorkCalendar = workCalendar;

            // We keep the navigation alive
            this.viewModel.Navigation = this.Navigation;

            // We bind the view to the view model
            this.BindingContext = this.viewModel;

            // We initialize the ToolBar
            this.InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = this.viewModel.SaveCommand,
                Priority = 0
            });
        }
    }
}
