using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class TimeRecordHistoryInfoView : ContentPage
    {
        private TimeRecordHistoryInfoViewModel viewModel;

        public TimeRecordHistoryInfoView(long timeRecordId)
        {
            InitializeComponent();
            // Uses the view model from the app's service provider, or builds one with null
            // arguments when the provider is unset or returns nothing.
            this.viewModel = Startup.ServiceProvider?.GetService<TimeRecordHistoryInfoViewModel>()
                                                     ?? new TimeRecordHistoryInfoViewModel(null, null);

            // The navigation and record id are set before BindingContext, so the page binds to a
            // view model that is already configured.
            this.viewModel.Navigation = Navigation;
            this.viewModel.TimeRecordId = timeRecordId;
            BindingContext = viewModel;
        }
    }
}
