/*
 * Lets the user add a new pause or edit an existing one inside a workday, using date, time and
 * reason pickers. One constructor prefills the fields for a new pause and the other loads an
 * existing PauseItem and locks the fields of any validated start or end. The Ok toolbar item runs
 * SelectPauseInformation, which adjusts the picked times, checks them with IsOK and writes them
 * back into the shared _pauseitem. It then raises both events and leaves the page, so the caller
 * reads the result from _pauseitem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models.Enums;
using RalleLia.Helpers;
using RalleLia.Pages.Dialogs;
using RalleLia.Pages.Projects;
using RalleLia.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.Workdays
{
	public partial class WorkdayEditPausesPage : ContentPage
	{
		/// <summary>
		/// Pauses already in the workday, checked for overlap with the pause being edited.
		/// </summary>
		List<PauseItem> _pausesList;
		/// <summary>
		/// Project intervals of the workday; a pause must not overlap any of them.
		/// </summary>
		List<ProjectItem> _projectsList;
		/// <summary>
		/// The pause being created or edited; SelectPauseInformation writes its result into this
		/// same instance, so the caller can read it once an event fires.
		/// </summary>
		public PauseItem _pauseitem { get; set; }
		/// <summary>
		/// Workday bounds, used both to nudge boundary times by a second and to check that the
		/// pause lies within the workday.
		/// </summary>
		DateTime _workdayStart;
		DateTime _workdayEnd;


		public event EventHandler PauseAddedEvent;
		public event EventHandler PauseModifiedEvent;

		/// <summary>
		/// Constructor for a new pause: start defaults to the workday start, truncated to the
		/// minute, and end to midnight on the same date.
		/// </summary>
		public WorkdayEditPausesPage(List<PauseItem> pausesList, List<ProjectItem> projectsList, DateTime workdayStart, DateTime workdayEnd)
		{
			try
			{
				Waiting(true);
				InitializeComponent();
				InitializeToolBar();
				LoadPauseReasons();
				_pauseitem = new PauseItem();
				_pausesList = pausesList;
				_projectsList = projectsList;
				_workdayStart = workdayStart;
				_workdayEnd = workdayEnd;
				TitleAction.Text = RalleLia.Resources.AppResources.WorkdayEditPausesPage_AddAction;

				PickerStartDate.Date = workdayStart;
				PickerStartTime.Time = new TimeSpan(workdayStart.TimeOfDay.Hours, workdayStart.TimeOfDay.Minutes, 0);
				PickerEndDate.Date = workdayStart;
				PickerEndTime.Time = new TimeSpan(0, 0, 0);
				// No reason is selected, so IsOK rejects saving until the user picks one; the
				// handler is attached after this so it does not run during setup.
				PickerPauseReason.SelectedIndex = -1;
				PickerPauseReason.SelectedIndexChanged += PickerPauseReason_SelectedIndexChanged;

			}
			catch (Exception)
			{
				DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.ErrorException, RalleLia.Resources.AppResources.Alert_Ok);
			}
			finally
			{
				Waiting(false);
			}

		}
		/// <summary>
		/// Constructor for an existing pause; a validated start or end has its pickers, switch and
		/// reason picker disabled and coloured, and the info panel shown.
		/// </summary>
		public WorkdayEditPausesPage(List<PauseItem> pausesList, List<ProjectItem> projectsList, PauseItem pauseItem, DateTime workdayStart, DateTime workdayEnd)
		{
			try
			{
				Waiting(true);
				InitializeComponent();
				InitializeToolBar();
				LoadPauseReasons();
				_pauseitem = pauseItem;
				_pausesList = pausesList;
				_projectsList = projectsList;
				_workdayStart = workdayStart;
				_workdayEnd = workdayEnd;

				PickerStartDate.Date = pauseItem.DateStart;
				PickerStartTime.Time = pauseItem.DateStart.TimeOfDay;
				SwitchMaintainPositionStart.IsToggled = pauseItem.PauseStartMaintainPosition;
				if (pauseItem.StartValidate)
				{
					PickerStartDate.IsEnabled = false;
					PickerStartDate.BackgroundColor = RentariaColors.LightRed;
					PickerStartTime.IsEnabled = false;
					PickerStartTime.BackgroundColor = RentariaColors.LightRed;
					SwitchMaintainPositionStart.IsEnabled = false;

					PickerPauseReason.BackgroundColor = RentariaColors.LightRed;
					PickerPauseReason.IsEnabled = false;
					InfoValidatePanel.IsVisible = true;

				}

				PickerEndDate.Date = pauseItem.DateEnd;
				PickerEndTime.Time = pauseItem.DateEnd.TimeOfDay;
				SwitchMaintainPositionEnd.IsToggled = pauseItem.PauseEndMaintainPosition;
				if (pauseItem.EndValidate)
				{
					PickerEndDate.IsEnabled = false;
					PickerEndDate.BackgroundColor = RentariaColors.LightRed;
					PickerEndTime.IsEnabled = false;
					PickerEndTime.BackgroundColor = RentariaColors.LightRed;
					SwitchMaintainPositionEnd.IsEnabled = false;

					PickerPauseReason.BackgroundColor = RentariaColors.LightRed;
					PickerPauseReason.IsEnabled = false;
					InfoValidatePanel.IsVisible = true;

				}
				TitleAction.Text = RalleLia.Resources.AppResources.WorkdayEditPausesPage_EditAction;

				// The handler is attached before the reason is restored, so selecting Other here
				// shows the description stack; the text is set afterwards because the handler
				// clears it for any other reason.
				PickerPauseReason.SelectedIndexChanged += PickerPauseReason_SelectedIndexChanged;
				if (pauseItem.PauseReason.HasValue)
					PickerPauseReason.SelectedItem = pauseItem.PauseReason.Value.ToFriendlyString();
				EntryDescription.Text = pauseItem.PauseExtraInformation;

			}
			catch (Exception)
			{
				DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.ErrorException, RalleLia.Resources.AppResources.Alert_Ok);
			}
			finally
			{
				Waiting(false);
			}

		}


		/// <summary>
		/// Index 4 is Other in the order LoadPauseReasons adds items; any other choice hides and
		/// empties the free-text description.
		/// </summary>
		private void PickerPauseReason_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (PickerPauseReason.SelectedIndex == 4)
			{
				StackOtherDescription.IsVisible = true;
			}
			else
			{
				EntryDescription.Text = "";
				StackOtherDescription.IsVisible = false;
			}
		}

		/// <summary>
		/// Resets the form to Breakfast (index 0) and midnight today for both ends.
		/// </summary>
		public void CleanFields()
		{
			EntryDescription.Text = "";

			PickerPauseReason.SelectedIndex = 0;

			PickerStartDate.Date = DateTime.Today;
			PickerEndDate.Date = DateTime.Today;
			PickerStartTime.Time = new TimeSpan(0, 0, 0);
			PickerEndTime.Time = new TimeSpan(0, 0, 0);
		}

		/// <summary>
		/// The order of these items defines the indexes that GetReason, GetDescription and the
		/// selection handler rely on; changing it means changing all of them.
		/// </summary>
		private void LoadPauseReasons()
		{
			PickerPauseReason.Items.Add(EPauseReason.Breakfast.ToFriendlyString());
			PickerPauseReason.Items.Add(EPauseReason.Lunch.ToFriendlyString());
			PickerPauseReason.Items.Add(EPauseReason.Doctor.ToFriendlyString());
			PickerPauseReason.Items.Add(EPauseReason.Personal.ToFriendlyString());
			PickerPauseReason.Items.Add(EPauseReason.Other.ToFriendlyString());


		}

		private void InitializeToolBar()
		{
			ToolbarItem TbPauseInformation = new ToolbarItem(RalleLia.Resources.AppResources.Ok, "", SelectPauseInformation, ToolbarItemOrder.Default);
			ToolbarItems.Add(TbPauseInformation);
		}

		/// <summary>
		/// Compares the two values to the minute; if they match, it returns the workday time one
		/// second inside the workday, otherwise the picked value unchanged.
		/// </summary>
		private DateTime SetSecondsToSameWorkday(DateTime IntervalDate, DateTime Workday, bool startdate)
		{


			string _dateinterval = IntervalDate.ToString("yyyyMMddHHmm");
			string _workday = Workday.ToString("yyyyMMddHHmm");


			// Example: workday start 08:00:30 and a picked start of 08:00 give equal strings, so
			// the start becomes 08:00:31; a workday end of 17:00:45 and a picked end of 17:00 give
			// 17:00:44. This keeps a pause that begins or ends in the same minute as the workday
			// inside it for the later range checks.
			if (_dateinterval == _workday)
			{
				if (startdate)
				{
					return Workday.AddSeconds(1);

				}
				else
				{
					return Workday.AddSeconds(-1);
				}
			}
			else
			{
				return IntervalDate;
			}


		}


		/// <summary>
		/// Handler for the Ok toolbar item; validation failures show an alert and leave the page
		/// open with _pauseitem unchanged.
		/// </summary>
		async void SelectPauseInformation()
		{
			try
			{
				Waiting(true);

				// The picker date and time are combined into one DateTime, then nudged against the
				// matching workday bound.
				DateTime _pauseDateStart = SetSecondsToSameWorkday(PickerStartDate.Date + PickerStartTime.Time, _workdayStart, true);
				DateTime _pauseDateEnd = SetSecondsToSameWorkday(PickerEndDate.Date + PickerEndTime.Time, _workdayEnd, false);

				if (!await IsOK(_pauseDateStart, _pauseDateEnd))
				{
					return;
				}

				_pauseitem.DateStart = _pauseDateStart;
				// The display strings use the short general "g" format of the current culture.
				_pauseitem.DateStartstring = _pauseitem.DateStart.ToString("g");
				_pauseitem.DateEnd = _pauseDateEnd;
				_pauseitem.DateEndstring = _pauseitem.DateEnd.ToString("g");
				_pauseitem.PauseReason = GetReason();
				_pauseitem.Image = (_pauseitem.PauseReason != null) ? _pauseitem.PauseReason.Value.GetImageFile() : "";

				_pauseitem.PauseStartMaintainPosition = SwitchMaintainPositionStart.IsToggled;
				_pauseitem.PauseEndMaintainPosition = SwitchMaintainPositionEnd.IsToggled;

				if (EntryDescription.IsVisible)
				{
					_pauseitem.PauseExtraInformation = EntryDescription.Text;
				}
				else
				{
					_pauseitem.PauseExtraInformation = "";
				}

				//quitar segundos y milisengundos.
				DateTime pauseDateStart = _pauseitem.DateStart.AddSeconds(_pauseitem.DateStart.Second * -1);
				pauseDateStart = pauseDateStart.AddMilliseconds(pauseDateStart.Millisecond * -1);

				DateTime pauseDateEnd = _pauseitem.DateEnd.AddSeconds(_pauseitem.DateEnd.Second * -1);
				pauseDateEnd = pauseDateEnd.AddMilliseconds(pauseDateEnd.Millisecond * -1);

				TimeSpan originalDuration = pauseDateEnd.Subtract(pauseDateStart);

				_pauseitem.Duration = Convert.ToInt64(originalDuration.TotalSeconds).ToReadableString(false);


				// Both events are raised whenever they have subscribers, whichever constructor
				// built the page.
				if (PauseAddedEvent != null)
				{
					PauseAddedEvent(this, null);
				}

				if (PauseModifiedEvent != null)
				{
					PauseModifiedEvent(this, null);
				}


				Navigation.PopAsync();


			}
			catch (Exception)
			{
				await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.ErrorException, RalleLia.Resources.AppResources.Alert_Ok);
			}
			finally
			{
				Waiting(false);
			}



		}

		/// <summary>
		/// Checks run in this order and stop at the first failure, each with its own alert: no
		/// reason selected, start not before end, overlap with another pause, outside the workday,
		/// overlap with a project.
		/// </summary>
		private async Task<bool> IsOK(DateTime workDateStart, DateTime workDateEnd)
		{
			if (PickerPauseReason.SelectedIndex == -1)
			{
				await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.WorkdayEditPausesPage_ErrorPauseReason, RalleLia.Resources.AppResources.Alert_Ok);
				return false;
			}

			if (workDateStart >= workDateEnd)
			{
				await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.WorkdayEditPausesPage_ErrorStartEndDate, RalleLia.Resources.AppResources.Alert_Ok);
				return false;
			}

			if (IsInPausesList(workDateStart, workDateEnd))
			{
				await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.WorkdayEditPausesPage_ErrorDateInInterval, RalleLia.Resources.AppResources.Alert_Ok);
				return false;
			}

			if (!IsInWorkday(workDateStart, workDateEnd))
			{
				await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.WorkdayEditPausesPage_ErrorDateOutWorkday, RalleLia.Resources.AppResources.Alert_Ok);
				return false;
			}

			if (IsInProjectsList(workDateStart, workDateEnd))
			{
				await DisplayAlert(RalleLia.Resources.AppResources.Alert_Warning, RalleLia.Resources.AppResources.WorkdayEditPausesPage_PauseInProjectInterval, RalleLia.Resources.AppResources.Alert_Ok);
				return false;
			}


			return true;
		}



		/// <summary>
		/// Maps the picker index back to the enum using the order of LoadPauseReasons; -1 or any
		/// other index gives null.
		/// </summary>
		public EPauseReason? GetReason()
		{
			switch (PickerPauseReason.SelectedIndex)
			{
				case 0:
					return EPauseReason.Breakfast;

				case 1:
					return EPauseReason.Lunch;

				case 2:
					return EPauseReason.Doctor;

				case 3:
					return EPauseReason.Personal;

				case 4:
					return EPauseReason.Other;

				default:
					return null;
			}
		}

		public string GetDescription()
		{
			if (PickerPauseReason.SelectedIndex == 4)
			{
				return EntryDescription.Text;
			}
			return "";
		}

		/// <summary>
		/// The current pause is left out by PauseItemId, so an edited pause is not reported as
		/// overlapping itself.
		/// </summary>
		private bool IsInPausesList(DateTime dateStart, DateTime dateEnd)
		{
			try
			{
				DateTimeRange range = new DateTimeRange(dateStart, dateEnd);
				var returnValue = false;

				foreach (PauseItem pauseitem in _pausesList.Where(w => w.PauseItemId != _pauseitem.PauseItemId).ToList())
				{
					DateTimeRange originalRange = new DateTimeRange(pauseitem.DateStart, pauseitem.DateEnd);
					if (originalRange.Intersects(range))
					{
						returnValue = true;
						break;
					}
				}
				return returnValue;
			}
			catch (Exception)
			{
				// Any exception counts as an overlap, so IsOK rejects the pause.
				return true;
			}
		}

		private bool IsInProjectsList(DateTime dateStart, DateTime dateEnd)
		{
			try
			{
				DateTimeRange range = new DateTimeRange(dateStart, dateEnd);
				var returnValue = false;

				foreach (ProjectItem projectitem in _projectsList)
				{
					DateTimeRange projectRange = new DateTimeRange(projectitem.startDate, projectitem.endDate);
					if (projectRange.Intersects(range))
					{
						returnValue = true;
						break;
					}
				}
				return returnValue;
			}
			catch (Exception)
			{
				// As with pauses, an exception is reported as an overlap and blocks saving.
				return true;
			}
		}


		/// <summary>
		/// True only when the pause lies inside the workday range, possibly sharing its start or
		/// end or equal to it; any other intersection type, including partial overlap, is rejected.
		/// </summary>
		private bool IsInWorkday(DateTime pauseStart, DateTime pauseEnd)
		{
			try
			{
				var returnValue = false;

				DateTimeRange intervalRange = new DateTimeRange(_workdayStart, _workdayEnd);
				DateTimeRange range = new DateTimeRange(pauseStart, pauseEnd);
				IntersectionType intersectionType = intervalRange.GetIntersectionType(range);

				if (IntersectionType.ContainedInRange == intersectionType ||
					IntersectionType.ContainedInRangeAndSameStart == intersectionType ||
					IntersectionType.ContainedInRangeAndSameEnd == intersectionType ||
					IntersectionType.RangesEqauled == intersectionType)
				{
					returnValue = true;
				}

				return returnValue;
			}
			catch (Exception)
			{
				// Here an exception counts as inside the workday, so this check does not block
				// saving.
				return true;
			}
		}

		/// <summary>
		/// Runs the updates on the main thread so that the calls from the constructors and the
		/// async handler all change the UI there.
		/// </summary>
		void Waiting(bool wait)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				ai.IsRunning = wait;
				aiLayout.IsVisible = wait;
			});
		}
		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Logs a screen view with Firebase Analytics each time the page appears.
			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("WorkdayEditPausesPage", "workdays");
		}


	}
}
