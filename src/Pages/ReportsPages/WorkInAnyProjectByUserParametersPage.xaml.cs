/*
 * Collects one employee and a date range, asks the reports layer for a spreadsheet of the work
 * that user did in any project, and then opens ReportGeneratedPage. Users load in the background
 * into PickerUsers in the same order as _users. GenerateReport can therefore map the picker index
 * straight to a User.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Components;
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
	public partial class WorkInAnyProjectByUserParametersPage : ContentPage
	{
		private GlobalVariables _gv;
		private List<User> _users;
		private DateFilter _dateFilter;

		public WorkInAnyProjectByUserParametersPage()
		{
			InitializeComponent();

			InitializeToolBar();

			_gv = GlobalVariables.Instance;
			// This call is not awaited, so _users is null and the picker is empty until loading
			// finishes.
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
				// Puts enabled users first; picker items are added in this order, so a picker
				// index equals a _users index.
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

			// 0 marks that no user is picked, which shows LabelEmptyUser and skips the report.
			long userId = 0;
			int idx = PickerUsers.SelectedIndex;
			if (idx >= 0)
			{
				LabelEmptyUser.IsVisible = false;

				User user = _users[idx];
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
				// Unlike the workday report, this path applies no licence check and no limit on
				// the date range.
				await _gv.GetReportsBL().GenerateWorkDoneInAnyProjectByUserInExcel(userId, startDate, endDate);

				Device.BeginInvokeOnMainThread(() =>
				{
					//Open page on xls format
					Navigation.PushAsync(new ReportGeneratedPage());
				});
			}
			Indicator.IsVisible = false;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkInAnyProjectByUserParametersPage", "reportspages");
		}		
	}
}
