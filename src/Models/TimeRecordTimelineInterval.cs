/*
 * Timeline entry for a span between two local dates whose duration in seconds is recalculated
 * whenever either end is set.
 */
using System;

namespace RalleLia.Models
{
    public class TimeRecordTimeLineInterval : TimeRecordTimeLineData
    {
        private DateTime _localStartDate;
        public DateTime LocalStartDate
        {
            get { return _localStartDate; }
            set
            {
                _localStartDate = value;
                CalculateDuration();
            }
        }

        private DateTime _localEndDate;
        public DateTime LocalEndDate
        {
            get { return _localEndDate; }
            set
            {
                _localEndDate = value;
                CalculateDuration();
            }
        }

        private double _durationInSeconds;
        public double DurationInSeconds => _durationInSeconds;

        /// <summary>
        /// Gives the gap in seconds, or zero when the end is not after the start; e.g. start 09:00
        /// and end 10:30 give 5400, while setting the start first, with the end still at its
        /// default, gives 0 until the end is assigned.
        /// </summary>
        private void CalculateDuration()
        {
            if (this._localEndDate > this.LocalStartDate)
            {
                TimeSpan interval = this._localEndDate - this.LocalStartDate;
                _durationInSeconds = interval.TotalSeconds;
            }
            else
            {
                _durationInSeconds = 0;
            }
        }
    }
}
