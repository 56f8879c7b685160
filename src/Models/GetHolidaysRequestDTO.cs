/*
 * Holds a holidays request as received and derives display values from it: the requesting date as
 * a short date, the status text and colour, the requested days as DateTimes, the first-to-last
 * range, a day-count label and the year of the selection. All dates arrive as yyyyMMddHHmmss
 * strings and are parsed with the invariant culture on every read.
 */
using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RalleLia.Models
{
    public class GetHolidaysRequestDTO : SwipeAnimation
    {
        string _RequestingDate;
        string requestStatusDescription;

        public long HolidaysRequestId { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public int Year { get; set; }
        public string RequestingDate 
        { 
            get 
            {                
                // The stored value must be a yyyyMMddHHmmss string; a null or differently
                // formatted value makes this getter throw.
                DateTime convertedDate = DateTime.ParseExact(_RequestingDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                // "d" gives the short date pattern of the current culture.
                return convertedDate.ToString("d");
            }

            set
            {
                _RequestingDate = value;
            }
        } 
        public int DaysRequested { get; set; }
        public int DaysLeft { get; set; }
        public int DaysPerYear { get; set; }
        public EHolidaysRequestStatus RequestStatusId { get; set; }
        /// <summary>
        /// Recomputed from RequestStatusId on each read, so it follows the current language; this
        /// property has no setter.
        /// </summary>
        public string RequestStatusDescription { get { return EHolidaysRequestStatusExtension.ToFriendlyString(RequestStatusId); } }
        public Color RequestStatusColor
        {
            get
            {

                if (RequestStatusId == EHolidaysRequestStatus.Request)
                {
                    return Color.Orange;
                }
                else if (RequestStatusId == EHolidaysRequestStatus.RequestApproved)
                {
                    return Color.Green;
                }
                else if (RequestStatusId == EHolidaysRequestStatus.RequestDenied)
                {
                    return Color.Red;
                }
                // Any other status takes the LabelTextColor resource, which must exist in
                // Application.Current.Resources.
                return (Color)Application.Current.Resources["LabelTextColor"];
            }
        }
        public long HolidaysPolicyId { get; set; }
        public long HolidaysTypeId { get; set; }
        public string HolidaysTypeName { get; set; }
        public List<HolidaysRequestNotes> Notes { get; set; }
        public List<string> DaysRequestedList { get; set; }
        public List<DateTime> DaysRequestedListInDate 
        {
            get
            {
                List<DateTime> result = new List<DateTime>();

                // DaysRequestedList must be set: a null list throws, and an empty list gives an
                // empty result.
                foreach (string item in DaysRequestedList)
                {
                    DateTime parsedDate = DateTime.ParseExact(item.ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    result.Add(parsedDate);
                }
                return result;
            }
        }
        public List<string> DaysConflictedList { get; set; }

        public string DateRangeRequested
        {
            get
            {
                if (DaysRequestedList == null || DaysRequestedList.Count == 0)
                {
                    return "";
                }

                // Sorts DaysRequestedList in place, which changes the list other members read.
                // Fixed-width yyyyMMddHHmmss strings sort in time order as text, so the first and
                // last items are the earliest and latest days, even when the request listed them
                // out of order.
                DaysRequestedList.Sort();

                DateTime from = DateTime.ParseExact(DaysRequestedList[0].ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                DateTime to = DateTime.ParseExact(DaysRequestedList[DaysRequestedList.Count - 1].ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                return $"{AppResources.From} {from.ToString("d", CultureInfo.CurrentCulture)} {AppResources.To} {to.ToString("d", CultureInfo.CurrentCulture)}";
            }
        }

        public string DaysRequestedText
        {
            get
            {
                // For example, 1 gives "(1 Day)" and 3 gives "(3 Days)"; zero or a negative count
                // gives an empty string.
                if (DaysRequested == 1)
                {
                    return $"({DaysRequested.ToString()} {AppResources.Day})";
                }
                else if (DaysRequested > 1)
                {
                    return $"({DaysRequested.ToString()} {AppResources.Days})";
                }

                return "";
            }
        }

        public int YearDaysSelected
        {
            get
            {
                // The list must be non-null. This takes the year of the current first entry, which
                // is the earliest only once DateRangeRequested has sorted the list; with no
                // entries it falls back to Year.
                if (DaysRequestedList.Count > 0)
                {
                    DateTime year = DateTime.ParseExact(DaysRequestedList[0].ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    return year.Year;
                }

                return Year;
            }
        }
    }
}
