/*
 * Page where users are chosen for a holiday policy. The constructor gets a view model, hands it
 * the page's navigation, the preselected user IDs, the title and the policy, and binds it. It then
 * adds an accept toolbar button that runs the view model's save command.
 */
using System.Collections.Generic;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Models;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HolidaysPoliciesSelectUsersView : ContentPage
    {
        private HolidaysPoliciesSelectUsersViewModel viewModel;

        #region Contructors
        public HolidaysPoliciesSelectUsersView(List<long> selectedusers, string title, HolidaysPolicy holidayPolicy)
        {
            InitializeComponent();

            // Falls back to a new instance with null arguments when there is no service provider
            // or it returns no view model.
            viewModel = Startup.ServiceProvider?.GetService<HolidaysPoliciesSelectUsersViewModel>() ?? new HolidaysPoliciesSelectUsersViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.SelectedUsers = selectedusers;
            viewModel.TitlePage = title;
            viewModel.HolidaysPolicy = holidayPolicy;
            BindingContext = viewModel;
            // Must run after viewModel is assigned, because the button reads SaveCommand from it.
            InitializeToolBar();
        }
        #endregion
        #region Private Methods
        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveCommand,
                Priority = 0
            });
        }
        #endregion
    }
}
