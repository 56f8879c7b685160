/*
 * Builds a workday filter page: it gets the view model from the service provider or makes one with
 * null arguments, hands it the page navigation and a callback that appends DateFilter controls to
 * StackDateFilter, binds it, then adds a toolbar button running SaveFilterCommand.
 */
using RalleLia.Components;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class FilterWorkdaysView : ContentPage
    {
        private FilterWorkdaysViewModel viewModel;

        public FilterWorkdaysView()
        {
            InitializeComponent();
            // The fallback applies when ServiceProvider is null or has no registration for this
            // view model.
            viewModel = Startup.ServiceProvider?.GetService<FilterWorkdaysViewModel>() ?? new FilterWorkdaysViewModel(null, null);
            
            viewModel.Navigation = Navigation;
            // This callback is how the view model adds DateFilter controls to the page.
            viewModel.AddChildToStacklayout = dateFilter => AddChildToStackLayout(dateFilter);

            BindingContext = viewModel;

            // This must run after viewModel is assigned, because the toolbar item reads
            // SaveFilterCommand from it.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            this.ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveFilterCommand,
                Priority = 0
            });
        }

        private void AddChildToStackLayout(DateFilter dateFilter) => StackDateFilter.Children.Add(dateFilter);
    }
}
