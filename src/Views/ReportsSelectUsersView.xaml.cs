/*
 * Shows a user-selection page: the constructor loads all users and the current selection into a
 * view model, binds it, then adds an accept toolbar button wired to its command.
 */
using System.Collections.Generic;
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class ReportsSelectUsersView : ContentPage
    {
        private ReportsSelectUsersViewModel viewModel;
        public ReportsSelectUsersView(List<User> users, List<User> selectedusers)
        {
            InitializeComponent();

            // Uses the service container's view model when available, else constructs one with a
            // null argument.
            viewModel = Startup.ServiceProvider?.GetService<ReportsSelectUsersViewModel>() ?? new ReportsSelectUsersViewModel(null);

            viewModel.Navigation = Navigation;

            viewModel.Users = users;

            viewModel.SelectedUsers = selectedusers;

            BindingContext = viewModel;

            // Must follow the viewModel assignment, since the toolbar item reads its command.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.AddSelectedUsersCommand,
                Priority = 0
            });
        }
    }
}
