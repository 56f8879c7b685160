/*
 * Shows a filter page whose behaviour lives in a view model. The page gives that view model its
 * navigation and a callback that swaps the date filter control shown in the stack, and a toolbar
 * button runs the view model's save command.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterTimeRecordView : ContentPage
    {
        private FilterTimeRecordViewModel viewModel;

        public FilterTimeRecordView()
        {
            InitializeComponent();
            viewModel = Startup.ServiceProvider?.GetService<FilterTimeRecordViewModel>() ?? new FilterTimeRecordViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.AddChildToStacklayout = dateFilter =>
            {
                AddChildToStackLayout(dateFilter);
            };
            BindingContext = viewModel;
            // This runs after the view model is assigned, because the toolbar item reads its save
            // command.
            InitializeToolBar();
        }
  
        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SaveFilterCommand,
                Priority = 0
            });
        }

        private void AddChildToStackLayout(RalleLia.Components.DateFilter dateFilter)
        {
            // Clearing first keeps at most one date filter in the stack.
            StackDateFilter.Children.Clear();
            StackDateFilter.Children.Add(dateFilter);
        }
    }
}
