/*
 * Runs a three-slide welcome carousel whose images depend on the detected language and on whether
 * the page is taller than wide. Tapping any of the three slide labels advances one slide. The back
 * button steps back one slide and never leaves the page. Images are chosen again on every size
 * change, so rotating the device swaps between portrait and landscape files.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomeCarouselPage : CarouselPage
    {
        private GlobalVariables _gv;

        public WelcomeCarouselPage()
        {
            InitializeComponent();

            this.SizeChanged += OnSizeChanged;
            this.CurrentPageChanged += OnCurrentPageChanged;

            _gv = GlobalVariables.Instance;

            // One recognizer instance is shared by all three labels, and each tap moves forward by
            // exactly one slide.
            TapGestureRecognizer tapClick_Label = new TapGestureRecognizer();
            tapClick_Label.Command = new Command(() => { GoToNextPage(); });
            
            LabelSlide1.GestureRecognizers.Add(tapClick_Label);
            LabelSlide2.GestureRecognizers.Add(tapClick_Label);
            LabelSlide3.GestureRecognizers.Add(tapClick_Label);
        }

        private void GoToNextPage()
        {
            int curPageIndex = this.Children.IndexOf(this.CurrentPage);
            // On the last slide the tap does nothing. An index of -1, when the current page is not
            // among the children, is also ignored.
            if (curPageIndex >= 0 && curPageIndex < this.Children.Count - 1)
            {
                this.CurrentPage = this.Children[curPageIndex + 1];
            }            
        }

        private void OnCurrentPageChanged(object sender, EventArgs e)
        {
            int curPageIndex = this.Children.IndexOf(this.CurrentPage);
        }

        private void OnSizeChanged(object sender, EventArgs e)
        {
            // Size changes include rotation, so turning the device sideways switches the slides
            // from slide1_ files to slideh1_ files.
            LoadImages();
        }

        private void LoadImages()
        {
            var lang = LanguageUtils.Detect();
            string lang_code = "en";
            // Only Spanish has its own images ("es"). French, English and any other detected
            // language all use the "en" files.
            switch (lang)
            {
                case (ELanguages.SPANISH):
                    lang_code = "es";
                    break;
                case (ELanguages.FRENCH):
                    lang_code = "en";
                    break;
                case (ELanguages.ENGLISH):
                    lang_code = "en";
                    break;
                default:
                    lang_code = "en";
                    break;
            }

            // A portrait page loads files such as slide1_es.jpg for Spanish. A landscape or
            // exactly square page uses the slideh files, for example slideh1_en.jpg.
            if( this.Height > this.Width )
            {
                ImageSlide1.Source = ImageSource.FromFile("slide1_" + lang_code + ".jpg");
                ImageSlide2.Source = ImageSource.FromFile("slide2_" + lang_code + ".jpg");
                ImageSlide3.Source = ImageSource.FromFile("slide3_" + lang_code + ".jpg");
            }
            else
            {
                ImageSlide1.Source = ImageSource.FromFile("slideh1_" + lang_code + ".jpg");
                ImageSlide2.Source = ImageSource.FromFile("slideh2_" + lang_code + ".jpg");
                ImageSlide3.Source = ImageSource.FromFile("slideh3_" + lang_code + ".jpg");
            }            
        }

        protected override bool OnBackButtonPressed()
        {
            int curPageIndex = this.Children.IndexOf(this.CurrentPage);
            if (curPageIndex > 0)
            {
                this.CurrentPage = this.Children[curPageIndex - 1];
            }
            // Returning true always consumes the back press. On the first slide the button
            // therefore does nothing, and the carousel cannot be left this way.
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WelcomeCarouselPage", "root");
        }
    }
}
