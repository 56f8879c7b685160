/*
 * Builds the manager's administration menu once the account licence is known, then sends each tap
 * either to a management screen or to a premium upgrade prompt. OnAppearing starts the licence
 * lookup on a background task. GetLicenceInfoAsync reuses the licence cached in GlobalVariables or
 * fetches it, then hands InitializeScreen to the main thread. InitializeScreen fills the list and
 * wires the tap handler, which reads the shared _licence field to decide, per option, whether a
 * free-plan account gets an analytics event and the upgrade dialog instead of the screen.
 * ViewCell_Tapped separately keeps only the most recently tapped cell highlighted.
 */
using RalleLia.ChronosAnalytics;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Pages.HolidaysPolicies;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Pages.MyCustomers;
using RalleLia.Pages.Projects;
using RalleLia.Pages.UserSchedules;
using RalleLia.Pages.WorkCalendars;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Manager
{
	public partial class EnterprisePage : ContentPage
	{
		/// <summary>
		/// Set by GetLicenceInfoAsync and read by HandleItemSelected; the list is only given items
		/// after this field holds a non-null licence.
		/// </summary>
		private Licence _licence;
		/// <summary>
		/// Singleton reference, also the source of the logged customer and user passed to
		/// analytics.
		/// </summary>
		private GlobalVariables _gv;
		private ListElement _optionCustomers, _optionProjects, _optionEmployees, _optionHolidaysPolicies, _optionWorkCalendars;
		/// <summary>
		/// Cell whose background was last highlighted, so the next tap can clear it.
		/// </summary>
		private ViewCell lastCell;

		public EnterprisePage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Loads information about the licence and sets up the UI.
		/// </summary>
		private async Task GetLicenceInfoAsync()
		{
			_gv = GlobalVariables.Instance;

			// A cached licence skips the call through the licence business layer.
			if (_gv.Licence == null)
			{
				_licence = await _gv.GetLicenceBL().GetLicenceAsync();
			}
			else
			{
				_licence = _gv.Licence;
			}

			// When no licence is obtained the list is never filled, so no option can be tapped.
			if (_licence != null)
			{
				// This method runs inside Task.Run from OnAppearing, so the list must be built on
				// the main thread.
				Device.BeginInvokeOnMainThread(() =>
				{
					// Premium stars are hidden only when the plan is CHRONOS_PREMIUM.
					InitializeScreen(_licence.ProductPlan == EProductPlans.CHRONOS_PREMIUM);
				});
			}
		}

		/// <summary>
		/// Cargamos el contenido de la pantalla.
		/// </summary>
		/// <param name="userHasPremiumLicence"></param>
		private void InitializeScreen(bool userHasPremiumLicence)
		{
			//Clientes
			_optionCustomers = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.Customers,
				ImageSource = "customer60.png",
				Name = AppResources.EnterprisePage_MenuCustomersTitle,
				Description = AppResources.EnterprisePage_MenuCustomersDescription,
				IsPremiumStarVisible = !userHasPremiumLicence
			};

			//Empleados
			_optionEmployees = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.Employees,
				ImageSource = "employee.png",
				Name = AppResources.EnterprisePage_MenuUsersTitle,
				Description = AppResources.EnterprisePage_MenuUsersDescription,
				IsPremiumStarVisible = false
			};

			//Proyectos
			_optionProjects = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.Projects,
				ImageSource = "projects60.png",
				Name = AppResources.EnterprisePage_MenuProjectsTitle,
				Description = AppResources.EnterprisePage_MenuProjectsDescription,
				IsPremiumStarVisible = !userHasPremiumLicence
			};

			//Licencias
			var optionLicences = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.Licences,
				ImageSource = "settings.png",
				Name = AppResources.EnterprisePage_MenuLicencesTitle,
				Description = AppResources.EnterprisePage_MenuLicencesDescription,
				IsPremiumStarVisible = false
			};

			//Horarios
			var optionSchedules = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.Schedules,
				ImageSource = "menu_schedules.png",
				Name = AppResources.EnterprisePage_MenuSchedulesTitle,
				Description = AppResources.EnterprisePage_MenuSchedulesDescription,
				IsPremiumStarVisible = !userHasPremiumLicence
			};

			//Políticas de Vacaciones
			_optionHolidaysPolicies = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.HolidaysPolicies,
				ImageSource = "holidayspolicy.png",
				Name = AppResources.EnterprisePage_MenuHolidaysPoliciesTitle,
				Description = AppResources.EnterprisePage_MenuHolidaysPoliciesDescription,
				IsPremiumStarVisible = !userHasPremiumLicence
			};

			//Calendario Laboral
			_optionWorkCalendars = new ListElement()
			{
				EnterpriseOption = EEnterpriseOption.WorkCalendars,
				ImageSource = "workcalendar.png",
				Name = AppResources.EnterprisePage_MenuWorkCalendarsTitle,
				Description = AppResources.EnterprisePage_MenuWorkCalendarsDescription,
				IsPremiumStarVisible = !userHasPremiumLicence
			};

			// The order added here is the display order, so employees appear first even though
			// customers are built first.
			var options = new List<ListElement>();
			options.Add(_optionEmployees);
			options.Add(_optionCustomers);
			options.Add(_optionProjects);
			options.Add(optionLicences);
			options.Add(optionSchedules);
			options.Add(_optionHolidaysPolicies);
			options.Add(_optionWorkCalendars);
			EnterpriseOptionList.ItemsSource = options;

			// OnAppearing rebuilds the screen on every appearance; removing before adding keeps a
			// single subscription, so one tap never navigates several times.
			EnterpriseOptionList.ItemTapped -= HandleItemSelected;
			EnterpriseOptionList.ItemTapped += HandleItemSelected;
		}

		/// <summary>
		/// Mostramos un aviso para que el usuario pueda comprar la versión Premium.
		/// </summary>
		/// <returns></returns>
		private async Task ShowPremiumInfo()
		{
			//Mostramos la info Premium
			var page = new PremiumWarningDialogPage();
			// A new dialog is created on each call, so the handler below is attached once per
			// dialog instance.
			Navigation.PushModalAsync(page);
			page.GotoPremiumEvent += PremiumWarningDialog_GotoPremiumEvent;
		}

		/// <summary>
		/// Se selecciona la opción de ir a Premium.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PremiumWarningDialog_GotoPremiumEvent(object sender, EventArgs e)
		{
			PremiumInfoPage premiumInfoPage = new PremiumInfoPage(true);
			Navigation.PushAsync(premiumInfoPage);
		}

		/// <summary>
		/// Navega a la opción seleccionada.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private async void HandleItemSelected(object sender, ItemTappedEventArgs e)
		{
			// Items are the ListElement objects placed in ItemsSource by InitializeScreen.
			var option = (ListElement)e.Item;

			switch (option.EnterpriseOption)
			{
				//Clientes.
				case EEnterpriseOption.Customers:

					// Free accounts get an analytics event naming the option and then the upgrade
					// dialog, instead of the customers screen.
					if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
					{
						// The parameters are built from the logged customer, the logged user and
						// the current licence.
						GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_customers", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EnterprisePage", "manager");

						ShowPremiumInfo();
					}
					else
					{
						//Gestión de clientes.
						var optionClients = new MyCustomersListPage();
						Navigation.PushAsync(optionClients);
					}
					break;
				
				//Usuarios.
				case EEnterpriseOption.Employees:
					//Gestión de empleados.
					Navigation.PushAsync(new EmployeesZonePage());
					// Employee management is open on every plan.
					break;
				
				//Proyectos.
				case EEnterpriseOption.Projects:
					
					// Same gate as customers, with its own analytics event name.
					if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
					{
						GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_projects", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EnterprisePage", "manager");
						ShowPremiumInfo();
					}
					else
					{
						//Gestión de Proyectos
						var projectListPage = new ProjectsListPage();
						Navigation.PushAsync(projectListPage);
					}
					break;
				
				//Licencia
				case EEnterpriseOption.Licences:
					
					// Licences are never gated; the plan only decides which account page opens.
					if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
					{
						//Cuenta Free.
						Navigation.PushAsync(new FreeAccountPage());
					}
					else
					{
						//Cuenta Premium.
						Navigation.PushAsync(new PremiumAccountPage());
					}
					break;
				
				//Horarios
				case EEnterpriseOption.Schedules:
					
					// Same gate as customers, with its own analytics event name.
					if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
					{
						GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_schedules", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EnterprisePage", "manager");
						ShowPremiumInfo();
					}
					else
					{
						//Gestión de Horatios
						var page = new UserSchedulesPage();
						Navigation.PushAsync(page);
					}
					break;
				
				//Políticas de Vacaciones
				case EEnterpriseOption.HolidaysPolicies:
					
					// Same gate as customers, with its own analytics event name.
					if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
					{
						GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_holidayspolicies", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EnterprisePage", "manager");
						ShowPremiumInfo();
					}
					else
					{
						//Gestión de Políticas de vacaciones
						var page = new HolidaysPoliciesListPage();
						Navigation.PushAsync(page);
					}
					break;

				//Calendario Laboral
				case EEnterpriseOption.WorkCalendars:
					
					// Same gate as customers, with its own analytics event name.
					if (_licence.ProductPlan == EProductPlans.CHRONOS_FREE)
					{
						GlobalVariables.Instance.FirebaseAnalytics.LogEvent("premium_workcalendars", new FirebaseParams(_gv.LoggedCustomer, _gv.LoggedUser, _licence).Params, "EnterprisePage", "manager");

						ShowPremiumInfo();
					}
					else
					{
						//Gestión de Calendarios laborales
						var page = new WorkCalendarListPage();
						Navigation.PushAsync(page);
					}
					break;
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// The licence lookup runs off the UI thread, so OnAppearing returns at once and the
			// screen view is logged before the list is built.
			Task.Run(async () => 
			{
				await GetLicenceInfoAsync();
			});

			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("EnterprisePage", "manager");
		}

		private void ViewCell_Tapped(object sender, EventArgs e)
		{
			// Clears the previous highlight so that only one cell looks selected.
			if (lastCell != null)
			{
				lastCell.View.BackgroundColor = Color.Transparent;
			}

			ViewCell viewCell = (ViewCell)sender;
			if (viewCell.View != null)
			{
				// A dynamic resource makes the highlight follow later changes to the
				// ListViewSelectedColor resource.
				viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
			}

			// Remembered so that the next tap can reset this cell's background.
			lastCell = viewCell;
		}
	}
}
