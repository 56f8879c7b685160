/*
 * Shows notifications for a given data source; the view model toggles a mark-all-read toolbar
 * button through a callback, and ReadFromToken sources lose right-side swipe actions.
 */
using RalleLia.Models.Enums;
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InAppNotificationsView : ContentPage
	{
		private InAppNotificationsViewModel viewModel;
		private ToolbarItem itemAdd;
		private EDataSource dataSource;
		
		public InAppNotificationsView(EDataSource dataSource)
		{
			InitializeComponent();
			// Without a service provider or a registration for this view model, one built with
			// null dependencies is used instead.
			viewModel = Startup.ServiceProvider?.GetService<InAppNotificationsViewModel>() ?? new InAppNotificationsViewModel(null, null);
			viewModel.DataSource = dataSource;
			this.dataSource = dataSource;

			// The view model passes true to show the toolbar button and false to hide it.
			viewModel.ToolbarItemAdd = (add) =>
			{
				Toolbar(add);
			};
			viewModel.Navigation = Navigation;
			BindingContext = viewModel;

			itemAdd = new ToolbarItem
			{
				IconImageSource = "toolbar_multipleselect.png",
				Command = viewModel.MarkAllReadCommand,
				Priority = 0
			};
		}

		private void OnBindingContextChanged(object sender, System.EventArgs e)
		{
			base.OnBindingContextChanged();
			if (dataSource == EDataSource.ReadFromToken)
				(sender as SwipeView)?.RightItems?.Clear();
		}
        private void Toolbar(bool add)
        {
            if (add)
            {
                // The IndexOf checks let repeated calls run harmlessly, so the button is never
                // added twice or removed when absent.
                if (ToolbarItems.IndexOf(itemAdd) == -1)
                    ToolbarItems.Add(itemAdd);
            }
            else
            {
                if (ToolbarItems.IndexOf(itemAdd) >= 0)
                    ToolbarItems.Remove(itemAdd);
            }
        }

    }
}
