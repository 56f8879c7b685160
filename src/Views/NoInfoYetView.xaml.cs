using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using RalleLia.ViewModels;
using RalleLia.Models.Enums;

namespace RalleLia.Views
{

    /// <summary>
    /// /// <c>NoInfoYetView</c> page.
    /// </summary>
    /// <seealso cref="Xamarin.Forms.ContentPage" />
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInfoYetView : ContentPage
    {
        #region Private vars

        //! ViewModel
        private ViewModels.NoInfoYetViewModel viewModel;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NoInfoYetView"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        public NoInfoYetView(ENoInfoYetType type)
        {
            InitializeComponent();

            viewModel = Startup.ServiceProvider?.GetService<ViewModels.NoInfoYetViewModel>() ?? new ViewModels.NoInfoYetViewModel(null);
            viewModel.Navigation = Navigation;
            viewModel.Type = type;
            viewModel.CloseThisPage = () => Navigation.RemovePage(this);
            BindingContext = viewModel;
        }

    }
}
