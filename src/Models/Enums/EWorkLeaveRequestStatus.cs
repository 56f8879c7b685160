/*
 * Lists work-leave request statuses as value and text options sorted by localized text. Each label
 * is read from AppResources using the enum name as the resource key.
 */
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace RalleLia.Models.Enums
{
    public enum EWorkLeaveRequestStatus
    {
        WorkLeaveRequest,
        WorkLeaveRequestApproved,
        WorkLeaveRequestDenied,
        WorkLeaveRequestDeleted,
        /// <summary>
        /// Pending, Approved and Denied reuse the values 0, 1 and 2, so Distinct in ToList leaves
        /// four entries, 0 to 3.
        /// </summary>
        Pending = WorkLeaveRequest,
        Approved = WorkLeaveRequestApproved,
        Denied = WorkLeaveRequestDenied
    }

    public class EWorkLeaveRequestStatusModel
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public static class EWorkLeaveRequestStatusExtension
    {
        public static List<EWorkLeaveRequestStatusModel> ToList()
        {

            return ((EWorkLeaveRequestStatus[])Enum.GetValues(typeof(EWorkLeaveRequestStatus))).Distinct()
                    .Select(s => new EWorkLeaveRequestStatusModel
                    {
                        Value = Convert.ToInt32(s),
                        Text = GetLocalizedOption(s)
                    })
                    .OrderBy(o => o.Text)
                    .ToList();
        }

        public static string GetLocalizedOption(this EWorkLeaveRequestStatus option)
        {
            // A new ResourceManager over AppResources is built on each call and queried for the
            // current UI culture, and a name with no matching resource gives null.
            ResourceManager rm = new ResourceManager(typeof(AppResources));
            CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
            return rm.GetString(option.ToString(), cultureInfo);
        }
    }
}
