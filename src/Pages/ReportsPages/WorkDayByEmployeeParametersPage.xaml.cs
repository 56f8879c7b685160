/*
 * Collects one employee and a date range, asks the reports layer to build a workdays spreadsheet,
 * and then opens ReportGeneratedPage. The constructor starts LoadUsersAsync in the background.
 * That method fills PickerUsers on the main thread in the same order as _users, so a picker index
 * is also an index into _users. GenerateReport reads that index and the DateFilter dates. On the
 * free plan it narrows or stops requests whose start date is more than one month back.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Components;
using RalleLia.Pages.InAppPurchase;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkDayByEmployeeParametersPage : ContentPage
	{
		private GlobalVariables _gv;
		private List<User> _users;

		private DateFilter _dateFilter;

		public WorkDayByEmployeeParametersPage()
		{
			InitializeComponent();

			InitializeToolBar();

			_gv = GlobalVariables.Instance;
			// This call is not awaited, so the page is shown while users load and _users stays
			// null until the call returns.
			Task.Run(async () => await LoadUsersAsync());

			CreateDateFilter();
		}
		private void CreateDateFilter()
		{
			_dateFilter = new DateFilter(6,1);
			StackDateFilter.Children.Add(_dateFilter);
		}

		private async Task LoadUsersAsync()
		{
			_users = await _gv.GetUsersBL().GetAllAsync();
			//load all users on picker
			if (_users != null)
			{
				// Sorting before the picker is filled keeps picker positions equal to _users
				// positions, with enabled users first.
				_users = _users.OrderBy(o => o.Disabled).ToList();
				Device.BeginInvokeOnMainThread(() =>
				{
					PickerUsers.Items.Clear();
					foreach (User user in _users)
					{
						if (!user.Disabled)
						{
							PickerUsers.Items.Add(user.ToString()); //items names
						}
						else
						{
							PickerUsers.Items.Add(user.ToString() + AppResources.Employee_Disabled); //items names
						}
					}
					PickerUsers.SelectedIndex = 0;
				});
			}
		}

		private void InitializeToolBar()
		{
			ToolbarItem toolbarItem_Ok = new ToolbarItem("OK", "", () => GenerateReport());
			ToolbarItems.Add(toolbarItem_Ok);
		}

		private async void GenerateReport()
		{
			Indicator.IsVisible = true;
			// Stays 0 when nothing is picked, and that skips report generation below.
			long userId = 0;

			int idxUser = PickerUsers.SelectedIndex;
			if (idxUser >= 0)
			{
				LabelEmptyUser.IsVisible = false;

				User user = _users[idxUser];
				userId = user.Id;
			}
			else
			{
				LabelEmptyUser.IsVisible = true;
			}

			if (userId > 0)
			{
				Tuple<DateTime, DateTime> dates = _dateFilter.GetDates();
				DateTime startDate = dates.Item1;
				DateTime endDate = dates.Item2;

				bool reportGenerated = false;
				// The licence is fetched once and kept on the shared GlobalVariables for later
				// calls.
				if (_gv.Licence == null)
				{
					_gv.Licence = await _gv.GetLicenceBL().GetLicenceAsync();
				}
				if (_gv.Licence.ProductPlan == 0)//FREE
				{
					//Must be current month or one month ago
					if (startDate < DateTime.UtcNow.AddMonths(-1))
					{
						if (_gv.LoggedUser.Role == ERole.Manager)
						{
							bool resp = await DisplayAlert(AppResources.Alert_Warning,
															 AppResources.FilterTimeRecord_OnlyAvailableInPremium,
															 AppResources.FilterTimeRecord_YesPlease,
															 AppResources.Alert_Cancel);
							if (resp)
							{
								// Accepting opens the premium page and leaves reportGenerated
								// false, so no report page is pushed.
								Navigation.PushAsync(new PremiumInfoPage(true));
							}
							else
							{
								await DisplayAlert(AppResources.Alert_Warning, AppResources.FilterTimeRecord_OnlyShownLastMonth, AppResources.Alert_Ok);
								startDate = DateTime.UtcNow.AddMonths(-1);
								await _gv.GetReportsBL().GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
								reportGenerated = true;
							}
						}
						else
						{
							startDate = DateTime.UtcNow.AddMonths(-1);
							await _gv.GetReportsBL().GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
							reportGenerated = true;
						}
					}
					else
					{
						await _gv.GetReportsBL().GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
						reportGenerated = true;
					}
				}
				else
				{
					await _gv.GetReportsBL().GenerateWorkdaysByEmployeeInDateIntervalInExcelAsync(userId, startDate, endDate);
					reportGenerated = true;
				}

				if (reportGenerated)
				{
					// The report page is pushed on the main thread after the spreadsheet call
					// completes.
					Device.BeginInvokeOnMainThread(() =>
					{                       //Open page on xls format
						Navigation.PushAsync(new ReportGeneratedPage());
					});
				}
			}

			Indicator.IsVisible = false;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkDayByEmployeeParametersPage", "reportspages");
		}		
	}
}
