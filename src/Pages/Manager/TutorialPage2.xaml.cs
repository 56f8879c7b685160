/*
 * Shows the second slide of a tutorial carousel. Each time the page's size changes, it picks a
 * portrait or landscape image for the detected language and, on the first pass only, makes
 * LabelSlide tappable to advance. Unlike the first slide, back moves to the previous slide.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using Xamarin.Forms;
using  System;



namespace RalleLia.Pages.Manager
{

    public partial class TutorialPage2 : ContentPage
    {
        /// <summary>
        /// SizeChanged fires on every resize, so this flag limits the tap recognizer to a single
        /// instance.
        /// </summary>
        private bool _gestureAdded = false;


 



        public TutorialPage2()
        {

            InitializeComponent();
            SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Expects the parent to be a CarouselPage and advances only when a later slide exists; on
        /// the last slide the tap does nothing.
        /// </summary>
        private void GoToNextPage()
        {
            CarouselPage carousel = (CarouselPage)Parent;
            int index = carousel.Children.IndexOf(carousel.CurrentPage);
            if (index >= 0 && index < carousel.Children.Count - 1)
            {
                carousel.CurrentPage = carousel.Children[index + 1];
            }

        }

        private void AddGesture()
        {
            if (!_gestureAdded)
            {
                _gestureAdded = true;
                var moveToNextCommand = new Command(() => { GoToNextPage(); });
                var tapGestureRecognizer = new TapGestureRecognizer() { Command = moveToNextCommand };
                LabelSlide.GestureRecognizers.Add(tapGestureRecognizer);
            }
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            AddGesture();

            LoadImages();
        }

        /// <summary>
        /// Spanish maps to "es"; French and all other languages fall back to "en". Portrait (Height
        /// &gt; Width) uses "tutorial2_", landscape uses "tutorialh2_"; English in portrait gives
        /// tutorial2_en.jpg. Rerunning on every resize swaps the image after rotation.
        /// </summary>
        private void LoadImages()
        {
         
                ELanguages language = LanguageUtils.Detect();

                string auxLanguage = "en";

                switch (language)
                {
                    case ELanguages.SPANISH:
                        auxLanguage = "es";
                        break;

                    case ELanguages.FRENCH:
                        auxLanguage = "en";
                        break;

                    case ELanguages.ENGLISH:
                        auxLanguage = "en";
                        break;

                    default:
                        auxLanguage = "en";
                        break;
                }

                if (Height > Width)
                {
                    ImageTutorial2.Source = ImageSource.FromFile("tutorial2_" + auxLanguage + ".jpg");
                }
                else
                {
                    ImageTutorial2.Source = ImageSource.FromFile("tutorialh2_" + auxLanguage + ".jpg");
                }
          

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TutorialPage2", "manager");
        }
        /// <summary>
        /// Steps back one slide: index 1 goes to 0, and at index 0 nothing changes. Returning true
        /// always consumes back, so it never leaves the carousel from here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {


            CarouselPage carousel = (CarouselPage)Parent;
            int index = carousel.Children.IndexOf(carousel.CurrentPage);
            if (index > 0)
            {
                carousel.CurrentPage = carousel.Children[index - 1];
            }

            return true;
        }
    }
}
