/*
 * Shows the work calendars, most recent year first, in a list that opens a detail page when
 * tapped, or shows an empty-state panel when none come back. The constructor starts a background
 * load of users and a first calendar load with the busy indicator. Pull-to-refresh and the detail
 * page's modified event reload without the indicator. Each load unhooks the tap handler before
 * fetching and hooks it again only when items exist, so a reload does not attach it twice.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Constants;
using RalleLia.Components;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.WorkCalendars
{
	public partial class WorkCalendarListPage : ContentPage
	{
		/// <summary>
		/// Cell highlighted by the last tap, kept so its background can be reset when another cell
		/// is tapped.
		/// </summary>
		ViewCell lastCell;
		BL.GlobalVariables _gv;
		List<WorkCalendar> _workCalendars;
		List<User> _users;

		public WorkCalendarListPage()
		{
			InitializeComponent();
			InitializeToolBar();

			_gv = BL.GlobalVariables.Instance;
			// Not awaited: _users stays null until this finishes, so a detail page opened before
			// then receives null.
			_ = Task.Run(async () => await LoadUsersAsync());

			WorkCalendarsList.IsPullToRefreshEnabled = true;
			WorkCalendarsList.RefreshCommand = new Command(() => LoadWorkCalendars(false));

			LoadWorkCalendars(true);
		}

		private void InitializeToolBar()
		{

			ToolbarItem addButtonWorkCalendar = new ToolbarItem("", "add.png", AddWorkCalendarAsync);

			ToolbarItems.Add(addButtonWorkCalendar);
		}

		/// <summary>
		/// Declared async void so the constructor, refresh command and modified event can start it
		/// without awaiting. Load failures are caught here and shown as an alert.
		/// </summary>
		private async void LoadWorkCalendars(bool showIndicator)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (showIndicator)
				{
					IndicatorPanel.IsVisible = true;
					indicator.IsRunning = true;
				}
			});

			try
			{
				await Task.Run(async () => await LoadWorkCalendarsAsync());
			}
			catch (Exception ex)
			{
				Device.BeginInvokeOnMainThread(() => DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok));
			}

			// Runs after success or failure, ending the pull-to-refresh spinner and hiding the
			// indicator only if this call showed it.
			Device.BeginInvokeOnMainThread(() =>
			{
				WorkCalendarsList.IsRefreshing = false;
				if (showIndicator)
				{
					IndicatorPanel.IsVisible = false;
					indicator.IsRunning = false;
				}
			});
		}

		private async Task LoadWorkCalendarsAsync()
		{
			// Removed before the fetch and added back only for a non-empty list, so repeated loads
			// keep a single subscription.
			WorkCalendarsList.ItemTapped -= HandleItemSelected;

			_workCalendars = await _gv.GetWorkCalendarsBL().GetAllWorkCalendarsAsync();
			// Sorted by Year descending so the most recent calendar is at the top.
			_workCalendars = _workCalendars.OrderByDescending(o => o.Year).ToList();

			Device.BeginInvokeOnMainThread(() =>
			{
				if (_workCalendars == null || _workCalendars.Count == 0)
				{
					StackNoWorkCalendars.IsVisible = true;
					WorkCalendarsList.IsVisible = false;
				}
				else
				{
					StackNoWorkCalendars.IsVisible = false;
					WorkCalendarsList.IsVisible = true;

					WorkCalendarsList.ItemsSource = _workCalendars;
					WorkCalendarsList.IsRefreshing = false;
					WorkCalendarsList.ItemTapped += HandleItemSelected;
				}
			});
		}

		private void HandleItemSelected(object sender, ItemTappedEventArgs e)
		{

			var selectedWorkCalendar = (ChronosApi.Models.WorkCalendars.WorkCalendar)e.Item;

			// The detail page gets the chosen Id and the whole loaded list, and reports edits
			// through the same event the add button uses, which triggers a reload.
			WorkCalendarPage viewPage = new WorkCalendarPage(selectedWorkCalendar.Id, _workCalendars);
			viewPage._users = _users;
			viewPage.WorkCalendarModifiedEvent += ViewPage_WorkCalendarModifiedEvent;
			Navigation.PushAsync(viewPage);
		}

		private async void AddWorkCalendarAsync()
		{
			// Built without an Id, which is the create path. It still receives the current list.
			WorkCalendarPage viewPage = new WorkCalendarPage(_workCalendars);

			viewPage.WorkCalendarModifiedEvent += ViewPage_WorkCalendarModifiedEvent;
			await Navigation.PushAsync(viewPage);
		}

		private void ViewPage_WorkCalendarModifiedEvent(object sender, EventArgs e)
		{
			LoadWorkCalendars(false);
		}

		private async Task LoadUsersAsync()
		{
			_users = await _gv.GetUsersBL().GetAllAsync();
		}

		private void ViewCell_Tapped(object sender, EventArgs e)
		{
			if (lastCell != null)
			{
				lastCell.View.BackgroundColor = Color.Transparent;
			}

			// The previous cell is cleared to transparent first, so only one cell stays
			// highlighted.
			var viewCell = (ViewCell)sender;
			if (viewCell.View != null)
			{
				// A dynamic resource is used so the highlight follows the current value of
				// ListViewSelectedColor.
				viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
			}
			lastCell = viewCell;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Logs a screen view to Firebase Analytics each time the page appears.
			BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkCalendarListPage", "workcalendars");
		}

	}
}
