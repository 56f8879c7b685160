/*
 * Modal page that loads a given web address into its browser control and closes itself by popping
 * the modal navigation stack.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavigationWebView : ContentPage
    {
        public string TitleText { get => Title; set => Title = value; }

        public NavigationWebView(string uri)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates Browser; the string converts
            // implicitly to a URL web source.
            Browser.Source = uri;
            Title = TitleText;
        }

        private void Close_Clicked(object sender, EventArgs e)
        {
            Navigation.PopModalAsync();
        }
    }
}
