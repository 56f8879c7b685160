/*
 * Shows one tutorial page inside a CarouselPage. Each time the page size changes it loads an image
 * chosen by language and orientation. A tap on LabelSlide moves to the next carousel child, and
 * the back button moves to the previous child instead of leaving.
 */
using RalleLia.BL;
using RalleLia.Models.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tutorial3View : ContentPage
    {
        /// <summary>
        /// Set on the first size change so repeated SizeChanged events do not stack duplicate tap
        /// recognizers on LabelSlide.
        /// </summary>
        private bool _gestureAdded;
        public Tutorial3View()
        {
            InitializeComponent();

            SizeChanged += OnSizeChanged;
        }

        private void GoToNextPage()
        {
            // The cast assumes the page sits directly in a CarouselPage; the bounds check leaves
            // the last child in place, e.g. with 4 children index 3 does not advance.
            var carouselPage = (CarouselPage) Parent;

            var currPageIndex = carouselPage.Children.IndexOf(carouselPage.CurrentPage);
            if (currPageIndex >= 0 && currPageIndex < carouselPage.Children.Count - 1)
            {
                carouselPage.CurrentPage = carouselPage.Children[++currPageIndex];
            }
        }

        private void AddGesture()
        {
            if (_gestureAdded) return;
            _gestureAdded = true;

            var tapGestureRecognizer = new TapGestureRecognizer{ Command = new Command(() => { GoToNextPage(); }) };
            
            LabelSlide.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void OnSizeChanged(object sender, System.EventArgs e)
        {
            AddGesture();
            LoadImages();
        }

        private void LoadImages()
        {
            var currentLanguage = LanguageUtils.Detect();
            var language = "en";
            // Only SPANISH selects the "es" image; every other detected language uses the English
            // file name.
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
            // Portrait (Height greater than Width, e.g. 400x800) loads tutorial3_<lang>.jpg;
            // otherwise the tutorialh3 landscape file is used.
            if (Height > Width)
            {
                ImageTutorial3.Source = ImageSource.FromFile("tutorial3_" + language + ".jpg");
            }
            else
            {
                ImageTutorial3.Source = ImageSource.FromFile("tutorialh3_" + language + ".jpg");
            }
        }

        protected override bool OnBackButtonPressed()
        {
            var carouselPage = (CarouselPage)Parent;

            var currentPageIndex = carouselPage.Children.IndexOf(carouselPage.CurrentPage);
            if (currentPageIndex > 0)
            {
                carouselPage.CurrentPage = carouselPage.Children[--currentPageIndex];
            }
            // Returning true consumes the back press, so on the first child nothing happens.
            return true;
        }

    }
}
