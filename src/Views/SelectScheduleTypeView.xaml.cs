/*
 * Builds the schedule-type page and binds it to a view model holding the page's Navigation, so the
 * XAML buttons and appearing/disappearing behaviors run its commands.
 */
using RalleLia.Components;
using RalleLia.Styles;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class SelectScheduleTypeView : ContentPage
    {
        private SelectScheduleTypeViewModel viewModel;

        public SelectScheduleTypeView()
        {
            InitializeComponent();

            // Constructs the view model directly when there is no service provider or it returns
            // none.
            viewModel = Startup.ServiceProvider?.GetService<SelectScheduleTypeViewModel>() ?? new SelectScheduleTypeViewModel(null);
            viewModel.Navigation = Navigation;
            BindingContext = this.viewModel;
        }
    }
}
