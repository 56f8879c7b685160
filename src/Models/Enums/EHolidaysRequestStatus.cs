/*
 * Defines the holiday request statuses and turns them into localized labels and into an option
 * list sorted by label. Each option pairs the numeric value with its text. ToList passes every
 * enum value through ToFriendlyString, so the list order depends on the current language.
 */
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleLia.Models.Enums
{
    public enum EHolidaysRequestStatus
    {
        Request,
        RequestApproved,
        RequestDenied,
        /// <summary>
        /// Has no case in ToFriendlyString, so its label is an empty string.
        /// </summary>
        Unknow,
    }

    public class EHolidaysRequestStatusModel
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public static class EHolidaysRequestStatusExtension
    {
        /// <summary>
        /// Declared without this, so it is called as
        /// EHolidaysRequestStatusExtension.ToFriendlyString(x), not as an extension on the value.
        /// </summary>
        public static string ToFriendlyString(EHolidaysRequestStatus code)
        {
            var message = "";

            switch (code)
            {
                case EHolidaysRequestStatus.Request:
                    message = AppResources.HolidaysRequestStatus_Request;
                    break;

                case EHolidaysRequestStatus.RequestApproved:
                    message = AppResources.HolidaysRequestStatus_RequestApproved;
                    break;

                case EHolidaysRequestStatus.RequestDenied:
                    message = AppResources.HolidaysRequestStatus_RequestDenied;
                    break;
            }

            return message;
        }

        public static List<EHolidaysRequestStatusModel> ToList()
        {
            // Yields four entries with Value 0 to 3. Unknow's empty text sorts ahead of the
            // non-empty labels.
            return ((EHolidaysRequestStatus[])Enum.GetValues(typeof(EHolidaysRequestStatus)))
                    .Select(s => new EHolidaysRequestStatusModel
                    {
                        Value = Convert.ToInt32(s),
                        Text = ToFriendlyString(s)
                    })
                    .OrderBy(o => o.Text)
                    .ToList();
        }
    }
}
