/*
 * Shows a three-slide welcome carousel whose images match the device language and orientation.
 * Each size change reloads the images, so rotating the device swaps portrait and landscape files.
 * Tapping any slide's label moves forward one page, and the back button moves back one page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeCarouselView : CarouselPage
    {

        public WelcomeCarouselView()
        {
            InitializeComponent();
            // Images load on each size change rather than in the constructor, because orientation
            // is decided from Height and Width.
            SizeChanged += OnSizeChanged;
            CurrentPageChanged += OnCurrentPageChanged;
            // All three labels share one recognizer, and each tap advances from whichever page is
            // current.
            var tapLabel = new TapGestureRecognizer { Command = new Command(() => { GoToNextPage(); }) };
            LabelSlide1.GestureRecognizers.Add(tapLabel);
            LabelSlide2.GestureRecognizers.Add(tapLabel);
            LabelSlide3.GestureRecognizers.Add(tapLabel);
        }

        private void GoToNextPage()
        {

            var currentIndex = Children.IndexOf(CurrentPage);
            // A page not found (-1) or the last slide leaves the tap with no effect, with no wrap
            // to the first slide.
            if (currentIndex >= 0 && currentIndex < Children.Count - 1)
            {
                CurrentPage = Children[currentIndex + 1];
            }
        }

        private void OnCurrentPageChanged(object sender, EventArgs e)
        {
        }

        void OnSizeChanged(object sender, EventArgs args)
        {
            LoadImages();
        }

        private void LoadImages()
        {
            var langDetected = BL.LanguageUtils.Detect();
            var language = "en";
            // Only Spanish has its own images; French and every other value fall back to "en", so
            // SPANISH gives "slide2_es.jpg".
            switch (langDetected)
            {
                case Models.Enums.ELanguages.SPANISH:
                    language = "es";
                    break;
                case Models.Enums.ELanguages.FRENCH:
                    language = "en";
                    break;
                case Models.Enums.ELanguages.ENGLISH:
                    language = "en";
                    break;
                default:
                    language = "en";
                    break;
            }
            // Equal Height and Width count as landscape and select the "slideh" files.
            if (Height > Width)
            {
                ImageSlide1.Source = ImageSource.FromFile("slide1_" + language + ".jpg");
                ImageSlide2.Source = ImageSource.FromFile("slide2_" + language + ".jpg");
                ImageSlide3.Source = ImageSource.FromFile("slide3_" + language + ".jpg");
            }
            else
            {
                ImageSlide1.Source = ImageSource.FromFile("slideh1_" + language + ".jpg");
                ImageSlide2.Source = ImageSource.FromFile("slideh2_" + language + ".jpg");
                ImageSlide3.Source = ImageSource.FromFile("slideh3_" + language + ".jpg");
            }
        }
        protected override bool OnBackButtonPressed()
        {
            var currentIndex = Children.IndexOf(CurrentPage);
            if (currentIndex > 0)
            {
                CurrentPage = Children[currentIndex - 1];
            }
            // Returning true always consumes the press, so on the first slide the page stays open.
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }
    }
}
