/*
 * Shows an employee list page whose bindings come from an EmployeesZoneViewModel created in the
 * constructor, and holds a UsersVM type that copies user fields one way from User and back to a
 * new User from a UsersViewModel. Tapping a row highlights it with a themed resource and clears
 * the previously tapped row, so the page code-behind remembers one cell at a time. Each appearance
 * of the page is logged as a screen view.
 */
using System;
using System.Collections.Generic;
using RalleLia.BL;
using RalleLia.ChronosApi;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.ViewModels.Employees;
using Xamarin.Forms;

namespace RalleLia.Pages
{
    class UsersVM
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public Int64 Id { get; set; }
        public EWorkDayStatus WorkdayStatus { get; set; }
        public DateTime? LastEndWorkdayDateLocal { get; set; }
        public DateTime? LastEndPauseDateLocal { get; set; }
        public DateTime? LastStartWorkdayDateLocal { get; set; }
        public DateTime? LastStartPauseDateLocal { get; set; }
        public ERole Role { get; set; }
        public bool IsSelected { get; set; }
        public string RoleDescription => Role.ToFriendlyString();
        string _profileImage;
        public string ProfileImage { get; set; }

        public string TimeInStatus { get; set; }
        /// <summary>
        /// The photo URL is read through Replicated and PhotoInfo without null checks, so a user
        /// missing either throws NullReferenceException here.
        /// </summary>
        public UsersVM(User user)
        {
            this.Name = user.Name;
            this.Email = user.Email;
            this.Id = user.Id;
            this.WorkdayStatus = user.WorkdayStatus;
            this.LastEndWorkdayDateLocal = user.LastEndWorkdayDateLocal;
            this.LastEndPauseDateLocal = user.LastEndPauseDateLocal;
            this.LastStartWorkdayDateLocal = user.LastStartWorkdayDateLocal;
            this.LastStartPauseDateLocal = user.LastStartPauseDateLocal;
            this.Role = user.Role;
            this.ProfileImage = user.Replicated.PhotoInfo.UrlLowResPhoto;
        }

        /// <summary>
        /// Builds fresh Replicated and UserPhotoInfo objects, so the returned User carries only the
        /// low-resolution photo URL and every other photo or replicated field keeps its default.
        /// </summary>
        public static User ToUser(UsersViewModel userViewModel)
        {
            User user = new User();
            user.Name = userViewModel.Name;
            user.Email = userViewModel.Email;
            user.Id = userViewModel.Id;
            user.WorkdayStatus = userViewModel.WorkdayStatus;
            user.LastEndPauseDateLocal = userViewModel.LastEndPauseDateLocal;
            user.LastEndWorkdayDateLocal = userViewModel.LastEndWorkdayDateLocal;
            user.LastStartPauseDateLocal = userViewModel.LastStartPauseDateLocal;
            user.LastStartWorkdayDateLocal = userViewModel.LastStartWorkdayDateLocal;
            user.Role = userViewModel.Role;
            user.Replicated = new Replicated();
            user.Replicated.PhotoInfo = new UserPhotoInfo();
            user.Replicated.PhotoInfo.UrlLowResPhoto = userViewModel.ProfileImage;
            
            return user;
        }
    }

    public partial class EmployeesZonePage : ContentPage
    {
        private GlobalVariables _gv;

        ViewCell lastCell;

        List<User> EmployeesLoaded;
        private UsersViewModel userSelected;
        private List<UsersViewModel> usersViewModel;

        public EmployeesZonePage()
        {
            InitializeComponent();
            EmployeesZoneViewModel vm = new EmployeesZoneViewModel();

            // The view model gets this page's INavigation before becoming the binding context.
            vm.Navigation = Navigation;

            this.BindingContext = vm;
        }

        /// <summary>
        /// Clears the previous cell's background before highlighting the tapped one, keeping at
        /// most one row highlighted.
        /// </summary>
        private void ViewCell_Tapped(object sender, EventArgs e)
        {
            if (lastCell != null)
            {
                lastCell.View.BackgroundColor = Color.Transparent;
            }

            var viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                // A dynamic resource is used rather than a fixed color, so the highlight follows
                // the current value of the ListViewSelectedColor resource.
                viewCell.View.SetDynamicResource(VisualElement.BackgroundColorProperty, "ListViewSelectedColor");
            }
            lastCell = viewCell;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Runs on every appearance, not just the first, logging the screen name with the class
            // "root".
            GlobalVariables.Instance.FirebaseAnalytics.LogScreenView(nameof(EmployeesZonePage), "root");
        }
    }
}
