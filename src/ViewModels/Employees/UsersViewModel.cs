/*
 * Maps an API User to a row for the employee list and back. IsEnabled is the inverse of
 * User.Disabled. IsVisible is false only for managers, and the list's toggle handler ignores such
 * rows. ToUser builds a new User from the row's fields.
 */
using System;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
namespace RalleLia.ViewModels.Employees
{
    /// <summary>
    /// Properties raise no change notifications. EmployeesZoneViewModel makes the list redraw by
    /// replacing the item in its collection.
    /// </summary>
    public class UsersViewModel
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public long Id { get; set; }
        public EWorkDayStatus WorkdayStatus { get; set; }
        public DateTime? LastEndWorkdayDateLocal { get; set; }
        public DateTime? LastEndPauseDateLocal { get; set; }
        public DateTime? LastStartWorkdayDateLocal { get; set; }
        public DateTime? LastStartPauseDateLocal { get; set; }
        public ERole Role { get; set; }
        /// <summary>
        /// Computed from Role on every read through ToFriendlyString.
        /// </summary>
        public string RoleDescription { get { return Role.ToFriendlyString(); } }
        
        private string _profileImage;
        public string ProfileImage { get; set; }

        public string TimeInStatus { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsVisible { get; set; }

        /// <summary>
        /// user.Replicated and its PhotoInfo must be non-null, because the photo URL is read
        /// through them. Example: Disabled=true with Role=Manager gives IsEnabled=false and
        /// IsVisible=false.
        /// </summary>
        public UsersViewModel(User user)
        {
            Name = user.Name;
            Email = user.Email;
            Id = user.Id;
            IsEnabled = !user.Disabled;
            IsVisible = user.Role != ERole.Manager;
            WorkdayStatus = user.WorkdayStatus;
            LastEndWorkdayDateLocal = user.LastEndWorkdayDateLocal;
            LastEndPauseDateLocal = user.LastEndPauseDateLocal;
            LastStartWorkdayDateLocal = user.LastStartWorkdayDateLocal;
            LastStartPauseDateLocal = user.LastStartPauseDateLocal;
            Role = user.Role;
            ProfileImage = user.Replicated.PhotoInfo.UrlLowResPhoto;
        }

        /// <summary>
        /// Creates a new User with new Replicated and PhotoInfo objects that hold only the low-res
        /// photo URL. TimeInStatus, IsVisible and any other Replicated data are not carried over.
        /// Disabled is IsEnabled inverted.
        /// </summary>
        public static User ToUser(UsersViewModel userViewModel)
        {
            User user = new User();
            user.Name = userViewModel.Name;
            user.Email = userViewModel.Email;
            user.Id = userViewModel.Id;
            user.Disabled = !userViewModel.IsEnabled;
            user.WorkdayStatus = userViewModel.WorkdayStatus;
            user.LastEndPauseDateLocal = userViewModel.LastEndPauseDateLocal;
            user.LastEndWorkdayDateLocal = userViewModel.LastEndWorkdayDateLocal;
            user.LastStartPauseDateLocal = userViewModel.LastStartPauseDateLocal;
            user.LastStartWorkdayDateLocal = userViewModel.LastStartWorkdayDateLocal;
            user.Role = userViewModel.Role;
            user.Replicated = new RalleLia.ChronosApi.Models.Replicated();
            user.Replicated.PhotoInfo = new RalleLia.ChronosApi.Models.UserPhotoInfo();
            user.Replicated.PhotoInfo.UrlLowResPhoto = userViewModel.ProfileImage;
            return user;
        }
    }
}
