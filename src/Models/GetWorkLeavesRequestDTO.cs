/*
 * Holds one work leave request with its notes and leave type, and turns the raw fields into text
 * and colors for display. Dates arrive as strings in yyyyMMddHHmmss form. Every date getter parses
 * them again with the invariant culture on each read and formats the result with the current
 * culture, so a null or malformed string makes that getter throw. Fallback colors are read from
 * the running application's resource dictionary under LabelTextColor, so those getters need
 * Application.Current to be set up. WorkLeaveRequestNotes applies the same approach to each note.
 */
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace RalleLia.Models
{
    public class GetWorkLeavesRequestDTO : SwipeAnimation
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public long CustomerId { get; set; }
        public long UserId{ get; set; }
        public string UserName { get; set; }
        public long RequestedByUserId { get; set; }
        public string RequestedByUserName { get; set; }
        public long WorkLeaveId { get; set; }
        /// <summary>
        /// FromDate, ToDate and RequestedDate stay as yyyyMMddHHmmss strings, and the getters below
        /// parse them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public EWorkLeaveRequestStatus Status { get; set; }
        public string RequestedDate { get; set; }
        public bool JustificationSubmitted { get; set; }
        public bool IsPerHours { get; set; }
        public List<WorkLeaveRequestNotes> Notes { get; set; }
        public WorkLeave WorkLeave { get; set; }
        public string RequestStatusDescription
        {
            get
            {
                return Status.GetLocalizedOption();
            }
        }
        /// <summary>
        /// Maps each known status to a fixed color: pending is orange, approved green, denied red
        /// and deleted dark red. Any other value falls through to the app's LabelTextColor
        /// resource.
        /// </summary>
        public Color RequestStatusColor 
        {
            get
            {
                if (Status == EWorkLeaveRequestStatus.Pending)
                {
                    return Color.Orange;
                }

                if (Status == EWorkLeaveRequestStatus.WorkLeaveRequestApproved)
                {
                    return Color.Green;
                }

                if (Status == EWorkLeaveRequestStatus.WorkLeaveRequestDenied)
                {
                    return Color.Red;
                }

                if (Status == EWorkLeaveRequestStatus.WorkLeaveRequestDeleted)
                {
                    return Color.DarkRed;
                }

                return (Color)Application.Current.Resources["LabelTextColor"];
            }

        }



        /// <summary>
        /// Empty when no WorkLeave is attached; otherwise the localized paid or unpaid text wrapped
        /// in parentheses.
        /// </summary>
        public string IsPaidDescription
        {
            get
            {
                if(this.WorkLeave == null)
                {
                    return "";
                }

                if (this.WorkLeave.IsPaid)
                {
                    return "(" + AppResources.WorkLeavesRequestListPage_IsPaid + ")";
                }

                return "(" + AppResources.WorkLeavesRequestListPage_NotIsPaid + ")";
            }

        }
        /// <summary>
        /// Black without a WorkLeave, green when it is paid and red when it is not.
        /// </summary>
        public Color IsPaidColor
        {
            get
            {
                if (this.WorkLeave == null)
                {
                    return Color.Black;
                }

                if (this.WorkLeave.IsPaid)
                {
                    return Color.Green;
                }

                return Color.Red;
            }

        }

        /// <summary>
        /// Null rather than empty when WorkLeave is missing, unlike IsPaidDescription.
        /// </summary>
        public string RequestType
        {
            get
            {
                return WorkLeave?.Name;
            }

        }
        public string RequestName
        {
            get
            {
                return Name;
            }

        }

        /// <summary>
        /// ToString("g") with no provider uses the current culture, which gives a short date plus a
        /// short time.
        /// </summary>
        public string RequestedDateFormatted
        {
            get
            {
                System.DateTime dateTime = DateTime.ParseExact(this.RequestedDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                return dateTime.ToString("g");
            }
        }

        /// <summary>
        /// Both formatted dates go through FromDateInDateTime and ToDateInDateTime, so they parse
        /// again on every read.
        /// </summary>
        public string FromDateFormatted
        {
            get
            {
                return this.FromDateInDateTime.ToString("g", CultureInfo.CurrentCulture);
            }

        }
        public string ToDateFormatted
        {
            get
            {
                return this.ToDateInDateTime.ToString("g", CultureInfo.CurrentCulture);
            }
        }
        public string DateRangeRequested
        {
            get
            {
                DateTime fromDate = System.DateTime.ParseExact(this.FromDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                DateTime toDate = System.DateTime.ParseExact(this.ToDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                // The span from minus to is negative when ToDate is later, so each part is
                // negated. Days counts whole days inclusively: midnight to the midnight two days
                // later gives -2, which is negated to 2, plus 1 makes 3. Hours and Minutes are
                // components of the span, not totals: 09:00 to 17:30 gives 8 and 30.
                int days = (fromDate.Subtract(toDate).Days)*-1 +1; 
                int hours = (fromDate.Subtract(toDate).Hours)*-1; 
                int minutes = (fromDate.Subtract(toDate).Minutes%60)*-1; 

                // Hourly requests show full date-times plus hours and minutes, dropping the
                // minutes part when it is 0. Day requests show dates only, plus the day count.
                if(this.IsPerHours)
                {
                    return AppResources.From + " " + fromDate.ToString("g", CultureInfo.CurrentCulture) + " " + AppResources.To + " " + toDate.ToString("g", CultureInfo.CurrentCulture) + " (" + hours.ToString() + " h " +((minutes==0)? "": minutes.ToString() + " m") + ")";
                }
                else
                {
                    return AppResources.From + " " + fromDate.ToString("d", CultureInfo.CurrentCulture) + " " + AppResources.To + " " + toDate.ToString("d", CultureInfo.CurrentCulture) + " (" + days.ToString() + " " + AppResources.Days + " )";
                }

                
            }
        }

        /// <summary>
        /// Localized yes or no for whether a justification was submitted.
        /// </summary>
        public string JustificationSubmittedDescription
        {
            get
            {
                if (this.JustificationSubmitted == false)
                {
                    return AppResources.No;
                }
                return AppResources.Yes;
            }
        }

        /// <summary>
        /// Throws on a null FromDate or one not in exact yyyyMMddHHmmss form, since ParseExact
        /// accepts nothing else.
        /// </summary>
        public DateTime FromDateInDateTime
        {
            get
            {
                return System.DateTime.ParseExact(this.FromDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
        }
        public DateTime ToDateInDateTime
        {
            get
            {
                return System.DateTime.ParseExact(this.ToDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
        }

    }

    /// <summary>
    /// One note on a leave request: its author, photo, attachment link, text, time and note type.
    /// </summary>
    public class WorkLeaveRequestNotes
    {
        public long WorkLeaveRequestNotesId { get; set; }
        public long WorkLeaveRequestId { get; set; }
        public long UserId{ get; set; }
        public string UserName { get; set; }
        public string UserPhotoInfo_UrlLowResPhoto { get; set; }
        public string UrlDocumentAttached { get; set; }
        public string Note { get; set; }
        public string NoteDateTime { get; set; }
        public EWorkLeaveRequestNoteType NoteType { get; set; }

        public string RequestUserPhoto
        {
            get
            {
                return UserPhotoInfo_UrlLowResPhoto;
            }

        }

        /// <summary>
        /// Parses NoteDateTime and formats it with "G" in the current culture. It then joins the
        /// result with the localized prefix, separator and user name without adding spaces, so any
        /// spacing comes from the resource strings.
        /// </summary>
        public string RequestDateAndUser
        {
            get
            {
                System.DateTime dateTime = DateTime.ParseExact(this.NoteDateTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                return AppResources.WorkLeavesRequestEditPage_Modified + dateTime.ToString("G") + AppResources.WorkLeavesRequestEditPage_ByTheUser + this.UserName;
            }

        }

        public string RequestNoteStatusDescription
        {
            get
            {
                return NoteType.GetLocalizedOption();
            }
        }
        /// <summary>
        /// Info notes are orange, approved green and denied red; other note types use the app's
        /// LabelTextColor resource.
        /// </summary>
        public Color RequestNoteStatusColor
        {
            get
            {
                if (NoteType == EWorkLeaveRequestNoteType.Info)
                {
                    return Color.Orange;
                }

                if (NoteType == EWorkLeaveRequestNoteType.WorkLeaveNoteRequestApproved)
                {
                    return Color.Green;
                }

                if (NoteType == EWorkLeaveRequestNoteType.WorkLeaveNoteRequestDenied)
                {
                    return Color.Red;
                }

                return (Color)Application.Current.Resources["LabelTextColor"];
            }

        }
    }

}
