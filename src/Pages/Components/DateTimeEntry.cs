/*
 * Combines a description label, a date picker and a time picker in one horizontal row and reads
 * them back as a single DateTime. Picker colors come from dynamic resources by key, so the theme
 * can change them at run time. Only date-picker selections are forwarded through DateChanged, with
 * this control as sender; time changes raise nothing.
 */
using System;
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class DateTimeEntry : StackLayout
    {
        private string _descriptionText;
        private ChronosLabel _descriptionLabel;
        private DatePicker _datePicker;
        private TimePicker _timeEntry;

        public event EventHandler DateChanged;

        /// <summary>
        /// The label exists from construction on, so this can be set at any time; the field keeps
        /// the text for the getter.
        /// </summary>
        public string DescriptionText { get { return _descriptionText; } set { _descriptionText = value; _descriptionLabel.Text = value; } }

        public DateTimeEntry()
        {
            Initialize();
        }

        private void Initialize()
        {
            this._descriptionLabel = new ChronosLabel()
            {
                Text = "Date",
                FontStyle = EFontStyle.Semibold
            };
            this._datePicker = new DatePicker()
            {
                Margin = new Thickness(20, 0, 10, 0)
            };
            this._datePicker.SetDynamicResource(VisualElement.BackgroundColorProperty, "DatePickerBackgroundColor");
            this._datePicker.SetDynamicResource(DatePicker.TextColorProperty, "DatePickerTextColor");

            this._datePicker.DateSelected += _datePicker_DateSelected;

            this._timeEntry = new TimePicker();
            this._timeEntry.SetDynamicResource(VisualElement.BackgroundColorProperty, "TimePickerBackgroundColor");
            this._timeEntry.SetDynamicResource(TimePicker.TextColorProperty, "TimePickerTextColor");
            this.Orientation = StackOrientation.Horizontal;
            this.Children.Add(this._descriptionLabel);
            this.Children.Add(this._datePicker);
            this.Children.Add(this._timeEntry);
        }

        private void _datePicker_DateSelected(object sender, DateChangedEventArgs e)
        {
            if (this.DateChanged != null)
            {
                this.DateChanged(this, e);
            }
        }

        /// <summary>
        /// Resets the date to now and the time to midnight, so GetDate afterwards yields today at
        /// 00:00.
        /// </summary>
        public void CleanFields()
        {
            this._datePicker.Date = DateTime.Now;
            this._timeEntry.Time = new TimeSpan(0, 0, 0);
        }

        /// <summary>
        /// Takes year, month and day from the date picker but only hours and minutes from the time
        /// picker, so seconds are always zero. A time of 14:35:20, for example, reads back as
        /// 14:35:00.
        /// </summary>
        public DateTime GetDate()
        {
            DateTime date = new DateTime(this._datePicker.Date.Year, this._datePicker.Date.Month, this._datePicker.Date.Day, this._timeEntry.Time.Hours, this._timeEntry.Time.Minutes, 0);
            return date;
        }

        /// <summary>
        /// Changes only the date; the time picker keeps its current value.
        /// </summary>
        public void SetDefaultDate(DateTime date)
        {
            this._datePicker.Date = date;
        }

        /// <summary>
        /// Sets the date and the time together; seconds are stored here but dropped by GetDate.
        /// </summary>
        public void SetDefaultDateAndTime(DateTime date)
        {
            this._datePicker.Date = date;
            this._timeEntry.Time = new TimeSpan(date.Hour, date.Minute, date.Second);
        }

        public void SetControlsBackgroundColor(Color color)
        {
        }

        public void SetTextColor(Color color)
        {
        }
    }
}
