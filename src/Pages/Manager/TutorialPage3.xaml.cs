/*
 * One page of a tutorial hosted in a CarouselPage. Tapping the slide label moves to the next page,
 * and the back button steps to the previous page instead of leaving. On each size change the page
 * attaches the tap gesture once and reloads a tutorial image chosen by orientation and device
 * language.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Manager {
    public partial class TutorialPage3 : ContentPage {
        /// <summary>
        /// Guards AddGesture so that repeated size changes do not stack several tap recognizers on
        /// the label.
        /// </summary>
        private bool _gestureAdded = false;

        public TutorialPage3() {
            InitializeComponent();
            this.SizeChanged += this.OnSizeChanged;
        }

        private void GoToNextPage() {

            // Expects the page's direct parent to be a CarouselPage, because the cast throws
            // otherwise.
            var carousel = (CarouselPage)this.Parent;
            int currentPageIndex = carousel.Children.IndexOf(carousel.CurrentPage);
            if (currentPageIndex >= 0 && currentPageIndex < carousel.Children.Count - 1) {
                carousel.CurrentPage = carousel.Children[currentPageIndex + 1];
            }
        }

        private void AddGesture() {
            if (!_gestureAdded) {
                _gestureAdded = true;
                var singleClickGestureRecognizer = new TapGestureRecognizer {
                    Command = new Command(() => {
                        GoToNextPage();
                    })
                };

                LabelSlide.GestureRecognizers.Add(singleClickGestureRecognizer);
            }
        }

        private void OnSizeChanged(object sender, EventArgs e) {
            AddGesture();
            LoadImages();
        }

        private void LoadImages() {

            var language = LanguageUtils.Detect();
            string suffixLanguage = "en";
            // Only Spanish has its own images, and every other language uses the English ones. For
            // example, Spanish in portrait loads tutorial3_es.jpg and any language in landscape
            // uses tutorialh3_.
            switch (language) {
                case ELanguages.SPANISH: suffixLanguage = "es"; break;
                case ELanguages.FRENCH: suffixLanguage = "en"; break;
                case ELanguages.ENGLISH: suffixLanguage = "en"; break;
                default: suffixLanguage = "en"; break;
            }

            if (this.Height > this.Width) {
                ImageTutorial3.Source = ImageSource.FromFile("tutorial3_" + suffixLanguage + ".jpg");
            }
            else {
                ImageTutorial3.Source = ImageSource.FromFile("tutorialh3_" + suffixLanguage + ".jpg");
            }
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TutorialPage3", "manager");
        }

        protected override bool OnBackButtonPressed() {
            var carousel = (CarouselPage)this.Parent;
            int currentPageIndex = carousel.Children.IndexOf(carousel.CurrentPage);
            if (currentPageIndex > 0) {
                carousel.CurrentPage = carousel.Children[currentPageIndex - 1];
            }
            // Returning true consumes the back press, so on the first page it does nothing rather
            // than leaving the tutorial.
            return true;
        }
    }
}
