/*
 * Builds a page that gets its view model from the service container and binds the page to it.
 */
using Xamarin.Forms;
using RalleLia.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace RalleLia.Views
{
    public partial class HolidaysApprovalsListView : ContentPage
    {
        private HolidaysApprovalsListViewModel viewModel;
        public HolidaysApprovalsListView()
        {
            InitializeComponent();
            // When the provider is unset or has no registration, a view model built with two null
            // arguments is used.
            viewModel = Startup.ServiceProvider?.GetService<HolidaysApprovalsListViewModel>() ?? new HolidaysApprovalsListViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }
    }
}
