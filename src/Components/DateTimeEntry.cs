/*
 * Shows a caption label, a date picker and a time picker in one horizontal row and combines the
 * two pickers into a single DateTime; only date selections are passed on through DateChanged, with
 * this control as sender.
 */
using RalleLia.Resources;
using RalleLia.Styles;
using System;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class DateTimeEntry : StackLayout
    {
        public event EventHandler DateChanged;
        string _descriptionText;
        /// <summary>
        /// The setter writes straight into _descriptionLabel, which exists once the constructor has
        /// run Initialize.
        /// </summary>
        public string DescriptionText { get => _descriptionText; set { _descriptionText = value; _descriptionLabel.Text = value; } }

        // partes visuales
        ChronosLabel _descriptionLabel;
        DatePicker _datePicker;
        TimePicker _timeEntry;

        public DateTimeEntry()
        {
            Initialize();
        }

        void Initialize()
        {
            _descriptionLabel = new ChronosLabel();
            _descriptionLabel.Text = AppResources.Date;
            _descriptionLabel.FontStyle = EFontStyle.Semibold;

            _datePicker = new DatePicker();
            _datePicker.Margin = new Thickness(20, 0, 10, 0);
            _datePicker.DateSelected += _datePicker_DateSelected;

            _timeEntry = new TimePicker();

            Orientation = StackOrientation.Horizontal;
            Children.Add(_descriptionLabel);
            Children.Add(_datePicker);
            Children.Add(_timeEntry);
        }

        private void _datePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            DateChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Resets the date to now and the time to midnight.
        /// </summary>
        public void CleanFields()
        {
            _datePicker.Date = DateTime.Now;
            _timeEntry.Time = new TimeSpan(0, 0, 0);
        }

        // metodos publicos 
        public DateTime GetDate()
        {
            // Seconds are dropped: a picked time of 14:35:50 yields 14:35:00 on the picked day.
            return new DateTime(_datePicker.Date.Year, _datePicker.Date.Month, _datePicker.Date.Day, _timeEntry.Time.Hours,_timeEntry.Time.Minutes,0);
        }

        /// <summary>
        /// Changes only the date; the time picker keeps its current value.
        /// </summary>
        public void SetDefaultDate(DateTime date)
        {
            _datePicker.Date = date;
        }

        public void SetDefaultDateAndTime(DateTime date)
        {
            _datePicker.Date = date;
            // The time of day is copied from date, but GetDate later drops its seconds.
            _timeEntry.Time = new TimeSpan(date.Hour, date.Minute, date.Second);
        }

        public void SetControlsBackgroundColor(Color color)
        {
        }

        public void SetTextColor(Color color)
        {
        }
    }
}
