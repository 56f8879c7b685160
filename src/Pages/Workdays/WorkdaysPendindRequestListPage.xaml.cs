/*
 * Lists the customer's pending time-record requests and opens a request page when one is tapped,
 * or shows an empty-state panel when none are returned. The constructor and pull-to-refresh both
 * go through LoadWorkdaysPendingRequests, which fetches on a background task. That method then
 * resets the refresh and indicator state on the main thread. A change reported by the request page
 * reloads without the indicator. The tap handler is unsubscribed before each fetch and subscribed
 * again only when the list has items.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Constants;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Workdays
{
	public partial class WorkdaysPendingRequestListPage : ContentPage
	{
		BL.GlobalVariables _gv;
		ViewCell lastCell;
		List<ChronosApi.Models.TimeRecordPendingRequest> _WorkdaysPendingRequests;
		int _yearSelected;
		ChronosApi.Models.HolidaysRequests.EHolidaysRequestStatusModel _statusSelected;
		ChronosApi.Models.HolidaysRequests.HolidaysRequestSummaryDTO _holidaysRequestSummaryy;

		public WorkdaysPendingRequestListPage()
		{
			InitializeComponent();
			_gv = BL.GlobalVariables.Instance;
			WorkdaysPendingRequestList.IsPullToRefreshEnabled = true;
			WorkdaysPendingRequestList.RefreshCommand = new Command(() => LoadWorkdaysPendingRequests(false));

			LoadWorkdaysPendingRequests(true);
		}

		/// <summary>
		/// Returns at once; the load runs on a discarded task, so callers never wait for it or see
		/// its exceptions.
		/// </summary>
		private void LoadWorkdaysPendingRequests(bool showIndicator)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				if (showIndicator)
				{
					IndicatorPanel.IsVisible = true;
					indicator.IsRunning = true;
				}
			});

			_ = Task.Run(async () =>
			{
				try
				{
					await LoadWorkdaysPendingRequestsAsync();
				}
				catch (Exception ex)
				{
					// Exceptions are handled inside the task, because nothing observes the
					// discarded task; the alert is marshalled to the main thread.
					Device.BeginInvokeOnMainThread(async () => await DisplayAlert(Resources.AppResources.Alert_Warning, ex.Message, Resources.AppResources.Alert_Ok));
				}
				finally
				{
					// The finally block clears the spinner and indicator whether the fetch
					// succeeded or failed.
					Device.BeginInvokeOnMainThread(() =>
					{
						WorkdaysPendingRequestList.IsRefreshing = false;
						if (showIndicator)
						{
							IndicatorPanel.IsVisible = false;
							indicator.IsRunning = false;
						}
					});
				}
			});
		}

		private async Task LoadWorkdaysPendingRequestsAsync()
		{
			// Detached during the fetch and reattached only for a non-empty result, so repeated
			// loads keep a single subscription.
			WorkdaysPendingRequestList.ItemTapped -= HandleItemSelected;

			_WorkdaysPendingRequests = await _gv.GetTimeRecordBL().GetPendingRequestsByCustomerAsync();

			Device.BeginInvokeOnMainThread(() =>
			{
				// Stops the refresh spinner as soon as data arrives, before the finally block
				// runs.
				WorkdaysPendingRequestList.IsRefreshing = false;
				if (_WorkdaysPendingRequests == null || _WorkdaysPendingRequests.Count == 0)
				{
					StackNoWorkdaysPendingRequest.IsVisible = true;
					WorkdaysPendingRequestList.IsVisible = false;
				}
				else
				{
					StackNoWorkdaysPendingRequest.IsVisible = false;
					WorkdaysPendingRequestList.IsVisible = true;

					WorkdaysPendingRequestList.ItemsSource = _WorkdaysPendingRequests;
					WorkdaysPendingRequestList.ItemTapped += HandleItemSelected;
				}
			});
		}

		private void HandleItemSelected(object sender, ItemTappedEventArgs e)
		{

			var selectedWorkdaysPendingRequests = (ChronosApi.Models.TimeRecordPendingRequest)e.Item;

			// The request page is keyed by the tapped item's id and operationType; its modified
			// event triggers a reload of this list.
			WorkdayPendingRequestPage viewPage = new Pages.Workdays.WorkdayPendingRequestPage(selectedWorkdaysPendingRequests.id, selectedWorkdaysPendingRequests.operationType);
			viewPage.OnModifiedEvent += ModifiedEvent;
			Navigation.PushAsync(viewPage);
		}

		private void ModifiedEvent(object sender, EventArgs e)
		{
			LoadWorkdaysPendingRequests(false);
		}

		private void ViewCell_Tapped(object sender, EventArgs e)
		{
			// Only one cell stays highlighted: the previous one goes back to transparent before
			// the tapped one takes ListViewSelectedColor.
			if (lastCell != null)
			{
				lastCell.View.BackgroundColor = Color.Transparent;
			}

			var viewCell = (ViewCell)sender;
			if (viewCell.View != null)
			{
				viewCell.View.SetDynamicResource(BackgroundColorProperty, "ListViewSelectedColor");
			}
			lastCell = viewCell;
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Logs a screen view to Firebase Analytics on every appearance, including returns from
			// the request page.
			BL.GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkdaysPendingRequestListPage", "workdays");
		}

	}
}
