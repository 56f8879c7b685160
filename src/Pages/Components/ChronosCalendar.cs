/*
 * A Grid that shows one month as a row of weekday headers and a button per day, coloured by each
 * day's type, and lets taps change those types in a year-long list of WorkCalendarDay entries.
 * Both constructors prepare the year list, keep a JSON-copied snapshot of its starting state in
 * workCalendarDaysOrigin, and then call BuildGrid to draw the month. Day_Clicked reads the
 * caller-set TypeDay as the tap mode and either recolours and stores the type through SetColor or
 * toggles a user holiday. When it toggles a user holiday, it also updates HolidaysSelected and
 * raises AddHolidaysSelected.
 */
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using RalleLia.Resources;

namespace RalleLia.Pages.Components
{
    public class ChronosCalendar : Grid
    {
        /// <summary>
        /// The day-type map holds keys 1 to 31, all WorkingDay, so BuildGrid finds a key for every
        /// day of any month; the year list built here is not used for colouring.
        /// </summary>
        public ChronosCalendar()
        {
            var listtypedays = new Dictionary<int, EWorkCalendarDayType>();

            for (int i = 1; i < 32; i++)
            {
                listtypedays.Add(i, EWorkCalendarDayType.WorkingDay);
            }

            // Year must be set before InitDaysOfYear, which sizes the list with
            // DateTime.IsLeapYear(Year).
            Year = DateTime.Today.Year;
            Month = DateTime.Today.Month;
            HolidaysLeft = 0;
            HolidaysSelected = 0;

            workCalendarDays = new List<WorkCalendarDay>();
            InitDaysOfYear(workCalendarDays);

            // The serialize/deserialize round trip creates new WorkCalendarDay objects, so the
            // snapshot keeps the starting types while taps edit workCalendarDays; Day_Clicked
            // reads the snapshot to restore a day when its user holiday is removed.
            var jsonpass = JsonConvert.SerializeObject(workCalendarDays);
            workCalendarDaysOrigin = JsonConvert.DeserializeObject<List<WorkCalendarDay>>(jsonpass);

            BuildGrid(Year, Month, System.DayOfWeek.Monday, listtypedays);
        }
        /// <summary>
        /// A null list is replaced by a new one, and an empty list is filled with one working day
        /// per day of Year; a non-empty list is stored as the same object, so tap edits show in the
        /// caller's list.
        /// </summary>
        public ChronosCalendar(int year, int month, System.DayOfWeek firstDayOfWeek, List<WorkCalendarDay> WorkCalendarDays)
        {
            Year = year;
            Month = month;
            HolidaysLeft = 0;

            if (WorkCalendarDays == null)
            {
                WorkCalendarDays = new List<WorkCalendarDay>();
            }

            if (WorkCalendarDays.Count == 0)
            {
                InitDaysOfYear(WorkCalendarDays);
            }
            workCalendarDays = WorkCalendarDays;

            var jsonpass = JsonConvert.SerializeObject(workCalendarDays);
            workCalendarDaysOrigin = JsonConvert.DeserializeObject<List<WorkCalendarDay>>(jsonpass);

            // GetMonthFromList turns the year list into day-of-month keys for Month, and BuildGrid
            // needs a key for every day of that month.
            BuildGrid(Year, Month, firstDayOfWeek, GetMonthFromList(Month, WorkCalendarDays));
        }
        /// <summary>
        /// With CalendarDay any day can become a user holiday; with any other value only days
        /// stored as WorkingDay can.
        /// </summary>
        public EHolidaysType HolidaysType { get; set; }
        /// <summary>
        /// The tap mode that Day_Clicked applies; Unknow makes taps do nothing.
        /// </summary>
        public EWorkCalendarDayType TypeDay { get; set; }
        /// <summary>
        /// Goes up by one for each user holiday added by a tap and down by one for each removal;
        /// the second constructor leaves it at its default of zero.
        /// </summary>
        public int HolidaysSelected { get; set; }

        public int Year { get; set; }
        public int Month { get; set; }
        /// <summary>
        /// Only compared with zero here: at zero, taps cannot add user holidays; this class sets it
        /// only in the constructors.
        /// </summary>
        public int HolidaysLeft { get; set; }

        DayOfWeek _firstDayOfWeek;
        /// <summary>
        /// One entry per day of the year, matched by DayOfYear starting at 1, with TypeOfDay
        /// holding an EWorkCalendarDayType as an int; taps update it in place.
        /// </summary>
        public List<WorkCalendarDay> workCalendarDays { get; set; }
        public List<WorkCalendarDay> workCalendarDaysOrigin { get; set; }

        /// <summary>
        /// Appends without clearing one working-day entry per day of Year, numbered 1 to 366 in
        /// leap years and 1 to 365 otherwise.
        /// </summary>
        public void InitDaysOfYear(List<WorkCalendarDay> _workCalendarDays)
        {
            var DaysInYear = DateTime.IsLeapYear(Year) ? 366 : 365;

            for (int i = 1; i < DaysInYear + 1; i++)
            {
                _workCalendarDays.Add(new WorkCalendarDay()
                {
                    DayOfYear = i,
                    Name = "",
                    TypeOfDay = (int)EWorkCalendarDayType.WorkingDay
                });
            }
        }

        /// <summary>
        /// Turns each entry into a date by adding DayOfYear - 1 days to 1 January of Year and keeps
        /// those in month, keyed by day of month; e.g. DayOfYear 32 gives 1 February, key 1. Two
        /// entries with the same date make Dictionary.Add throw.
        /// </summary>
        Dictionary<int, EWorkCalendarDayType> GetMonthFromList(int month, List<WorkCalendarDay> ListDays)
        {
            Dictionary<int, EWorkCalendarDayType> Result = new Dictionary<int, EWorkCalendarDayType>();
            foreach (var item in ListDays)
            {
                var Data = new DateTime(Year, 1, 1).AddDays(item.DayOfYear - 1);

                if (Data.Month == month)
                {
                    Result.Add(Data.Day, (EWorkCalendarDayType)item.TypeOfDay);
                }
            }

            return Result;
        }

        /// <summary>
        /// Returns a 1-based grid column counted from firstDayOfWeek, where adding 7 keeps the
        /// difference non-negative before the modulo; with Monday first, Sunday gives (0 - 1 + 7) %
        /// 7 + 1 = 7 and Monday gives 1.
        /// </summary>
        private static int ColumnOfDay(DayOfWeek day, DayOfWeek firstDayOfWeek)
        {
            return ((int)day - (int)firstDayOfWeek + 7) % 7 + 1;
        }

        private void BuildGrid(int year, int month, DayOfWeek firstDayOfWeek, Dictionary<int, EWorkCalendarDayType> dayTypeList)
        {
            RowSpacing = 2;
            ColumnSpacing = 2;

            VerticalOptions = LayoutOptions.Center;
            HorizontalOptions = LayoutOptions.Center;

            // Column 0 gets zero width because ColumnOfDay yields 1 to 7, so the seven star
            // columns that follow hold the days.
            ColumnDefinitions.Add(new ColumnDefinition { Width = 0 });

            for (int i = 0; i < 7; i++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            }

            // Added to Resources without a key, this style applies implicitly to the Buttons in
            // this grid.
            Style style = new Style(typeof(Button))
            {
                Setters =
                {
                    new Setter
                    {
                        Property = Button.FontSizeProperty,
                        Value = Font.Default
                    },
                    new Setter
                    {
                        Property = Button.BorderWidthProperty,
                        Value = 1
                    },
                    
                    new Setter
                    {
                        Property = Button.CornerRadiusProperty,
                        Value = 1
                    }
                }
            };

            Resources = new ResourceDictionary
            {
                style
            };

            // Removes any earlier children before the headers in row 0 and the day buttons from
            // row 1 go in.
            Children.Clear();

            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Monday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Monday, firstDayOfWeek), 0);
            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Tuesday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Tuesday, firstDayOfWeek), 0);
            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Wednesday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Wednesday, firstDayOfWeek), 0);
            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Thursday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Thursday, firstDayOfWeek), 0);
            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Friday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Friday, firstDayOfWeek), 0);
            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Saturday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Saturday, firstDayOfWeek), 0);
            Children.Add(new ChronosLabel { Text = AppResources.DayAbb_Sunday, VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.Center }, ColumnOfDay(DayOfWeek.Sunday, firstDayOfWeek), 0);

            // x is the column of the 1st, and i runs from x to x + daysInMonth - 1 as a running
            // cell index that col folds back into 1 to 7 by subtracting 7 per filled row. E.g. if
            // the 1st falls on a Wednesday and Monday comes first, x = 3, so days 1 to 5 fill
            // columns 3 to 7 of row 1 and day 6 has i = 8, col = 8 - 7 = 1 in row 2.
            int daysInMonth = DateTime.DaysInMonth(year, month);
            DateTime start = new DateTime(year, month, 1);
            int x = ColumnOfDay(start.DayOfWeek, firstDayOfWeek);
            if (x == 0)
            {
                x = 7;
            }

            int day = 0;
            int row = 1;
              
            for (int i = x; i < daysInMonth + x; i++)
            {
                day++;
                int col;
                if (i > 7)
                {
                    col = (i - (7 * (row - 1)));
                }
                else
                {
                    col = i;
                }

                var btDate = day.ToString();

                // StyleId keeps the day number so Day_Clicked can rebuild the date.
                Button button = new Button { Text = btDate, StyleId = btDate };

                // dayTypeList must hold every day from 1 to daysInMonth, because a missing key
                // throws KeyNotFoundException; these colours match the ones set in Day_Clicked and
                // SetColor, so change them together.
                if (dayTypeList[day] == EWorkCalendarDayType.WorkingDay)
                {
                    button.SetDynamicResource(BackgroundColorProperty, "WorkCalendarWorkingDayBackgroundColor");
                    button.SetDynamicResource(Button.TextColorProperty, "WorkCalendarWorkingDayTextColor");
                    button.BorderColor = Color.Black;
                }

                else if (dayTypeList[day] == EWorkCalendarDayType.PublicHoliday)
                {
                    button.BackgroundColor = Color.MistyRose;
                    button.TextColor = Color.Black;
                    button.BorderColor = Color.Red;
                }

                else if (dayTypeList[day] == EWorkCalendarDayType.NonWorkingDay)
                {
                    button.BackgroundColor = Color.Yellow;
                    button.TextColor = Color.Black;
                    button.BorderColor = Color.Orange;
                }

                else if (dayTypeList[day] == EWorkCalendarDayType.UserHoliday)
                {
                    button.BackgroundColor = Color.LightGreen;
                    button.TextColor = Color.Black;
                    button.BorderColor = Color.DarkGreen;
                }

                else
                {
                    // Any type not matched above gets the working-day look.
                    button.SetDynamicResource(BackgroundColorProperty, "WorkCalendarWorkingDayBackgroundColor");
                    button.SetDynamicResource(Button.TextColorProperty, "WorkCalendarWorkingDayTextColor");
                    button.BorderColor = Color.Black;
                }

                button.Clicked += Day_Clicked;

                Children.Add(button, col, row);
                // After column 7 the next day starts a new row.
                if (col == 7)
                {
                    row++;
                }
            }

        }

        /// <summary>
        /// TypeDay picks the action. WorkingDay, PublicHoliday and NonWorkingDay go to SetColor,
        /// which writes both the look and the stored type, while UserHoliday adds or removes a user
        /// holiday. Each lookup needs an entry for the day's DayOfYear, or FirstOrDefault yields
        /// null and the property access throws.
        /// </summary>
        private void Day_Clicked(object sender, EventArgs e)
        {
            Button buttonclicked = (Button)sender;
            if (TypeDay == EWorkCalendarDayType.Unknow) return;

            DateTime dateclick = new DateTime(Year, Month, Int32.Parse(buttonclicked.StyleId));
            if (TypeDay == EWorkCalendarDayType.WorkingDay | TypeDay == EWorkCalendarDayType.PublicHoliday | TypeDay == EWorkCalendarDayType.NonWorkingDay)
            {
                SetColor(buttonclicked, dateclick);
                return;
            }

            else if (TypeDay == EWorkCalendarDayType.UserHoliday)
            {
                // On removal, TypeDay is set for the moment to the day's type from the snapshot,
                // so the stored type, the event and SetColor all use it; the assignment after this
                // branch puts UserHoliday mode back.
                if (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay == (int)EWorkCalendarDayType.UserHoliday)
                {
                    HolidaysSelected = HolidaysSelected - 1;

                    TypeDay = (EWorkCalendarDayType)workCalendarDaysOrigin.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay;

                    workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay = (int)TypeDay;

                    AddHolidaysSelected.Invoke(this, new WorkCalendarEventArgs { Date = dateclick, DayOfYear = dateclick.DayOfYear, DayType = TypeDay });
                    SetColor(buttonclicked, dateclick);
                }
                else
                {
                    // Adding stops once HolidaysLeft is zero.
                    if (HolidaysLeft == 0 & TypeDay == EWorkCalendarDayType.UserHoliday)
                    {
                        return;
                    }

                    // With CalendarDay any day not already a user holiday can be added; otherwise
                    // only stored working days can, and public holidays and non-working days are
                    // left as they are.
                    if (HolidaysType == EHolidaysType.CalendarDay)
                    {
                        HolidaysSelected = HolidaysSelected + 1;
                        AddHolidaysSelected.Invoke(this, new WorkCalendarEventArgs { Date = dateclick, DayOfYear = dateclick.DayOfYear, DayType = EWorkCalendarDayType.UserHoliday });

                        buttonclicked.BackgroundColor = Color.LightGreen;
                        buttonclicked.TextColor = Color.Black;
                        buttonclicked.BorderColor = Color.DarkGreen;

                        workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay = (int)EWorkCalendarDayType.UserHoliday;
                    }

                    else if (workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay == (int)EWorkCalendarDayType.WorkingDay)
                    {
                        HolidaysSelected = HolidaysSelected + 1;
                        AddHolidaysSelected.Invoke(this, new WorkCalendarEventArgs { Date = dateclick, DayOfYear = dateclick.DayOfYear, DayType = EWorkCalendarDayType.UserHoliday });

                        buttonclicked.BackgroundColor = Color.LightGreen;
                        buttonclicked.TextColor = Color.Black;
                        buttonclicked.BorderColor = Color.DarkGreen;

                        workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay = (int)EWorkCalendarDayType.UserHoliday;
                    }

                }
                // Restores UserHoliday mode after the removal branch changed TypeDay; without this
                // the next tap would apply the restored type.
                TypeDay = EWorkCalendarDayType.UserHoliday;
            }
        }

        /// <summary>
        /// Recolours the button and stores TypeDay for the day; for UserHoliday or Unknow neither
        /// the button nor the stored type changes.
        /// </summary>
        private void SetColor(Button buttonclicked, DateTime dateclick)
        {
            if (TypeDay == EWorkCalendarDayType.WorkingDay)
            {
                buttonclicked.SetDynamicResource(BackgroundColorProperty, "WorkCalendarWorkingDayBackgroundColor");
                buttonclicked.SetDynamicResource(Button.TextColorProperty, "WorkCalendarWorkingDayTextColor");
                buttonclicked.BorderColor = Color.Black;

                workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay = (int)EWorkCalendarDayType.WorkingDay;
            }

            else if (TypeDay == EWorkCalendarDayType.PublicHoliday)
            {
                buttonclicked.BackgroundColor = Color.MistyRose;
                buttonclicked.TextColor = Color.Black;
                buttonclicked.BorderColor = Color.Red;
                workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay = (int)EWorkCalendarDayType.PublicHoliday;
            }

            else if (TypeDay == EWorkCalendarDayType.NonWorkingDay)
            {
                buttonclicked.BackgroundColor = Color.Yellow;
                buttonclicked.TextColor = Color.Black;
                buttonclicked.BorderColor = Color.Orange;
                workCalendarDays.FirstOrDefault(f => f.DayOfYear == dateclick.DayOfYear).TypeOfDay = (int)EWorkCalendarDayType.NonWorkingDay;
            }
        }

        /// <summary>
        /// Raised when a tap adds or removes a user holiday.
        /// </summary>
        public event EventHandler<WorkCalendarEventArgs> AddHolidaysSelected;

        /// <summary>
        /// DayType carries the day's type after the tap: UserHoliday when one is added, the
        /// snapshot type when one is removed.
        /// </summary>
        public class WorkCalendarEventArgs : EventArgs
        {
            public DateTime Date { get; set; }

            public int DayOfYear { get; set; }
            public EWorkCalendarDayType DayType { get; set; }
        }
    }
}
