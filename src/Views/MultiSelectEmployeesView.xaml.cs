/*
 * Creates the employee multi-select page and connects it to a view model, which the XAML bindings
 * use.
 */
using RalleLia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
    public partial class MultiSelectEmployeesView : ContentPage
    {
        private MultiSelectEmployeesViewModel viewModel;

        /// <summary>
        /// Constructor
        /// </summary>
        public MultiSelectEmployeesView()
        {
            InitializeComponent();

            // Falls back to a view model built with null when there is no service provider or it
            // does not supply one.
            this.viewModel = Startup.ServiceProvider?
                .GetService<MultiSelectEmployeesViewModel>() ?? new MultiSelectEmployeesViewModel(null);

            this.viewModel.Navigation = this.Navigation;
            this.BindingContext = this.viewModel;
        }
    }
}
