/*
 * Shows the final tutorial page in a CarouselPage and reloads its image on each size change,
 * choosing it by language and orientation. Clicking Finish replaces the app's main page with
 * MenuView, and the back button steps to the previous carousel child.
 */
using RalleLia.BL;
using RalleLia.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tutorial4View : ContentPage
    {
        public Tutorial4View()
        {
            InitializeComponent();

            SizeChanged += OnSizeChanged;
        }

        private void OnSizeChanged(object sender, System.EventArgs e)
        {
            LoadImages();
        }

        private void LoadImages()
        {
            var currentLanguage = LanguageUtils.Detect();
            var language = "en";
            // Only SPANISH maps to "es"; other languages fall back to the English image.
            switch (currentLanguage)
            {
                case (ELanguages.SPANISH):
                    language = "es";
                    break;
                case (ELanguages.FRENCH):
                    language = "en";
                    break;
                case (ELanguages.ENGLISH):
                    language = "en";
                    break;
                default:
                    language = "en";
                    break;
            }
            // Portrait when Height exceeds Width loads tutorial4_<lang>.jpg; otherwise the
            // tutorialh4 landscape file is used.
            if (Height > Width)
            {
                ImageTutorial4.Source = ImageSource.FromFile("tutorial4_" + language + ".jpg");
            }
            else
            {
                ImageTutorial4.Source = ImageSource.FromFile("tutorialh4_" + language + ".jpg");
            }
        }

        private void Finish_Clicked(object sender, System.EventArgs e)
        {
            // Swapping MainPage replaces the whole tutorial carousel with the menu.
            Application.Current.MainPage = new MenuView();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override bool OnBackButtonPressed()
        {
            // Assumes a CarouselPage parent; returning true below keeps the back press from
            // leaving the tutorial, even on the first child.
            var carouselPage = (CarouselPage)Parent;

            var currentPageIndex = carouselPage.Children.IndexOf(carouselPage.CurrentPage);
            if (currentPageIndex > 0)
            {
                carouselPage.CurrentPage = carouselPage.Children[--currentPageIndex];
            }
            return true;
        }

    }
}
