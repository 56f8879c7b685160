/*
 * Code-behind for a procedures page that binds a resolved or fallback view model and highlights
 * the last tapped list cell.
 */
using RalleLia.Services;
using RalleLia.Styles;
using RalleLia.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ProceduresView : ContentPage
	{
		private ProceduresViewModel viewModel;
		private ViewCell lastCell;

		public ProceduresView()
		{
			InitializeComponent();

			// Without a service provider or a registered view model, one is built with all-null
			// dependencies.
			viewModel = Startup.ServiceProvider?.GetService<ProceduresViewModel>() ?? new ProceduresViewModel(null, null, null, null, null, null);
			viewModel.Navigation = Navigation;
			BindingContext = viewModel;
		}

		private void ViewCell_Tapped(object sender, EventArgs e)
		{
			if (lastCell != null)
			{
				// Reverts the previous cell to its theme background so only one cell stays
				// highlighted.
				lastCell.View.SetAppThemeColor(Grid.BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);
			}

			ViewCell viewCell = (ViewCell)sender;

			// Cells without a view are not tracked.
			if (viewCell.View != null)
			{
				viewCell.View.BackgroundColor = RentariaColors.ListViewSelectedItem;

				lastCell = viewCell;
			}
		}
	}
}
