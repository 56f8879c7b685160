/*
 * Code-behind for a Xamarin.Forms page that gets its view model from the service provider, gives
 * it the page's navigation, and makes it the binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;
using RalleLia.Models;
using RalleLia.Services;
using RalleLia.Exceptions;

namespace RalleLia.Views
{
    public partial class MyCalendar_ProjectsView : ContentPage
    {
        MyCalendarProjectsViewModel viewModel;
        public MyCalendar_ProjectsView()
        {
            InitializeComponent();

            // If the provider is unset or returns null, a view model is built directly with four
            // null arguments instead.
            viewModel = Startup.ServiceProvider?.GetService<MyCalendarProjectsViewModel>() ?? new MyCalendarProjectsViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

        }
    }
}
