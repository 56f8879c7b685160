/*
 * A user account with role, customer, workday status, last workday and pause start and end times
 * in UTC and local form, time-record requirements, PIN, disabled flag and a nested Replicated
 * block holding email validation, photo links and time zone id. ToString returns the name, so the
 * name is what appears wherever the object is turned into text.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
	public class User
	{
		public long Id { get; set; }

		public string Name { get; set; }

		public string Email { get; set; }

		public ERole Role { get; set; }

		public long CustomerId { get; set; }

		public string SocialSecurityNumber { get; set; }

		public EWorkDayStatus WorkdayStatus { get; set; }

		public DateTime? LastStartWorkdayDateUTC { get; set; }

		public DateTime? LastEndWorkdayDateUTC { get; set; }

		public DateTime? LastStartPauseDateUTC { get; set; }

		public DateTime? LastEndPauseDateUTC { get; set; }

		public DateTime? LastStartWorkdayDateLocal { get; set; }

		public DateTime? LastEndWorkdayDateLocal { get; set; }

		public DateTime? LastStartPauseDateLocal { get; set; }

		public DateTime? LastEndPauseDateLocal { get; set; }

		public bool RequestLocationOnTimeRecord { get; set; }

		public bool RequestPhotoOnTimeRecord { get; set; }

		public string Pin { get; set; }

		public bool HasTimeRecordAssistance { get; set; }

		public bool Disabled { get; set; }

		/// <summary>
		/// Replicated and its PhotoInfo are null until assigned; UserForList's constructor reads
		/// through both.
		/// </summary>
		public Replicated Replicated { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}

	public class Replicated
	{
		public bool EmailValidated { get; set; }

		public UserPhotoInfo PhotoInfo { get; set; }

		public string TimeZoneId { get; set; }
	}

	public class UserPhotoInfo
    {
        public string UrlLowResPhoto { get; set; }

        public string UrlMediumResPhoto { get; set; }

        public string UrlHiResPhoto { get; set; }
    }
}
