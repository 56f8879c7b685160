/*
 * Builds the page from XAML, then binds it to a view model taken from the service provider, or to
 * one built with all six arguments null when none is available.
 */
using RalleLia.Components;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeRecordMoreInfoView : ContentPage
    {
        private readonly TimeRecordMoreInfoViewModel viewModel;

        public TimeRecordMoreInfoView()
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?
                .GetService<TimeRecordMoreInfoViewModel>()
                ?? new TimeRecordMoreInfoViewModel(null, null, null, null, null, null);

            // Set before the binding context, so the view model already holds this page's
            // navigation when bindings first read it.
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
