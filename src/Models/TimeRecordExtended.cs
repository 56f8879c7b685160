/*
 * Extends a time record with display text: friendly type name, image, a sentence describing the
 * event, times as short strings and time elapsed until now. FromTimeRecord and ToTimeRecord copy
 * every base property between the two types, so a new TimeRecord property has to be added to both
 * methods or it is lost on the round trip.
 */
using System;
using RalleLia.Models.Enums;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Resources;

namespace RalleLia.Models
{
    public class TimeRecordExtended : TimeRecord
    {
        public string TypeFriendly => Type.ToFriendlyString();
        public string GetImage => Type.GetImage();
        public string Description
        {
            get
            {
                string result = "";
                // Only PauseWorkday records show a reason, and only when one is set: such a record
                // reads as type name, reason in parentheses, the TimeRecordExtended_at text and
                // the full date-time; every other case leaves out the parenthesised part.
                if (this.Type == ETimeRecordType.PauseWorkday)
                {
                    if (PauseReason != null)
                        result = TypeFriendly + " (" + PauseReason.Value.ToFriendlyString() + ") " + AppResources.TimeRecordExtended_at + " " + LocalTime.ToString("F");
                    else
                        result = TypeFriendly + " " + AppResources.TimeRecordExtended_at + " " + LocalTime.ToString("F");
                }
                else
                {
                    result = TypeFriendly + " " + AppResources.TimeRecordExtended_at + " " + LocalTime.ToString("F");
                }

                // The address phrase is appended only when GeoInformation exists and its Address
                // is non-empty, so records without a location end at the time.
                if (this.GeoInformation != null && !string.IsNullOrEmpty(this.GeoInformation.Address))
                {
                    result = result + " " + AppResources.At_address + " " + this.GeoInformation.Address;
                }

                return result;
            }
        }

        /// <summary>
        /// The "g" and "F" formats follow the current culture, so these strings change with the
        /// device language.
        /// </summary>
        public string UtcDateTimeInString => this.UtcTime.ToString("g");
        /// <summary>
        /// Recomputed on every read from the device's current local time; with no change
        /// notification here, the shown value only moves when the view reads it again.
        /// </summary>
        public string TimeUntilNow => DateUtils.ToReadableString(DateTime.Now.Subtract(LocalTime), false);
        public string LocalDateTimeInString => this.LocalTime.ToString("g");

        /// <summary>
        /// Copies all fifteen TimeRecord properties into a new extended instance; a null argument
        /// throws NullReferenceException.
        /// </summary>
        public static TimeRecordExtended FromTimeRecord(TimeRecord timeRecord)
        {
            return new TimeRecordExtended()
            {
                Id = timeRecord.Id,
                Type = timeRecord.Type,
                UserId = timeRecord.UserId,
                UserName = timeRecord.UserName,
                UtcTime = timeRecord.UtcTime,
                LocalTime = timeRecord.LocalTime,
                GeoInformation = timeRecord.GeoInformation,
                PauseExtraInformation = timeRecord.PauseExtraInformation,
                CustomerId = timeRecord.CustomerId,
                WorkTimeIntervalId = timeRecord.WorkTimeIntervalId,
                WorkDayId = timeRecord.WorkDayId,
                PauseReason = timeRecord.PauseReason,
                PhotoURL = timeRecord.PhotoURL,
                ValidatedBy = timeRecord.ValidatedBy,
                ValidationDate = timeRecord.ValidationDate
            };
        }

        /// <summary>
        /// Drops the display members by copying the same fifteen properties back into a plain
        /// TimeRecord.
        /// </summary>
        public TimeRecord ToTimeRecord()
        {
            return new TimeRecord()
            {
                CustomerId = this.CustomerId,
                GeoInformation = this.GeoInformation,
                Id = this.Id,
                LocalTime = this.LocalTime,
                PauseExtraInformation = this.PauseExtraInformation,
                PauseReason = this.PauseReason,
                Type = this.Type,
                UserId = this.UserId,
                UserName = this.UserName,
                UtcTime = this.UtcTime,
                WorkDayId = this.WorkDayId,
                WorkTimeIntervalId = this.WorkTimeIntervalId,
                PhotoURL = this.PhotoURL,
                ValidatedBy = this.ValidatedBy,
                ValidationDate = this.ValidationDate
            };
        }
    }
}
