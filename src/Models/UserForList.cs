/*
 * List row view of a user built from a User, adding UI flags for enabled, visible and selected,
 * plus role text and profile image. The constructor copies fields in and ToUser copies them back,
 * so both must change together when a field is added.
 */
using System;
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class UserForList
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

        public string RoleDescription => Role.ToFriendlyString();

        public string ProfileImage { get; set; }

        public string TimeInStatus { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsVisible { get; set; }

        public bool IsSelected { get; set; }

        /// <summary>
        /// Requires user.Replicated and its PhotoInfo to be set; a null at either level throws
        /// NullReferenceException when the photo link is read.
        /// </summary>
        public UserForList(User user)
        {
            Name = user.Name;
            Email = user.Email;
            Id = user.Id;
            // Enabled is the negation of Disabled, and managers are marked not visible while every
            // other role is visible.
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
        /// Builds a new User from the row, turning IsEnabled back into Disabled; only these fields
        /// carry over, so customer id, UTC times, PIN, email validation, time zone and other User
        /// data come back as defaults.
        /// </summary>
        public static User ToUser(UserForList userViewModel)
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

            // Creates fresh Replicated and PhotoInfo objects so the low-res photo link has
            // somewhere to go.
            user.Replicated = new Replicated();
            user.Replicated.PhotoInfo = new UserPhotoInfo();
            user.Replicated.PhotoInfo.UrlLowResPhoto = userViewModel.ProfileImage;
            
            return user;
        }
    }
}
