/*
 * Lets the user choose several employees and a date range, then builds one workdays spreadsheet
 * for all of them and opens ReportGeneratedPage. The enabled users start out as the selection.
 * Focusing the EntryUsers field opens ReportsSelectUsersPage with _users and _selectedusers. That
 * page's event then replaces both the selection and the comma-separated names shown in the entry.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Helpers;
using RalleLia.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WorkDayMultipleEmployeesParametersPage : ContentPage
	{
		private GlobalVariables _gv;

		private List<User> _users;
		private List<User> _selectedusers;

		private DateFilter _dateFilter;

		public WorkDayMultipleEmployeesParametersPage()
		{
			InitializeComponent();

			InitializeToolBar();

			_gv = GlobalVariables.Instance;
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
			// Every enabled user starts out selected; disabled users can only be added on the
			// picker page.
			_selectedusers = _users.Where(w => w.Disabled == false).ToList().DeepCopy();
			Device.BeginInvokeOnMainThread(() =>
			{
				EntryUsers.Text = GetUsersNames(_selectedusers);
			});
		}

		private void InitializeToolBar()
		{
			ToolbarItem toolbarItem_Ok = new ToolbarItem("OK", "", () => GenerateReport());
			ToolbarItems.Add(toolbarItem_Ok);
		}

		private async void GenerateReport()
		{
			Indicator.IsVisible = true;
			Tuple<DateTime, DateTime> dates = _dateFilter.GetDates();
			DateTime startDate = dates.Item1;
			DateTime endDate = dates.Item2;

			List<long> userIds = new List<long>();
			// A null selection, before users have loaded, sends an empty id list.
			if (_selectedusers != null)
			{
				foreach (User user in _selectedusers)
				{
					userIds.Add(user.Id);
				}
			}

			await _gv.GetReportsBL().GenerateWorkdaysByMultipleEmployeesInDateIntervalInExcelAsync(userIds, startDate, endDate);
			Device.BeginInvokeOnMainThread(() =>
			{
				//Open page on xls format
				Navigation.PushAsync(new ReportGeneratedPage());
			});

			Indicator.IsVisible = false;
		}

		private void HandleUsersFocused(object sender, FocusEventArgs e)
		{
			// The entry serves as a trigger rather than for typing: focus is dropped and the
			// picker page is opened instead.
			Device.BeginInvokeOnMainThread(() =>
			{
				EntryUsers.Unfocus();
			});

			// Focus can fire more than once, so if the picker page is already on top of the stack
			// no second copy is pushed.
			if (Navigation.NavigationStack[Navigation.NavigationStack.Count - 1] is ReportsSelectUsersPage)
			{
				return;//to prevent double time opening the page
			}
			ReportsSelectUsersPage page = new ReportsSelectUsersPage(_users, _selectedusers);
			page.UsersSelectedModifiedEvent += ViewPage_UsersSelectedModifiedEvent;
			Navigation.PushAsync(page);
		}

		void ViewPage_UsersSelectedModifiedEvent(List<User> selectedUsers)
		{
			// Names are shown sorted by Name, but _selectedusers keeps the order the picker page
			// built.
			EntryUsers.Text = GetUsersNames(selectedUsers.OrderBy(o => o.Name).ToList());
			_selectedusers = selectedUsers;
		}

		/// <summary>
		/// Joins names with ", ", so Ana and Ben give "Ana, Ben"; null gives an empty string.
		/// </summary>
		private string GetUsersNames(List<User> users)
		{
			if (users == null)
			{
				return "";
			}

			string usersnames = "";
			foreach (User user in users)
			{
				if (usersnames == "")
				{
					usersnames = user.Name;
				}
				else
				{
					usersnames += ", " + user.Name;
				}
			}
			return usersnames;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkDayMultipleEmployeesParametersPage", "reportspages");
		}	
	}
}
