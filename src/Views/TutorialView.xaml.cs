/*
 * Code-behind for a carousel page whose XAML lists four tutorial pages, swiped through in order.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TutorialView : CarouselPage
    {
        public TutorialView()
        {
            InitializeComponent();
        }
    }
}
