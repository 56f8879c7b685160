/*
 * Summary of one user's workday: start, last pause, last resume and end in both stored and local
 * form, open state, and total, pause and working durations with percentages, plus the inherited
 * swipe flag. Each duration setter also refreshes a matching readable text through
 * DateUtils.ToReadableString, so the text properties are filled only once their seconds have been
 * assigned.
 */
using System;
using RalleLia.Helpers.DateTimeHelper;

namespace RalleLia.Models
{
    public class TimeRecordWorkDay : SwipeAnimation
    {
        public long Id { get; set; }

        public string Username { get; set; }

        public string UserPhoto { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime? LastPauseStartDate { get; set; }

        public DateTime? LastResumeDate { get; set; }

        public DateTime? EndDate { get; set; }

        public DateTime StartLocalDate { get; set; }

        public DateTime? LastPauseStartLocalDate { get; set; }

        public DateTime? LastResumeLocalDate { get; set; }

        public bool IsOpen { get; set; }

        public long UserId { get; set; }

        public DateTime? EndLocalDate { get; set; }

        private long _totalDurationInSeconds;

        /// <summary>
        /// Setting the seconds is the only way to fill DurationInText; before that the text is
        /// null.
        /// </summary>
        public long DurationInSeconds
        {
            get => _totalDurationInSeconds;

            set
            {
                _totalDurationInSeconds = value;
                _totalDurationInText = DateUtils.ToReadableString(_totalDurationInSeconds, false);
            }
        }

        private string _totalDurationInText;
        public string DurationInText => _totalDurationInText;

        private string _pauseDurationInText;
        public string PauseDurationInText => _pauseDurationInText;

        private long _pauseDurationInSeconds;
        public long PauseDurationInSeconds
        {
            get => _pauseDurationInSeconds;

            set
            {
                _pauseDurationInSeconds = value;
                _pauseDurationInText = DateUtils.ToReadableString(_pauseDurationInSeconds, false);
            }
        }

        private long _workDurationInSeconds;
        public long WorkingDurationInSeconds
        {
            get => _workDurationInSeconds;

            set
            {
                _workDurationInSeconds = value;
                _workDurationInText = DateUtils.ToReadableString(_workDurationInSeconds, false);
            }
        }

        private string _workDurationInText;
        public string WorkDurationInText => _workDurationInText;

        /// <summary>
        /// The percentages are set on their own; nothing here derives them from the durations.
        /// </summary>
        public double PausePercentage { get; set; }

        public double WorkingPercentage { get; set; }
    }
}
