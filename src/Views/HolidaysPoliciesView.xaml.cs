using RalleLia.Models;
using RalleLia.ViewModels;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Views
{
	/// <summary>
	/// Policies View code behid
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HolidaysPoliciesView : ContentPage
	{
		private HolidaysPoliciesViewModel viewModel;

		/// <summary>
		/// Policies constructor
		/// </summary>
		public HolidaysPoliciesView(ObservableCollection<HolidaysPolicy> holidayspolicies, long? holidaysPolicyId = null)
		{
			this.InitializeComponent();

			this.viewModel = Startup.ServiceProvider?.GetService<HolidaysPoliciesViewModel>() ?? new HolidaysPoliciesViewModel(null, null, null);
			this.viewModel.Navigation = this.Navigation;
			this.viewModel.HolidaysPolicyId = holidaysPolicyId;
			this.viewModel.HolidaysPolicies = holidayspolicies;
			this.viewModel.NameFocus = () => this.EntryName.Focus();
			this.viewModel.ShowDeleteToolbar = () => ShowDelete();
			this.BindingContext = viewModel;

			InitializeToolBar();
		}

		/// <summary>
		/// Método encargado de inicializar el toolbar
		/// </summary>
		private void InitializeToolBar()
		{
			this.ToolbarItems.Add(new ToolbarItem
			{
				IconImageSource = "toolbar_accept.png",
				Command = this.viewModel.SaveCommand,
				Priority = 1,
			});
		}

		/// <summary>
		/// Toolbar opcione para mostrar icono de eliminar en el Toolbar, solo si es edición
		/// </summary>
		private void ShowDelete()
		{
			this.ToolbarItems.Add(new ToolbarItem
			{
				IconImageSource = "toolbar_trash.png",
				Command = this.viewModel.DeleteCommand,
				Priority = 0
			});
		}
	}
}
