/*
 * Shows a page for choosing employees: a view model, taken from the service provider when one is
 * available, receives the given initial selection and this page's navigation. A toolbar accept
 * button runs the view model's select command, and tapped cells get a highlight colour.
 */
using RalleLia.Behaviors;
using RalleLia.Components;
using RalleLia.i18n;
using RalleLia.Styles;
using RalleLia.ViewModels;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeeSelectionView : ContentPage
    {
        private EmployeeSelectionViewModel viewModel;
        /// <summary>
        /// Remembers the last highlighted cell so the next tap can restore its background; it stays
        /// null until a tapped cell has a view.
        /// </summary>
        private ViewCell lastCell;

        public EmployeeSelectionView(List<long> initialSelection)
        {
            InitializeComponent();
            // Builds the view model directly when there is no service provider or it returns null.
            viewModel = Startup.ServiceProvider?.GetService<EmployeeSelectionViewModel>() ?? new EmployeeSelectionViewModel(null, null);
            viewModel.Navigation = Navigation;
            viewModel.UsersSelected = initialSelection;
            BindingContext = viewModel;
            InitializeToolBar();
        }

        private void InitializeToolBar()
        {
            ToolbarItems.Add(new ToolbarItem()
            {
                IconImageSource = "toolbar_accept.png",
                Command = viewModel.SelectEmployeesCommand,
                Priority = 0
            });
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            // Resets the previous cell to the theme's light or dark background first, so only one
            // cell shows the selected colour.
            if (lastCell != null)
                lastCell.View.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);

            ViewCell viewCell = (ViewCell)sender;

            // A cell without a view is not highlighted or remembered, so no cell stays highlighted
            // after the reset above.
            if (viewCell.View != null)
            {
                viewCell.View.BackgroundColor = RentariaColors.ListViewSelectedItem;
                lastCell = viewCell;
            }
        }
    }
}
