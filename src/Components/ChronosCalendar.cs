/*
 * Shows one month of a work calendar as a grid of day buttons and lets the user change each day's
 * type by clicking. Both constructors prepare a list of WorkCalendarDay entries for one year,
 * keyed by DayOfYear. They take a JSON deep copy of that list as a snapshot, then call BuildGrid
 * once with a map from day of month to type. Each click goes to Day_Clicked, which acts on the
 * TypeDay mode set from outside: SetColor paints and stores the three fixed types, and UserHoliday
 * mode toggles a holiday, counts it and raises AddHolidaysSelected.
 */
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace RalleLia.Components
{
    /// <summary>
    /// Row 0 holds weekday headings and each further row one week, Monday in column 1 through
    /// Sunday in column 7; setting Year or Month after construction does not redraw the grid, yet
    /// Day_Clicked reads both on each click.
    /// </summary>
    public class ChronosCalendar : Grid
    {
        /// <summary>
        /// Raised only in UserHoliday mode, once per holiday added or removed; it is invoked
        /// without a null check, so a handler must be attached before such clicks.
        /// </summary>
        public event EventHandler<WorkCalendarEventArgs> AddHolidaysSelected;

        /// <summary>
        /// Live type of each day of Year, found by DayOfYear; clicks overwrite TypeOfDay here, and
        /// each lookup assumes an entry exists for the clicked day.
        /// </summary>
        public List<WorkCalendarDay> workCalendarDays { get; set; }
        /// <summary>
        /// Snapshot taken at construction and independent of workCalendarDays; a removed user
        /// holiday goes back to the type stored here.
        /// </summary>
        public List<WorkCalendarDay> workCalendarDaysOrigin { get; set; }
        /// <summary>
        /// CalendarDay lets any day become a user holiday; any other value allows it only on days
        /// stored as WorkingDay.
        /// </summary>
        public EHolidaysType HolidaysType { get; set; }
        /// <summary>
        /// Mode for the next click: Unknow ignores clicks, the three fixed types paint the day,
        /// UserHoliday toggles a holiday.
        /// </summary>
        public EWorkCalendarDayType TypeDay { get; set; }

        public int HolidaysSelected { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Zero blocks adding holidays; this class only ever sets it to 0 and never lowers it on a
        /// click.
        /// </summary>
        public int HolidaysLeft { get; set; }

        /// <summary>
        /// DayType is the type the day holds after the click: UserHoliday when added, the snapshot
        /// type when removed.
        /// </summary>
        public class WorkCalendarEventArgs : EventArgs
        {
            public DateTime Date { get; set; }
            public int DayOfYear { get; set; }
            public EWorkCalendarDayType DayType { get; set; }
        }

        public ChronosCalendar()
        {
            // Keys 1 to 31 cover every possible day of a month, so BuildGrid finds a WorkingDay
            // entry for whatever month is today.
            var dayTypeList = new Dictionary<int, EWorkCalendarDayType>();
            for (int i = 1; i < 32; i++)
            {
                dayTypeList.Add(i, EWorkCalendarDayType.WorkingDay);
            }

            Year = DateTime.Today.Year;
            Month = DateTime.Today.Month;
            HolidaysLeft = 0;
            HolidaysSelected = 0;
            if (workCalendarDays == null)
            {
                workCalendarDays = new List<WorkCalendarDay>();
            }
            InitDaysOfYear(workCalendarDays);
            // Round-tripping through JSON builds new WorkCalendarDay objects, so edits to the live
            // list never reach the snapshot.
            var WorkCalendarDaysJson = JsonConvert.SerializeObject(workCalendarDays);
            workCalendarDaysOrigin = JsonConvert.DeserializeObject<List<WorkCalendarDay>>(WorkCalendarDaysJson);

            BuildGrid(Year, Month, DayOfWeek.Monday, dayTypeList);
        }

        /// <summary>
        /// The caller's list is kept by reference, so clicks change the caller's entries too, and
        /// its DayOfYear values are read against year.
        /// </summary>
        public ChronosCalendar(int year, int month, DayOfWeek firstDayOfWeek, List<WorkCalendarDay> WorkCalendarDays)
        {
            // Year has to be set before InitDaysOfYear, which reads it to choose between 365 and
            // 366 days.
            Year = year;
            Month = month;
            HolidaysLeft = 0;

            if (WorkCalendarDays == null)
            {
                WorkCalendarDays = new List<WorkCalendarDay>();
            }

            // Only an empty list is filled; a non-empty one is used as given and must hold an
            // entry for every day of the shown month.
            if (WorkCalendarDays.Count == 0)
            {
                InitDaysOfYear(WorkCalendarDays);
            }

            workCalendarDays = WorkCalendarDays;       

            var WorkCalendarDaysJson = JsonConvert.SerializeObject(workCalendarDays);
            workCalendarDaysOrigin = JsonConvert.DeserializeObject<List<WorkCalendarDay>>(WorkCalendarDaysJson);

            BuildGrid(Year, Month, firstDayOfWeek, GetMonthFromList(Month, WorkCalendarDays));

        }
        /// <summary>
        /// Appends one WorkingDay entry with an empty name for DayOfYear 1 through 365, or 366 when
        /// Year is a leap year such as 2024, after whatever the list already holds.
        /// </summary>
        public void InitDaysOfYear(List<WorkCalendarDay> _workCalendarDays)
        {
            int TotalDays = 365;
            if (DateTime.IsLeapYear(Year))
                TotalDays = 366;
            for (int i = 1; i < TotalDays + 1; i++)
            {
                _workCalendarDays.Add(new WorkCalendarDay()
                {
                    DayOfYear = i,
                    Name = "",
                    TypeOfDay = (int)(EWorkCalendarDayType.WorkingDay)
                });
            }
        }

        /// <summary>
        /// Builds the map for one month by adding DayOfYear - 1 days to 1 January of Year;
        /// DayOfYear 32 gives 1 February, stored under key 1, and two entries landing on one date
        /// make Dictionary.Add throw.
        /// </summary>
        private Dictionary<int, EWorkCalendarDayType> GetMonthFromList(int month, List<WorkCalendarDay> ListDays)
        {
            var DayTypeList = new Dictionary<int, EWorkCalendarDayType>();
            foreach (var workCalendarDay in ListDays)
            {
                DateTime dateTime = new DateTime(Year, 1, 1).AddDays(workCalendarDay.DayOfYear - 1);
                if (dateTime.Month == month)
                {
                    DayTypeList.Add(dateTime.Day, (EWorkCalendarDayType)(workCalendarDay.TypeOfDay));
                }
            }
            return DayTypeList;
        }

        /// <summary>
        /// Each day from 1 to the month's length must be a key of dayTypeList, or the indexer below
        /// throws KeyNotFoundException.
        /// </summary>
        private void BuildGrid(int year, int month, DayOfWeek firstDayOfWeek, Dictionary<int, EWorkCalendarDayType> dayTypeList)
        {
            RowSpacing = 2;
            ColumnSpacing = 2;

            VerticalOptions = LayoutOptions.Center;
            HorizontalOptions = LayoutOptions.Center;

            // Column 0 has zero width so that columns 1 to 7 match the Monday = 1 to Sunday = 7
            // numbering used for startDay.
            ColumnDefinitions.Add(new ColumnDefinition() { Width = 0 });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });

            var buttonStyle = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter { Property = Button.FontSizeProperty, Value = Font.Default },
                    new Setter { Property = Button.BorderWidthProperty, Value = 1 },
                    new Setter { Property = Button.CornerRadiusProperty, Value =  1 }
                }
            };
            Resources = new ResourceDictionary();
            Resources.Add(buttonStyle);

            this.Children.Clear();
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Monday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 1, 0);
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Tuesday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 2, 0);
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Wednesday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 3, 0);
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Thursday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 4, 0);
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Friday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 5, 0);
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Saturday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 6, 0);
            this.Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Sunday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, 7, 0);

            var daysInMonth = DateTime.DaysInMonth(year, month);
            var firstDayOfTheWeek = new DateTime(year, month, 1);
            var dayCounter = 0;
            var rowCounter = 1;

            // DayOfWeek counts Sunday as 0; mapping it to 7 gives Monday 1 through Sunday 7, which
            // is the column of day 1.
            var startDay = (int)firstDayOfTheWeek.DayOfWeek;
            if (startDay == 0)
                startDay = 7;

            //Use the below for loop to iterate through and display the days for the grid.
            for (var i = startDay; i < daysInMonth + startDay; i++)
            {
                // i runs from startDay to startDay + daysInMonth - 1 while dayCounter gives the
                // day number; a 30-day month starting on Wednesday uses i = 3 to 32.
                dayCounter = dayCounter + 1;
                int ColumnPosition;
                // After the first week, subtracting 7 for each finished row brings i back to 1..7:
                // in row 2, i = 8 gives column 1 and i = 14 gives column 7.
                if (i > 7)
                {
                    ColumnPosition = i - (7 * (rowCounter - 1));
                }
                else
                {
                    ColumnPosition = i;
                }

                string text = dayCounter.ToString();
                var btn = new ChronosButton
                {
                    Text = text,
                    StyleId = text,
                    FontStyle = EFontStyle.Regular,
                    BorderWidth = 0.5,
                    FontSize = 10,
                    Padding = new Thickness(0, 10)
                };

                // These colours must match those in SetColor and Day_Clicked; WorkingDay and any
                // unlisted type use theme resources, the other types fixed colours.
                if (dayTypeList[dayCounter] == EWorkCalendarDayType.WorkingDay)
                {
                    btn.SetDynamicResource(VisualElement.BackgroundColorProperty, "WorkCalendarWorkingDayBackgroundColor");
                    btn.SetDynamicResource(Button.TextColorProperty, "WorkCalendarWorkingDayTextColor");
                    btn.BorderColor = Color.Black;
                }
                else if (dayTypeList[dayCounter] == EWorkCalendarDayType.PublicHoliday)
                {
                    btn.BackgroundColor = Color.MistyRose;
                    btn.TextColor = Color.Black;
                    btn.BorderColor = Color.Red;
                }
                else if (dayTypeList[dayCounter] == EWorkCalendarDayType.NonWorkingDay)
                {
                    btn.BackgroundColor = Color.Yellow;
                    btn.TextColor = Color.Black;
                    btn.BorderColor = Color.Orange;
                }

                else if (dayTypeList[dayCounter] == EWorkCalendarDayType.UserHoliday)
                {
                    btn.BackgroundColor = Color.LightGreen;
                    btn.TextColor = Color.Black;
                    btn.BorderColor = Color.DarkGreen;
                }
                else
                {
                    btn.SetDynamicResource(VisualElement.BackgroundColorProperty, "WorkCalendarWorkingDayBackgroundColor");
                    btn.SetDynamicResource(Button.TextColorProperty, "WorkCalendarWorkingDayTextColor");
                    btn.BorderColor = Color.Black;
                }
                btn.Clicked += Day_Clicked;
                Children.Add(btn, ColumnPosition, rowCounter);
                if (ColumnPosition == 7)
                {
                    rowCounter = rowCounter + 1;
                }
            }
        }

        void Day_Clicked(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            if (TypeDay == EWorkCalendarDayType.Unknow)
            {
                return;
            }

            DateTime dateclick = new DateTime(Year, Month, int.Parse(b.StyleId));

            // In the three fixed modes the day is overwritten whatever its current type, without
            // changing HolidaysSelected or raising the event.
            if ((TypeDay == EWorkCalendarDayType.WorkingDay ||
                TypeDay == EWorkCalendarDayType.PublicHoliday ||
                TypeDay == EWorkCalendarDayType.NonWorkingDay))
            {
                SetColor(b, dateclick);
            }
            else if (TypeDay == EWorkCalendarDayType.UserHoliday)
            {
                // Removing a user holiday: TypeDay briefly takes the snapshot type, which is
                // written to the live list, sent with the event and then painted by SetColor; a
                // snapshot type of UserHoliday leaves the button unpainted, since SetColor handles
                // only the fixed types.
                if (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay == (int)EWorkCalendarDayType.UserHoliday)
                {
                    HolidaysSelected--;
                    TypeDay = (EWorkCalendarDayType)(workCalendarDaysOrigin.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay);
                    (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay) = (int)TypeDay;
                    AddHolidaysSelected(this, new WorkCalendarEventArgs { Date = dateclick, DayOfYear = dateclick.DayOfYear, DayType = TypeDay });
                    SetColor(b, dateclick);
                }
                else
                {
                    if (HolidaysLeft == 0 && TypeDay == EWorkCalendarDayType.UserHoliday)
                    {
                        return;
                    }
                    else
                    {
                        // CalendarDay marks any day, public holidays and non-working days
                        // included; the event fires before the live list changes, so handlers
                        // reading workCalendarDays still see the old type.
                        if (HolidaysType == EHolidaysType.CalendarDay)
                        {
                            HolidaysSelected++;
                            AddHolidaysSelected(this, new WorkCalendarEventArgs { Date = dateclick, DayOfYear = dateclick.DayOfYear, DayType = EWorkCalendarDayType.UserHoliday });
                            b.BackgroundColor = Color.LightGreen;
                            b.TextColor = Color.Black;
                            b.BorderColor = Color.DarkGreen;
                            (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay) = (int)(EWorkCalendarDayType.UserHoliday);
                        }
                        else
                        {
                            // Otherwise only a day stored as WorkingDay can be marked, and clicks
                            // on other days do nothing.
                            if (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay == (int)(EWorkCalendarDayType.WorkingDay))
                            {
                                HolidaysSelected++;
                                AddHolidaysSelected(this, new WorkCalendarEventArgs { Date = dateclick, DayOfYear = dateclick.DayOfYear, DayType = EWorkCalendarDayType.UserHoliday });
                                b.BackgroundColor = Color.LightGreen;
                                b.TextColor = Color.Black;
                                b.BorderColor = Color.DarkGreen;
                                (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay) = (int)(EWorkCalendarDayType.UserHoliday);
                            }
                        }
                    }
                }
                // Restores holiday mode, which the removal branch replaced with the snapshot type;
                // without it the next click would paint that type instead.
                TypeDay = EWorkCalendarDayType.UserHoliday;
            }
        }

        /// <summary>
        /// Paints the button and stores TypeDay in the live list for the clicked date, only for the
        /// three fixed types; any other TypeDay does nothing.
        /// </summary>
        private void SetColor(Button buttonclicked, DateTime dateclick)
        {
            if (TypeDay == EWorkCalendarDayType.WorkingDay)
            {
                buttonclicked.SetDynamicResource(VisualElement.BackgroundColorProperty, "WorkCalendarWorkingDayBackgroundColor");
                buttonclicked.SetDynamicResource(Button.TextColorProperty, "WorkCalendarWorkingDayTextColor");
                buttonclicked.BorderColor = Color.Black;
                (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay) = (int)(EWorkCalendarDayType.WorkingDay);
            }
            else if (TypeDay == EWorkCalendarDayType.PublicHoliday)
            {
                buttonclicked.BackgroundColor = Color.MistyRose;
                buttonclicked.TextColor = Color.Black;
                buttonclicked.BorderColor = Color.Red;
                (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay) = (int)(EWorkCalendarDayType.PublicHoliday);
            }
            else if (TypeDay == EWorkCalendarDayType.NonWorkingDay)
            {
                buttonclicked.BackgroundColor = Color.Yellow;
                buttonclicked.TextColor = Color.Black;
                buttonclicked.BorderColor = Color.Orange;
                (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay) = (int)(EWorkCalendarDayType.NonWorkingDay);
            }
        }
    }
}
