/*
 * Observable list of workdays sharing a date, with a display text and a date for ordering.
 */
using System;

namespace RalleLia.Models
{
    public class TimeRecordWorkdayGroup : System.Collections.ObjectModel.ObservableCollection<TimeRecordWorkDay>
    {
        public string DateInText { get; set; }

        public DateTime DateOrder { get; set; }
    }
}
