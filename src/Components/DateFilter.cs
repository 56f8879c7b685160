/*
 * Builds a grid of tappable date-range options with a hidden pair of date pickers, and turns the
 * chosen option into a start and end DateTime. Initialize lays out one StackLayout per option in
 * row-major order and stores them in _buttons, so a button's index matches its option's index in
 * _elements. A tap runs OnButtonClicked, which recolors the buttons, records the index in
 * _buttonSelected and shows the picker panel only for Custom. GetDates reads that index and
 * computes the range on demand, using DateTime.Now at call time for the fixed options.
 */
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Resources;
using RalleLia.Styles;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class DateFilter : StackLayout
    {
        /// <summary>
        /// The order of this list decides both the grid position of each button and the index
        /// stored in _buttonSelected.
        /// </summary>
        List<EDateOptions> _elements;

        int _numRows;
        int _numColums;
        List<StackLayout> _buttons;

        /// <summary>
        /// Index into _elements and _buttons of the highlighted option; it starts at 0, so Today
        /// stays selected until a tap changes it.
        /// </summary>
        int _buttonSelected;
        Grid _grid;
        DatePicker _startDatePicker;
        DatePicker _endDatePicker;
        StackLayout _stackCustom;

        public DateFilter(int numRows, int numColumns)
        {
            _elements = new List<EDateOptions> {
                EDateOptions.Today,
                EDateOptions.ThisWeek,
                EDateOptions.PreviousWeek,
                EDateOptions.ThisMonth,
                EDateOptions.PreviousMonth,
                EDateOptions.Custom
            };
            _numRows = numRows;
            _numColums = numColumns;
            _buttons = new List<StackLayout>();

            // Initialize must run first because it creates both date pickers that the following
            // lines style.
            Initialize();
            _startDatePicker.TextColor =  Color.Black;
            _startDatePicker.BackgroundColor = Color.FromRgb(250, 250, 250);
            _endDatePicker.TextColor = Color.Black;
            _endDatePicker.BackgroundColor = Color.FromRgb(250, 250, 250);
        }

        void Initialize()
        {
            _grid = new Grid();
            if (_elements != null && _elements.Count > 0)
            {
                // add grid to this layout    
                Children.Add(_grid);
                // add rows
                for (int rows = 0; rows < _numRows; rows++)
                {
                    // Every row and column gets an equal star share, so the cells divide the
                    // control's space evenly.
                    _grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
                }

                // add columns
                for (int cols = 0; cols < _numColums; cols++)
                {
                    _grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }
                // count walks _elements in row-major order: with 2 rows and 3 columns, row 0 gets
                // Today, ThisWeek and PreviousWeek, and row 1 gets ThisMonth, PreviousMonth and
                // Custom. Cells beyond the six options stay empty, and a grid with fewer than six
                // cells leaves the later options without a button.
                int count = 0;
                // add childs to grid
                for (int rows = 0; rows < _numRows; rows++)
                {
                    for (int cols = 0; cols < _numColums; cols++)
                    {
                        if (count < _elements.Count)
                        {
                            StackLayout layout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand, Padding = new Thickness(20, 10, 20, 10) };
                            // The first cell starts orange to match the default _buttonSelected of
                            // 0.
                            if (rows == 0 && cols == 0)
                            {
                                layout.BackgroundColor = RentariaColors.Orange;
                            }
                            else
                            {
                                layout.BackgroundColor = RentariaColors.DarkGray;
                            }
                            
                            ChronosLabel label = new ChronosLabel
                            {
                                Text = EDateOptionsExtended.ToString(_elements[count]),
                                HorizontalTextAlignment = TextAlignment.Center,
                                TextColor = RentariaColors.WhiteText
                            };
                            var tapGestureRecognizer = new TapGestureRecognizer();
                            tapGestureRecognizer.Tapped += (s, e) => {
                                // click event
                                OnButtonClicked(s, e);
                            };
                            layout.GestureRecognizers.Add(tapGestureRecognizer);
                            // Buttons are added in step with count, which keeps _buttons[i] paired
                            // with _elements[i] for OnButtonClicked and GetDates.
                            _buttons.Add(layout);
                            layout.Children.Add(label);
                            _grid.Children.Add(layout, cols, rows);
                            count++;
                        }
                    }
                }

                // The custom panel goes below the grid and starts hidden.
                _stackCustom = CreateCustomIntervalComponents();
                Children.Add(_stackCustom);
            }
        }

        /// <summary>
        /// Builds the hidden Custom panel: a heading, then start and end rows that each hold a
        /// fixed-width label and a date picker, with 2-unit gray bars between them. The start
        /// picker defaults to two days before now and the end picker to now; GetDates reads both
        /// only when Custom is selected.
        /// </summary>
        StackLayout CreateCustomIntervalComponents()
        {
            var stack = new StackLayout();
            stack.IsVisible = false;
            var menuItemMargin = new Thickness(0, 25, 0, 2);
            var labelWidth = 100;

            ChronosLabel text = new ChronosLabel
            {
                FontStyle = EFontStyle.Semibold,
                Text = AppResources.DateFilter_SelectInterval,
                Margin = menuItemMargin
            };

            var separator = new StackLayout
            {
                BackgroundColor = RentariaColors.GraySeparator,
                HeightRequest = 2
            };

            var layoutStart = new StackLayout();
            layoutStart.Orientation = StackOrientation.Horizontal;

            var labelStart = new ChronosLabel();
            labelStart.WidthRequest = labelWidth;
            labelStart.Text = AppResources.FilterTimeRecord_StartDate;
            labelStart.Margin = menuItemMargin;
            labelStart.FontStyle = EFontStyle.Semibold;
            _startDatePicker = new DatePicker();
            _startDatePicker.HorizontalOptions = LayoutOptions.FillAndExpand;
            _startDatePicker.Date = DateTime.Now.AddDays(-2);
            layoutStart.Children.Add(labelStart);
            layoutStart.Children.Add(_startDatePicker);

            var layoutEnd = new StackLayout();
            layoutEnd.Orientation = StackOrientation.Horizontal;

            var labelEnd = new ChronosLabel();
            labelEnd.WidthRequest = labelWidth;
            labelEnd.Text = AppResources.FilterTimeRecord_EndDate;
            labelEnd.Margin = menuItemMargin;
            labelEnd.FontStyle = EFontStyle.Semibold;
            _endDatePicker = new DatePicker();
            _endDatePicker.HorizontalOptions = LayoutOptions.FillAndExpand;
            _endDatePicker.Date = DateTime.Now;

            layoutEnd.Children.Add(labelEnd);
            layoutEnd.Children.Add(_endDatePicker);

            stack.Children.Add(text);
            stack.Children.Add(separator);
            stack.Children.Add(layoutStart);
            stack.Children.Add(new StackLayout { BackgroundColor = RentariaColors.GraySeparator, HeightRequest = 2 });
            stack.Children.Add(layoutEnd);
            stack.Children.Add(new StackLayout { BackgroundColor = RentariaColors.GraySeparator, HeightRequest = 2 });

            return stack;
        }

        /// <summary>
        /// Compares the tapped layout by reference with each stored button, highlights the match
        /// and grays the rest, so exactly one button is orange after a tap. The match's index
        /// becomes _buttonSelected, and the custom panel is visible only while that option is
        /// Custom.
        /// </summary>
        void OnButtonClicked(object sender, EventArgs e)
        {
            if (_buttons != null)
            {
                for (int i = 0; i < _buttons.Count; i++)
                {
                    if (_buttons[i] == sender)
                    {
                        _buttons[i].BackgroundColor = RentariaColors.Orange;
                        _buttonSelected = i;
                        _stackCustom.IsVisible = _elements[i] == EDateOptions.Custom;
                    }
                    else
                    {
                        _buttons[i].BackgroundColor = RentariaColors.DarkGray;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the start and end of the selected range, with each end set to 23:59:59 of its
        /// day. If _buttonSelected does not index _elements, both values are DateTime.MinValue.
        /// </summary>
        public Tuple<DateTime, DateTime> GetDates()
        {
            if (_elements != null && _buttonSelected < _elements.Count)
            {
                EDateOptions option = _elements[_buttonSelected];

                DateTime startDate = DateTime.MinValue;
                DateTime endDate = DateTime.MinValue;
                switch (option)
                {
                    case EDateOptions.Today:
                        // Today runs from midnight to 23:59:59 of the current day.
                        startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                        break;
                    case EDateOptions.ThisWeek:
                        // ThisWeek starts at midnight of the DateUtils.StartOfWeek result for
                        // Monday and ends at 23:59:59 today, so the range stops at today and not
                        // at the end of the week.
                        var dateWeek = DateUtils.StartOfWeek(DateTime.Now, DayOfWeek.Monday);
                        startDate = new DateTime(dateWeek.Year, dateWeek.Month, dateWeek.Day);
                        endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                        break;
                    case EDateOptions.PreviousWeek:
                        // The current day is cut to midnight and moved back seven days before the
                        // week start is taken. The end is that start's day at 23:59:59 plus six
                        // days, so a Monday start ends on Sunday at 23:59:59.
                        var dateWeek2 = DateUtils.StartOfWeek(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddDays(-7), DayOfWeek.Monday);
                        startDate = dateWeek2;
                        dateWeek2 = new DateTime(dateWeek2.Year, dateWeek2.Month, dateWeek2.Day, 23, 59, 59);
                        endDate = dateWeek2.AddDays(6);

                        break;
                    case EDateOptions.ThisMonth:
                        startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        endDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                        break;
                    case EDateOptions.PreviousMonth:
                        var dateMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        // Going back one month from the first of the current month gives the first
                        // of the previous month, and AddMonths turns January into December of the
                        // year before.
                        startDate = dateMonth.AddMonths(-1);
                        // DaysInMonth finds the real last day, for example 29 for February in a
                        // leap year.
                        endDate = new DateTime(startDate.Year, startDate.Month, DateTime.DaysInMonth(startDate.Year, startDate.Month), 23, 59, 59);
                        break;
                    case EDateOptions.Custom:
                        startDate = _startDatePicker.Date;
                        // Only the end is stretched to 23:59:59, so the whole last day is
                        // included.
                        endDate = new DateTime(_endDatePicker.Date.Year, _endDatePicker.Date.Month, _endDatePicker.Date.Day, 23, 59, 59);
                        break;
                }

                return System.Tuple.Create(startDate, endDate);
            }

            return System.Tuple.Create(DateTime.MinValue, DateTime.MinValue);
        }
    }
}
