using RalleLia.Models.Enums;
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using Xamarin.Forms;

namespace RalleLia.Models
{
    public class GetWorkLeavesRequestDTOo : SwipeAnimation
    {
        private string _RequestingDate;
        public long HolidaysRequestId { get; set; }
        public long UserId { get; set; }
        public string UserName { get; set; }
        public int Year { get; set; }
        public string RequestingDate {
            get
            {
                System.DateTime dateTime = DateTime.ParseExact(this._RequestingDate, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                return dateTime.ToString("d");
            }
            set
            {
                this._RequestingDate = value;
            }
        }
        public int DaysRequested { get; set; }
        public int DaysLeft { get; set; }
        public int DaysPerYear { get; set; }
        public EHolidaysRequestStatus RequestStatusId { get; set; }
        public string RequestStatusDescription {
            get
            {
                return RequestStatusId.ToFriendlyString();
            }
        }

        public Color RequestStatusColor
        {
            get
            {
                if (RequestStatusId == EHolidaysRequestStatus.Pending)
                {
                    return Color.Orange;
                }

                if (RequestStatusId == EHolidaysRequestStatus.RequestApproved)
                {
                    return Color.Green;
                }

                if (RequestStatusId == EHolidaysRequestStatus.RequestDenied)
                {
                    return Color.Red;
                }

                return (Color)Application.Current.Resources["LabelTextColor"];
            }

        }
        public long HolidaysPolicyId { get; set; }
        public long HolidaysTypeId { get; set; }
        public string HolidaysTypeName { get; set; }

        public List<HolidaysRequestNotes> Notes { get; set; }
        public List<string> DaysRequestedList { get; set; }

        public List<DateTime> DaysRequestedListInDate {
            get
            {
                List<DateTime> days = new List<DateTime>();
                foreach (string dayInString in this.DaysRequestedList)
                {
                    System.DateTime dateTime = DateTime.ParseExact(dayInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                    days.Add(dateTime);
                }
                return days;
            } }

        public List<string> DaysConflictedList { get; set; }

        public string DateRangeRequested
        {
            get
            {
                if(this.DaysRequestedList == null || this.DaysRequestedList.Count==0)
                {
                    return "";
                }

                this.DaysRequestedList.Sort();
                System.DateTime startDate = DateTime.ParseExact(this.DaysRequestedList[0].ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                System.DateTime endDate = DateTime.ParseExact(this.DaysRequestedList[this.DaysRequestedList.Count-1].ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture);

                return AppResources.From + " " + startDate.ToString("d",CultureInfo.CurrentCulture) + " " + AppResources.To + " " + endDate.ToString("d", CultureInfo.CurrentCulture);
            }
        }

        public string DaysRequestedText
        {
            get
            {
                if(this.DaysRequested == 1)
                {
                    return "(" + this.DaysRequested.ToString() + " " + AppResources.Day + ")";
                }
                else if(this.DaysRequested > 1)
                {
                    return "(" + this.DaysRequested.ToString() + " " + AppResources.Days + ")";
                }

                return "";
            }
        }

        public int YearDaysSelected
        {
            get
            {
                if (this.DaysRequestedList.Count > 0)
                {
                    return DateTime.ParseExact(this.DaysRequestedList[0].ToString(), "yyyyMMddHHmmss", CultureInfo.InvariantCulture).Year;
                }

                return this.Year;

            }
        }




    }
}
