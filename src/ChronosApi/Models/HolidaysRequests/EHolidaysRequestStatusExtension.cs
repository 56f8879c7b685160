/*
 * Turns holidays request statuses into localised text, and builds a list of every status as a
 * value and text pair sorted by that text.
 */
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalleLia.ChronosApi.Models.HolidaysRequests
{
    public static class EHolidaysRequestStatusExtension
    {
        public static string ToFriendlyString(EHolidaysRequestStatus code)
        {
            // Values without a case below return an empty string.
            string result = "";

            switch (code)
            {
                case EHolidaysRequestStatus.Request:
                    result = AppResources.HolidaysRequestStatus_Request;
                    break;
                case EHolidaysRequestStatus.RequestApproved:
                    result = AppResources.HolidaysRequestStatus_RequestApproved;
                    break;
                case EHolidaysRequestStatus.RequestDenied:
                    result = AppResources.HolidaysRequestStatus_RequestDenied;
                    break;
            }

            return result;
        }

        public static List<EHolidaysRequestStatusModel> ToList()
        {
            // Enum.GetValues yields every defined member, so a newly added status joins the list
            // automatically, with empty text until ToFriendlyString maps it.
            var enumValue = Enum.GetValues(typeof(EHolidaysRequestStatus)).Cast<EHolidaysRequestStatus>().ToArray();

            // Sorting on the localised text means the order follows the current language; statuses
            // with empty text sort first.
            var options = enumValue.Select(s =>
                new EHolidaysRequestStatusModel
                {
                    Value = Convert.ToInt32(s),
                    Text = ToFriendlyString(s)
                }).OrderBy(o => o.Text).ToList();

            return options;
        }
    }
}
