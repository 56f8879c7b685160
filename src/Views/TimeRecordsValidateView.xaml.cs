/*
 * Builds this page's view model, gives it the page's navigation and two callbacks that edit the
 * toolbar, then binds the page to it. The view model decides when the toolbar is emptied or gains
 * a validate button that runs its ValidateCommand.
 */
using RalleLia.Models;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeRecordsValidateView : ContentPage
    {
        private TimeRecordsValidateViewModel viewModel;

        public TimeRecordsValidateView()
        {
            InitializeComponent();
            
            // Falls back to a view model built with two nulls when no service provider exists or
            // it resolves none.
            viewModel = Startup.ServiceProvider?.GetService<TimeRecordsValidateViewModel>() ?? new TimeRecordsValidateViewModel(null, null);
            viewModel.Navigation = Navigation;
            // Each add call creates a new item, so without a clear first the validate button
            // appears twice.
            viewModel.ClearToolbarItems = () => ClearToolbarItems();
            viewModel.AddValidateToToolbarItems = () => AddValidateToToolbarItems();
            BindingContext = viewModel;
        }

        private void ClearToolbarItems()
        {
            ToolbarItems.Clear();
        }

        private void AddValidateToToolbarItems()
        {
            ToolbarItems.Add(new ToolbarItem
            {
                Text = RalleLia.Resources.AppResources.TimeRecordsValidate_Validate,
                Command = viewModel.ValidateCommand,
                Priority = 0
            });
        }
    }
}
