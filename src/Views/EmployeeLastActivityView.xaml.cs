/*
 * Shows a user's timeline: the view model gets this page's navigation and the user, then calls
 * back with a grid that replaces StackTimeline's content.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.Models;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeLastActivityView : ContentPage
    {
        private EmployeeLastActivityViewModel viewModel;

        public EmployeeLastActivityView(User user)
        {
            InitializeComponent();
            // Without a provider or a registered view model, one is built with null arguments.
            this.viewModel = Startup.ServiceProvider?.GetService<EmployeeLastActivityViewModel>() 
                ?? new EmployeeLastActivityViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.User = user;
            viewModel.PopulateTimeLine = (Grid timeLine) =>
            {
                PopulateTimeLine(timeLine);
            };
            BindingContext = viewModel;
        }

        void PopulateTimeLine(Grid timeLine)
        {
            // Clearing first leaves only the newest grid shown.
            StackTimeline.Children.Clear();
            StackTimeline.Children.Add(timeLine);            
        }
    }
}
