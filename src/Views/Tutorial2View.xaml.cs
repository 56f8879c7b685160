/*
 * Shows the second tutorial slide in a parent CarouselPage. Its tap-to-advance gesture and its
 * language- and orientation-based image loading work as on the first slide, but use the tutorial2_
 * and tutorialh2_ files. Pressing back moves the carousel to the previous child instead of leaving
 * it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.BL;
using RalleLia.i18n;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Services;
using RalleLia.Styles;


namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Tutorial2View : ContentPage
    {
        /// <summary>
        /// Keeps the repeated SizeChanged events from stacking extra tap recognizers, each of which
        /// would advance the carousel again.
        /// </summary>
        bool _gestureAdded = false;

        public Tutorial2View()
        {
            InitializeComponent();


            this.SizeChanged += OnSizeChanged;
        }

        void GoToNextPage()
        {
            CarouselPage carousellPage = (CarouselPage)this.Parent;

            int index = carousellPage.Children.IndexOf(carousellPage.CurrentPage);
            // Stays put on the last child, so index must be below Count - 1 before index + 1 is
            // read.
            if (index >= 0 && index < carousellPage.Children.Count - 1)
            {
                carousellPage.CurrentPage = carousellPage.Children[index + 1];
            }
        }

        void AddGesture()
        {
            if (_gestureAdded)
                return;
            _gestureAdded = true;

            var gesture = new TapGestureRecognizer();
            gesture.Command = new Command(() => { GoToNextPage(); });
            LabelSlide.GestureRecognizers.Add(gesture);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            AddGesture();
            LoadImages();
        }

        void LoadImages()
        {    
            ELanguages language = LanguageUtils.Detect();
            

            string lang = "en";
            // Spanish maps to "es"; all other languages, French included, load the "en" images.
            switch (language)
            {
                case ELanguages.SPANISH:
                    lang = "es";
                    break;
                case ELanguages.FRENCH:
                    lang = "en";
                    break;
                case ELanguages.ENGLISH:
                    lang = "en";
                    break;
                default:
                    lang = "en";
                    break;
            }

            // Height greater than width selects tutorial2_<lang>.jpg; for example, 800x480 selects
            // tutorialh2_en.jpg in English.
            if (this.Height > this.Width)
            {
                ImageTutorial2.Source = ImageSource.FromFile("tutorial2_" + lang + ".jpg");
            }
            else
            {
                ImageTutorial2.Source = ImageSource.FromFile("tutorialh2_" + lang + ".jpg");
            }
             

        }

        protected override bool OnBackButtonPressed()
        {
            // The cast requires that the parent is a CarouselPage.
            CarouselPage carousellPage = (CarouselPage)this.Parent;

            int index = carousellPage.Children.IndexOf(carousellPage.CurrentPage);
            // Only steps back when a previous child exists; at index 0 nothing changes, but the
            // press is still reported as handled, so it never leaves the carousel.
            if (index > 0)
            {
                carousellPage.CurrentPage = carousellPage.Children[index - 1];
            }

            return true;            
        }
    }
}
