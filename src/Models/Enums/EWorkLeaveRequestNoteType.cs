/*
 * Lists work-leave note types as value and text options. Each text is looked up in AppResources
 * under the enum name instead of through a hand-written switch. ToList removes aliases, labels
 * each value through GetLocalizedOption and sorts by that text, so the order follows the current
 * UI language.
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
    public enum EWorkLeaveRequestNoteType
    {
        WorkLeaveNoteRequest,
        WorkLeaveNoteRequestApproved,
        WorkLeaveNoteRequestDenied,
        WorkLeaveNoteDeleted,
        WorkLeaveNoteUnDeleted,
        WorkLeaveNoteUpdated,
        WorkLeaveNoteJustificationSubmitted,
        WorkLeaveNoteJustificationUnSubmitted,
        Info,
        /// <summary>
        /// Each alias shares a number with a member above, so Approved is 1, like
        /// WorkLeaveNoteRequestApproved.
        /// </summary>
        Approved = WorkLeaveNoteRequestApproved,
        Denied = WorkLeaveNoteRequestDenied,
        Justified = WorkLeaveNoteJustificationSubmitted,
        Unjustified = WorkLeaveNoteJustificationUnSubmitted
    }

    public class EWorkLeaveRequestNoteTypeModel
    {
        public int Value { get; set; }
        public string Text { get; set; }
    }

    public static class EWorkLeaveRequestNoteTypeExtension
    {
        public static List<EWorkLeaveRequestNoteTypeModel> ToList()
        {

            // Distinct leaves nine entries, with values 0 to 8, because each alias repeats an
            // earlier value.
            return ((EWorkLeaveRequestNoteType[])Enum.GetValues(typeof(EWorkLeaveRequestNoteType))).Distinct()
                    .Select(s => new EWorkLeaveRequestNoteTypeModel
                    {
                        Value = Convert.ToInt32(s),
                        Text = GetLocalizedOption(s)
                    })
                    .OrderBy(o => o.Text)
                    .ToList();
        }

        public static string GetLocalizedOption(this EWorkLeaveRequestNoteType option)
        {
            ResourceManager rm = new ResourceManager(typeof(AppResources));
            CultureInfo cultureInfo = CultureInfo.CurrentUICulture;
            // The key is the name that ToString gives for the value, which for an aliased value is
            // one of its two names. GetString returns null when no resource has that key.
            return rm.GetString(option.ToString(), cultureInfo);
        }
    }
}
