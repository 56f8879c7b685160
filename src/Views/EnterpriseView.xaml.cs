/*
 * Backs a page whose view model comes from the service provider or is built directly, gets the
 * page's Navigation and becomes the binding context. Tapping a cell highlights it and returns the
 * previously tapped cell to its light or dark theme background.
 */
using RalleLia.Behaviors;
using RalleLia.ViewModels;
using System;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnterpriseView
    {
        private EnterpriseViewModel viewModel;
        private ViewCell lastCell;

        public EnterpriseView()
        {
            InitializeComponent();

            // Falls back to a view model built with null arguments when no provider is set or it
            // yields none.
            viewModel = Startup.ServiceProvider?.GetService<EnterpriseViewModel>() ?? new EnterpriseViewModel(null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }

        void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
                lastCell.View.SetAppThemeColor(BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);
            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                viewCell.View.BackgroundColor = RentariaColors.ListViewSelectedItem;
                // Only cells with a view are remembered for the next reset.
                lastCell = viewCell;
            }
        }
    }
}
