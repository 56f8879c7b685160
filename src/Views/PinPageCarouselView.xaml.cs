/*
 * Carousel page whose view model comes from the service provider, where taps on two labels advance
 * one slide and each slide change sets the title by index.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ViewModels;
using RalleLia.Components;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinPageCarouselView : CarouselPage
    {
        PinPageCarouselViewModel viewModel;

        public PinPageCarouselView()
        {
            InitializeComponent();

            // If the provider is unset or returns nothing, a view model is built with a null
            // argument.
            viewModel = Startup.ServiceProvider?.GetService<PinPageCarouselViewModel>() ?? new PinPageCarouselViewModel(null);
            viewModel.Navigation = Navigation;
            BindingContext = viewModel;

            var tapGestureRecognizer = new TapGestureRecognizer
            {
                Command = new Command(() => { GoToNextPage(); })
            };

            CurrentPageChanged += Handle_CurrentPageChanged;

            LabelSlide1.GestureRecognizers.Add(tapGestureRecognizer);
            LabelSlide2.GestureRecognizers.Add(tapGestureRecognizer);

            Title = RalleLia.Resources.AppResources.PinPageCarousel_Title1;

        }

        /// <summary>
        /// Moves forward only when the current page is found and isn't the last, so a tap on the
        /// final slide does nothing.
        /// </summary>
        private void GoToNextPage()
        {
            var i = this.Children.IndexOf(this.CurrentPage);
            if (i >= 0 && i < this.Children.Count - 1)
            {
                this.CurrentPage = this.Children[++i];
            }
        }

        /// <summary>
        /// Indices 0 to 2 pick a title; any other index keeps the previous one.
        /// </summary>
        void Handle_CurrentPageChanged(object sender, System.EventArgs e)
        {
            var i = this.Children.IndexOf(this.CurrentPage);
            if (i == 0) Title = RalleLia.Resources.AppResources.PinPageCarousel_Title1;
            else if (i == 1) Title = RalleLia.Resources.AppResources.PinPageCarousel_Title2;
            else if (i == 2) Title = RalleLia.Resources.AppResources.PinPageCarousel_Title3;
        }
    }
}
