/*
 * Lets the user tick employees in a list and hands the ticked ones back to the page that opened
 * it. The constructor sorts the given users with enabled ones first. LoadUsers wraps each user in
 * a UserToSelect row and marks the rows found in the preselected list. Each tap toggles a row and
 * adds or removes the matching User in the list object the caller passed in, so the caller's list
 * changes as the taps happen. The OK toolbar item raises UsersSelectedModifiedEvent with that list
 * and pops the page.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Helpers;
using RalleLia.Components;
using RalleLia.Resources;
using Plugin.Settings;
using Plugin.Settings.Abstractions;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalleLia.Pages.ReportsPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ReportsSelectUsersPage : ContentPage
	{
		private GlobalVariables _gv;
		private List<User> _users;
		private List<User> _selectedUsers;
		private List<UserToSelect> _userstoselect;


		public ReportsSelectUsersPage(List<User> users, List<User> selectedusers)
		{
			InitializeComponent();

			InitializeToolBar();

			_gv = GlobalVariables.Instance;

			if (users == null)
			{
				users = new List<User>();
			}
			else
			{
				// OrderBy on a bool puts false before true and keeps the original order within
				// each group, so A (disabled), B, C becomes B, C, A.
				users = users.OrderBy(o => o.Disabled).ToList();
			}
			_users = users;
			_selectedUsers = selectedusers;
			_userstoselect = new List<UserToSelect>();
			UsersList.IsPullToRefreshEnabled = false;
			LoadUsers();
		}

		private void InitializeToolBar()
		{
			ToolbarItem toolbarItem_Ok = new ToolbarItem(AppResources.Ok, "", () => AddSelectedUsers());
			ToolbarItems.Add(toolbarItem_Ok);
		}

		private void AddSelectedUsers()
		{
			if (UsersSelectedModifiedEvent != null)
			{
				UsersSelectedModifiedEvent(_selectedUsers);
			}
			Navigation.PopAsync();
		}

		private void LoadUsers()
		{
			// Detaching first keeps the handler from being attached twice if LoadUsers runs again.
			UsersList.ItemTapped -= HandleItemSelected;

			if (_users == null || _users.Count == 0)
			{
				StackNoUsers.IsVisible = true;
				UsersList.IsVisible = false;
			}
			else
			{
				foreach (User user in _users)
				{
					_userstoselect.Add(new UserToSelect()
					{
						Id = user.Id,
						IsSelected = false,
						Disabled = user.Disabled,
						Name = user.Name + (user.Disabled ? AppResources.Employee_Disabled : "")
					});
				}

				// Rows start unticked, and this pass ticks the row whose Id matches each
				// preselected user.
				foreach (User user in _selectedUsers)
				{
					UserToSelect employeeToSelect = _userstoselect.FirstOrDefault(f => f.Id == user.Id);
					employeeToSelect.IsSelected = true;
				}

				StackNoUsers.IsVisible = false;
				UsersList.IsVisible = true;
				UsersList.ItemsSource = _userstoselect;
				UsersList.IsRefreshing = false;

				UsersList.ItemTapped += HandleItemSelected;
			}
		}

		public delegate void SelectUsersHandler(List<User> SelectedUsers);
		public event SelectUsersHandler UsersSelectedModifiedEvent;

		/// <summary>
		/// Row model bound to the list. Only IsSelected raises PropertyChanged, so the cell redraws
		/// its tick when a tap flips it; the other properties are fixed once the row is built.
		/// </summary>
		private class UserToSelect : INotifyPropertyChanged
		{
			private bool isSelected;
			public long Id { get; set; }
			public string Name { get; set; }
			public bool Disabled { get; set; }
			public bool IsSelected 
			{ 
				get
				{
					return this.isSelected;
				}
				set
				{
					this.isSelected = value;
					OnPropertyChanged("IsSelected");
				} 
			}

			public event PropertyChangedEventHandler PropertyChanged;
			protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}

		private void HandleItemSelected(object sender, ItemTappedEventArgs e)
		{
			if (UsersList.SelectedItem == null)
				return;


			UserToSelect itemselected = (UserToSelect)(UsersList.SelectedItem);
			UserToSelect item = _userstoselect.Where(x => x.Id == itemselected.Id).FirstOrDefault();

			if (item != null)
			{
				// Flips the stored row and the tapped item together; both come from
				// _userstoselect, so they are normally the same object.
				item.IsSelected = itemselected.IsSelected = !item.IsSelected;

				if (item.IsSelected)
				{
					// Adds the original User from _users rather than the row, so the event hands
					// back User objects.
					_selectedUsers.Add(_users.FirstOrDefault(f => f.Id == item.Id));
				}
				else
				{
					// Removes the first entry with the same Id, so entries are matched by Id
					// rather than by reference.
					_selectedUsers.RemoveAt(_selectedUsers.FindIndex(f => f.Id == item.Id));
				}
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			GlobalVariables.Instance.FirebaseAnalytics.LogScreenView("ReportsSelectUsersPage", "reportspages");
		}
	}
}
