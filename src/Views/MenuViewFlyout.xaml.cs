/*
 * Highlights the tapped menu row in the theme's selected color and returns the previous one to the
 * normal background, so one row stays highlighted.
 */
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuViewFlyout : ContentPage
    {
        private ViewCell lastCell;

        public MenuViewFlyout()
        {
            InitializeComponent();
        }

        void ViewCell_Tapped(object sender, System.EventArgs e)
        {
            // Restored first, so re-tapping the same row still ends highlighted.
            if (lastCell != null)
                lastCell.View.SetAppThemeColor(VisualElement.BackgroundColorProperty, RentariaColors.BackgroundLight, RentariaColors.BackgroundDark);
            var viewCell = (ViewCell)sender;

            if (viewCell.View != null)
            {
                viewCell.View.SetAppThemeColor(VisualElement.BackgroundColorProperty, RentariaColors.BackgroundColorListSelectedItemLight, RentariaColors.BackgroundColorListSelectedItemDark);
                // Only rows with a view are remembered; others leave the highlight unchanged.
                lastCell = viewCell;
            }
        }
    }
}
