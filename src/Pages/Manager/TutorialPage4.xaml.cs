/*
 * Last page of the tutorial carousel. On each size change it reloads its image for the current
 * orientation and language. The finish button replaces the app's main page with the manager
 * master-detail page inside a navigation page, and back presses step to the previous carousel
 * page.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Manager {
    public partial class TutorialPage4 : ContentPage {
        public TutorialPage4() {
            InitializeComponent();
            this.SizeChanged += this.OnSizeChanged;
        }

        private void OnSizeChanged(object sender, EventArgs e) {
            LoadImages();
        }

        private void LoadImages() {

            var language = LanguageUtils.Detect();
            string suffixLanguage = "en";
            // Spanish maps to "es" and every other language to "en". Landscape loads tutorialh4_
            // files instead of tutorial4_.
            switch (language) {
                case ELanguages.SPANISH: suffixLanguage = "es"; break;
                case ELanguages.FRENCH: suffixLanguage = "en"; break;
                case ELanguages.ENGLISH: suffixLanguage = "en"; break;
                default: suffixLanguage = "en"; break;
            }

            if (this.Height > this.Width) {
                ImageTutorial4.Source = ImageSource.FromFile("tutorial4_" + suffixLanguage + ".jpg");
            }
            else {
                ImageTutorial4.Source = ImageSource.FromFile("tutorialh4_" + suffixLanguage + ".jpg");
            }
        }

        /// <summary>
        /// Expects the carousel's parent to be the App itself, meaning the carousel is the main
        /// page. The cast throws otherwise.
        /// </summary>
        private void Finish_Clicked(object sender, EventArgs e) {
            ((App)this.Parent.Parent).MainPage = new NavigationPage(new ManagerMasterDetailPage());
            NavigationPage.SetHasNavigationBar(this, false);
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("TutorialPage4", "manager");
        }

        protected override bool OnBackButtonPressed() {
            var carousel = (CarouselPage)this.Parent;
            int currentPageIndex = carousel.Children.IndexOf(carousel.CurrentPage);
            if (currentPageIndex > 0) {
                carousel.CurrentPage = carousel.Children[currentPageIndex - 1];
            }
            // The press is always consumed, so the back button never leaves the tutorial.
            return true;
        }
    }
}
