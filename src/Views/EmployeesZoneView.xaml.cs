/*
 * Sets up the page's view model and highlights list cells when tapped. A tapped cell gets the
 * selection colour, and the previously tapped cell goes back to its theme background.
 */
using RalleLia.i18n;
using RalleLia.Services;
using RalleLia.ViewModels;
using Syncfusion.XForms.BadgeView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmployeesZoneView : ContentPage
    {
        private EmployeesZoneViewModel viewModel;
        private ViewCell lastCell;

        public EmployeesZoneView()
        {
            // The view model comes from the service provider when one is available; otherwise it
            // is built with all four dependencies set to null.
            InitializeComponent();

            //Binding context
            viewModel =
                Startup.ServiceProvider?.GetService<EmployeesZoneViewModel>() ?? new EmployeesZoneViewModel(null, null, null, null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            // Resetting the earlier cell first keeps only the latest tapped cell highlighted.
            if (lastCell != null)
                lastCell.View.SetAppThemeColor(VisualElement.BackgroundColorProperty, Styles.RentariaColors.BackgroundLight, Styles.RentariaColors.BackgroundDark);

            var viewCell = (ViewCell)sender;
            // A cell without a view is not coloured and not stored, so lastCell keeps pointing at
            // the earlier cell.
            if (viewCell.View != null)
            {
                viewCell.View.BackgroundColor = Styles.RentariaColors.ListViewSelectedItem;
                lastCell = viewCell;
            }
        }
    }
}
