/*
 * Runs the edit page for one time record. The constructor gets a view model, gives it the page's
 * navigation, the record and a toolbar callback, then binds it. Through that callback, InitToolbar
 * replaces the toolbar with either an unvalidate action or a save action.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.ViewModels;
using RalleLia.Models;
using RalleLia.Styles;

using RalleLia.Components;
using RalleLia.Behaviors;


namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeRecordEditView : ContentPage
    {
        private TimeRecordEditViewModel viewModel;

        public TimeRecordEditView(TimeRecordExtended timeRecord)
        {
            InitializeComponent();

            // Falls back to a view model built with null arguments when no service provider is set
            // or it returns none.
            viewModel = Startup.ServiceProvider?.GetService<TimeRecordEditViewModel>() ?? new TimeRecordEditViewModel(null, null, null);
            viewModel.Navigation = Navigation;
            viewModel.TimeRecord = timeRecord;
            viewModel.InitToolbar = (item) => InitToolbar(item);

            BindingContext = viewModel;
        }

        private void InitToolbar(string type)
        {
            // Clearing first stops repeated calls from stacking items.
            ToolbarItems.Clear();

            // Any other value, null included, gets the save item.
            if(type == "Unvalidate")
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    Text = RalleLia.Resources.AppResources.TimeRecordEdit_Unvalidate,
                    Command = viewModel.UnvalidateTimeRecordCommand,
                    Priority = 0
                });
            }
            else
            {
                ToolbarItems.Add(new ToolbarItem
                {
                    IconImageSource = "toolbar_accept.png",
                    Command = viewModel.SaveTimeRecordCommand,
                    Priority = 1
                });
            }
        }
    }
}
