/*
 * Xamarin.Forms page that gets its view model, binds it as context and adds a toolbar button
 * running the model's add command.
 */
using Xamarin.Forms;

using RalleLia.ViewModels;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkCalendarListView : ContentPage
    {
        private WorkCalendarListViewModel viewModel;

        public WorkCalendarListView()
        {
            InitializeComponent();

            // Falls back to a model built with nulls when no service provider exists or it returns
            // none.
            viewModel = Startup.ServiceProvider?.GetService<WorkCalendarListViewModel>()
                        ?? new WorkCalendarListViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

            // Must follow the view model's assignment, since the toolbar item reads AddCommand
            // from it.
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                IconImageSource = "toolbar_add.png",
                Command = viewModel.AddCommand,
                Priority = 0,
            });
        }
    }
}
