/*
 * Shows a tutorial slide inside a parent CarouselPage. On every size change it attaches, once
 * only, a tap recognizer to LabelSlide that moves the carousel to the next child. It also reloads
 * ImageTutorial1 from a file picked by the detected language and the current orientation. Back
 * presses are reported as handled.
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
    public partial class Tutorial1View : ContentPage
    {
        /// <summary>
        /// Set by AddGesture because SizeChanged fires many times; without it every resize would
        /// add another recognizer, and one tap would then advance several pages.
        /// </summary>
        bool _gestureAdded = false;

        public Tutorial1View()
        {
            InitializeComponent();


            this.SizeChanged += OnSizeChanged;
        }

        void GoToNextPage()
        {
            // The cast requires that the page's Parent is a CarouselPage.
            CarouselPage carousellPage = (CarouselPage)this.Parent;

            int index = carousellPage.Children.IndexOf(carousellPage.CurrentPage);
            // The page advances only when it is not the last child: with 3 children, index 2 does
            // nothing.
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
            // Only Spanish gets its own image suffix; French, English and any other value fall
            // back to "en".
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

            // Portrait uses tutorial1_<lang>.jpg, while square or landscape uses
            // tutorialh1_<lang>.jpg; for example, 400x700 in Spanish loads tutorial1_es.jpg.
            if (this.Height > this.Width)
            {
                ImageTutorial1.Source = ImageSource.FromFile("tutorial1_" + lang + ".jpg");
            }
            else
            {
                ImageTutorial1.Source = ImageSource.FromFile("tutorialh1_" + lang + ".jpg");
            }
             

        }

        /// <summary>
        /// Returning true marks the back press as handled, so back does nothing on this slide.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;            
        }
    }
}
