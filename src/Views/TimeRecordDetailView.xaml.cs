/*
 * Shows one time record's details by handing the record, navigation and a map-placing callback to
 * a view model, binding to it, and adding a toolbar edit button wired to its edit command.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Maps;
using RalleLia.Models;
using RalleLia.ViewModels;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TimeRecordDetailView : ContentPage
	{
		private TimeRecordDetailViewModel viewModel;

		public TimeRecordDetailView(TimeRecordExtended timeRecord)
		{
			InitializeComponent();

			// If no service provider exists or it returns nothing, the view model is built with
			// all null dependencies.
			this.viewModel = Startup.ServiceProvider?.GetService<TimeRecordDetailViewModel>() ?? new TimeRecordDetailViewModel(null, null, null, null);
			viewModel.Navigation = Navigation;
			viewModel.TimeRecord = timeRecord;
			// Lets the view model insert a map into StackMap without holding a reference to this
			// page.
			viewModel.AddMap = (map) => this.AddMap(map);

			BindingContext = viewModel;

			ToolbarItems.Add(new ToolbarItem
			{
				IconImageSource = "toolbar_edit.png",
				Command = viewModel.EditCommand,
				Priority = 0
			}); ;
		}

		private void AddMap(Map map)
		{
			this.StackMap.Children.Add(map);
		}
	}
}
