/*
 * Lets the user tick employees for a holidays policy, as approvers or as assigned users, and hands
 * the chosen ids back through UsersSelectModifiedEvent when OK is pressed, then pops the page. The
 * constructor stores the preselected ids and starts a load, and pull-to-refresh reloads the list.
 * Each load fetches all users on a worker task. It then builds UserToSelect rows on the main
 * thread and trims the selection to ids that were loaded. Taps toggle a row and keep
 * _selectedUsers in step.
 */
using RalleLia.BL;
using RalleLia.Components;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using System.ComponentModel;

namespace RalleLia.Pages.HolidaysPolicies
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HolidaysPoliciesSelectUsers : ContentPage
	{

		#region ATTRIBUTES
		GlobalVariables _gv;
		List<User> _users;
		List<UserToSelect> _userstoselect;
		/// <summary>
		/// Starts as the caller's list, but each successful load replaces it with a new trimmed
		/// list before taps are attached, so toggles never change the caller's object.
		/// </summary>
		List<long> _selectedUsers;
		HolidaysPolicy _holidaysPolicy;
		string _title = "";

		#endregion

		#region CONST
		private const string EMPLOYEE = "%EMPLOYEE%";
		private const string POLICY = "%POLICY%";
		private const string DAYS = "%DAYS%";

		#endregion

		#region EVENTS
		public event SelectUsersHandler UsersSelectModifiedEvent;
		public delegate void SelectUsersHandler(List<long> SelectedUsers);
		#endregion

		#region INIT

		public HolidaysPoliciesSelectUsers(List<long> selectedusers, string title, HolidaysPolicy holidayPolicy)
		{

			InitializeComponent();
			InitializeToolBar();

			// Only the exact string "Approver" selects the approver title; any other value, null
			// included, gets the assigned-users title.
			if (title == "Approver")
            {
				Title = AppResources.HolidaysPoliciesSelectApprovers_Title;
			}
			else {
				Title = AppResources.HolidaysPoliciesSelectAssignedUsers_Title;
			}

			_gv = GlobalVariables.Instance;
			// An empty list stands in for null so the Exists and Contains calls in LoadUsersAsync
			// need no null checks.
			if(selectedusers == null)
            {
				selectedusers = new List<long>();
			}

			_title = title;
			_selectedUsers = selectedusers;
			_holidaysPolicy = holidayPolicy;

			UsersList.IsPullToRefreshEnabled = true;
			// Refreshes pass false, so only the first load shows the overlay indicator; the list's
			// own refresh spinner covers reloads.
			UsersList.RefreshCommand = new Command(
				() => LoadUsers(false));

			LoadUsers(true);
		}

		private void InitializeToolBar()
		{

			// Agregar usuarios de la politica de vacaciones
			ToolbarItem toolUpdate = new ToolbarItem(AppResources.Ok, "", AddSelectedUsers);
			ToolbarItems.Add(toolUpdate);

		}

		private void AddSelectedUsers()
		{
			// Subscribers receive the live list, and the page pops whether or not anyone
			// subscribed; PopAsync is not awaited.
			if (UsersSelectModifiedEvent != null)
			{
				UsersSelectModifiedEvent(_selectedUsers);
			}
			Navigation.PopAsync();
		}

		private void LoadUsers(bool showIndicator)
		{
			// The fetch runs under Task.Run, so every UI change here and below is marshalled back
			// to the main thread.
			Device.BeginInvokeOnMainThread(() => {
				if (showIndicator)
				{
					IndicatorPanel.IsVisible = true;
					indicator.IsRunning = true;
				}
				
			});
			Task.Run(async () =>
			{

				try
				{
					await LoadUsersAsync();
				}
				catch (Exception ex)
				{
					Device.BeginInvokeOnMainThread(() => {
						UsersList.IsRefreshing = false;
						DisplayAlert(Title, ex.Message, AppResources.Alert_Ok);
					});
				}

				// Exceptions are caught above, so this runs after both success and failure and the
				// indicator is hidden again.
				Device.BeginInvokeOnMainThread(() => {

					if (showIndicator)
					{
						IndicatorPanel.IsVisible = false;
						indicator.IsRunning = false;
					}
					
				});
			});
		}

		private async Task LoadUsersAsync()
		{
			// Detaching first blocks taps on stale rows during a reload and prevents a double
			// subscription, since the handler is re-attached only after a successful rebuild.
			UsersList.ItemTapped -= HandleItemSelected;
			_users = await _gv.GetUsersBL().GetAllAsync();

			Device.BeginInvokeOnMainThread(
					() =>
					{

						// With no users, the list is hidden and the tap handler stays detached.
						if (_users == null || _users.Count == 0)
						{
							StackNoUsers.IsVisible = true;
							UsersList.IsVisible = false;
							UsersList.IsRefreshing = false;
							return;
						}

						// OrderBy on the bool puts enabled users (false) before disabled ones and
						// keeps the fetched order within each group.
						_users = _users.OrderBy(o => o.Disabled).ToList();
						_userstoselect = _users.Select(s => new UserToSelect
						{
							Id = s.Id,
							Name = s.Name + (s.Disabled ? AppResources.Employee_Disabled : ""),
							Disabled = s.Disabled,
							IsSelected = _selectedUsers.Exists(e => e == s.Id)
						}).ToList();
						
						// Drops preselected ids that match no loaded user; for example, a
						// preselection of [3, 9] with users 3 and 5 loaded becomes [3], ordered
						// like the list.
						_selectedUsers = _userstoselect.Where(w => _selectedUsers.Contains(w.Id)).Select(s => s.Id).ToList();
						StackNoUsers.IsVisible = false;
						UsersList.IsVisible = true;

						UsersList.ItemsSource = _userstoselect;
						UsersList.IsRefreshing = false;

						UsersList.ItemTapped += HandleItemSelected;

					});


		}

		

		private void HandleItemSelected(object sender, ItemTappedEventArgs e)
		{
			if (UsersList.SelectedItem == null)
				return;

			var itemselected = (UserToSelect)UsersList.SelectedItem;
			// A disabled user can still arrive preselected, but tapping that row only shows an
			// alert and never toggles it.
			if(itemselected.Disabled)
            {
				DisplayAlert(AppResources.Alert_EmployeeDisabled, AppResources.Alert_EmployeeDisabledNotSelectable, AppResources.Alert_Ok);
				return;
			}

			var itemupdate = _userstoselect.Where(x => x.Id == itemselected.Id).FirstOrDefault();

			if (itemupdate != null)
			{
				// The row is found by id and both references are set. For example, a row that is
				// false becomes true and its id is appended; a second tap removes one occurrence
				// of the id.
				itemselected.IsSelected = itemupdate.IsSelected = !itemupdate.IsSelected;

				//Añade la id de usuario a la lista. Si se elemina lo quita.
				if (itemupdate.IsSelected)
				{
					_selectedUsers.Add(itemupdate.Id);
				}else
				{
					_selectedUsers.Remove(itemupdate.Id);
				}
			}

		}
		#endregion

		protected override void OnAppearing()
		{
			base.OnAppearing();
			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("HolidaysPoliciesSelectUsers", "holidayspolicies");
		}

		/// <summary>
		/// Row model for the list. Only IsSelected raises PropertyChanged, so a toggle redraws its
		/// row, while Name and Disabled stay as built.
		/// </summary>
		private class UserToSelect : INotifyPropertyChanged
		{
			public long Id { get; set; }
			public string Name { get; set; }
			private bool isSelected;
			public bool IsSelected
			{
				get { return isSelected; }
				set
				{
					isSelected = value;
					OnPropertyChanged();
				}
			}

			public bool Disabled { get; set; }

			public event PropertyChangedEventHandler PropertyChanged;
			protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
			{
				PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
