/*
 * Shows a grid of period buttons (today, this week, previous week, this month, previous month,
 * custom) and turns the chosen one into a start and end DateTime. The constructor fixes the option
 * list. Initialize lays the buttons out row by row into a numRows by numColumns grid and adds a
 * hidden panel with two date pickers. Taps go to OnButtonClicked, which highlights one button,
 * records its index and shows the panel only for Custom. GetDates reads that index and computes
 * the range, ending at 23:59:59 on the last included day. The first button starts highlighted and
 * _buttonSelected starts at zero, so an untouched filter yields the Today range.
 */
using RalleLia.Resources;
using System;
using System.Collections.Generic;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    internal static class EDateOptionsExtended
    {
        /// <summary>
        /// Maps an option to its localized label; any value not listed falls through to an empty
        /// string. It is called as a static helper taking the option, not as an override of
        /// object.ToString.
        /// </summary>
        public static string ToString(EDateOptions option)
        {
            switch (option)
            {
                case EDateOptions.Today:
                    return AppResources.DateFilter_Today;
                case EDateOptions.ThisWeek:
                    return AppResources.DateFilter_ThisWeek;
                case EDateOptions.PreviousWeek:
                    return AppResources.DateFilter_PreviousWeek;
                case EDateOptions.ThisMonth:
                    return AppResources.DateFilter_ThisMonth;
                case EDateOptions.PreviousMonth:
                    return AppResources.DateFilter_PreviousMonth;
                case EDateOptions.Custom:
                    return AppResources.DateFilter_Custom;

            }
            return "";
        }
    }

    public class DateFilter : StackLayout
    {
        /// <summary>
        /// Order matters: position i here is the option shown by the i-th button in _buttons and
        /// the meaning of _buttonSelected == i.
        /// </summary>
        private List<EDateOptions> _elements;
        private int _numRows;
        private int _numColums;

        /// <summary>
        /// Tap containers in creation order, one per option that got a grid cell.
        /// </summary>
        private List<StackLayout> _buttons;
        /// <summary>
        /// Index into both _buttons and _elements. It stays zero until a tap, which matches the
        /// Today button that Initialize highlights.
        /// </summary>
        private int _buttonSelected;
        private Grid _grid;
        private DatePicker _startDatePicker;
        private DatePicker _endDatePicker;
        private StackLayout _stackCustom;

        /// <summary>
        /// numRows times numColumns must reach six for every option to get a button. With fewer
        /// cells, Initialize stops placing buttons early and the later options, Custom included,
        /// cannot be picked. For example, 2 rows by 3 columns holds all six, while 2 by 2 shows
        /// only the first four.
        /// </summary>
        public DateFilter(int numRows, int numColumns)
        {
            _elements = new List<EDateOptions>()
            {
                EDateOptions.Today,
                EDateOptions.ThisWeek,
                EDateOptions.PreviousWeek,
                EDateOptions.ThisMonth,
                EDateOptions.PreviousMonth,
                EDateOptions.Custom,
            };
            this._numRows = numRows;
            this._numColums = numColumns;
            this._buttons = new List<StackLayout>();
            // Initialize must come before the picker colors below, because it creates both pickers
            // through CreateCustomIntervalComponents.
            Initialize();

            this._startDatePicker.TextColor = Color.Black;
            this._startDatePicker.BackgroundColor = Color.FromRgb(250, 250, 250);
            this._endDatePicker.TextColor = Color.Black;
            this._endDatePicker.BackgroundColor = Color.FromRgb(250, 250, 250);
        }

        private void Initialize()
        {
            _grid = new Grid();

            // With the fixed six-item list this branch always runs; if it did not, _grid would not
            // be added and _stackCustom and both pickers would stay unset.
            if (_elements != null && _elements.Count > 0)
            {
                this.Children.Add(_grid);

                for (int i = 0; i < _numRows; i++)
                {
                    _grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
                }
                for (int i = 0; i < _numColums; i++)
                {
                    _grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
                }

                // indexList walks _elements row-major: cell (row i, column j) gets option
                // i*numColumns+j. With 3 columns, the second row therefore starts at ThisMonth.
                // Cells past the sixth option stay empty.
                int indexList = 0;
                for (int i = 0; i < _numRows; i++)
                {
                    for (int j = 0; j < _numColums; j++)
                    {
                        if (indexList < _elements.Count)
                        {
                            StackLayout container = new StackLayout();
                            container.HorizontalOptions = LayoutOptions.FillAndExpand;
                            container.VerticalOptions = LayoutOptions.FillAndExpand;
                            container.Padding = new Thickness(20, 10, 20, 10);
                            // Only the first cell starts orange, in step with the initial zero in
                            // _buttonSelected.
                            if (i == 0 && j == 0)
                            {
                                container.BackgroundColor = RentariaColors.Orange;
                            }
                            else
                            {
                                container.BackgroundColor = RentariaColors.DarkGray;
                            }
                            var label = new ChronosLabel() { Text = EDateOptionsExtended.ToString(_elements[indexList]) };
                            label.HorizontalTextAlignment = TextAlignment.Center;
                            label.TextColor = RentariaColors.WhiteText;
                            var tapGestureRecognizer = new TapGestureRecognizer();
                            // All buttons share OnButtonClicked, which tells them apart by
                            // comparing the sender with the stored containers.
                            tapGestureRecognizer.Tapped += (s, e) => {
                                this.OnButtonClicked(s, e);
                            };

                            container.GestureRecognizers.Add(tapGestureRecognizer);
                            _buttons.Add(container);
                            container.Children.Add(label);
                            // Grid.Children.Add takes the column before the row, hence j before i.
                            _grid.Children.Add(container, j, i);
                            indexList++;
                        }
                    }
                }



                // The custom panel is added after the grid, so it sits below the buttons, and it
                // starts hidden.
                this._stackCustom = CreateCustomIntervalComponents();
                this.Children.Add(this._stackCustom);
            }
        }

        private StackLayout CreateCustomIntervalComponents()
        {
            StackLayout stack = new StackLayout()
            {
                IsVisible = false
            };

            var margin = new Thickness(0, 25, 0, 2);
            int labelWidth = 100;
            // First part, label components
            ChronosLabel labelDateInterval = new ChronosLabel()
            {
                FontStyle = EFontStyle.Semibold,
                Text = AppResources.DateFilter_SelectInterval,
                Margin = margin
            };

            StackLayout stackBar1 = new StackLayout()
            {
                BackgroundColor = RentariaColors.GraySeparator,
                HeightRequest = 2
            };

            // Second part: start of interval
            StackLayout stackInterval1 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal
            };

            ChronosLabel labelInterval1 = new ChronosLabel()
            {
                WidthRequest = labelWidth,
                Text = AppResources.FilterTimeRecord_StartDate,
                Margin = margin,
                FontStyle = EFontStyle.Semibold,
            };

            // These defaults give a custom range from two days ago through today until the user
            // changes the pickers.
            this._startDatePicker = new DatePicker()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Date = DateTime.Now.AddDays(-2)
            };
            stackInterval1.Children.Add(labelInterval1);
            stackInterval1.Children.Add(this._startDatePicker);

            // Third part: end of interval
            StackLayout stackInterval2 = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal
            };
            ChronosLabel labelInterval2 = new ChronosLabel()
            {
                WidthRequest = labelWidth,
                Text = AppResources.FilterTimeRecord_EndDate,
                Margin = margin,
                FontStyle = EFontStyle.Semibold
            };
            this._endDatePicker = new DatePicker()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Date = DateTime.Now
            };

            stackInterval2.Children.Add(labelInterval2);
            stackInterval2.Children.Add(this._endDatePicker);

            stack.Children.Add(labelDateInterval);
            stack.Children.Add(stackBar1);
            stack.Children.Add(stackInterval1);
            stack.Children.Add(new StackLayout() { BackgroundColor = RentariaColors.GraySeparator, HeightRequest = 2 });
            stack.Children.Add(stackInterval2);
            stack.Children.Add(new StackLayout() { BackgroundColor = RentariaColors.GraySeparator, HeightRequest = 2 });
            return stack;
        }

        /// <summary>
        /// Repaints every button on each tap: the matching sender turns orange and all others dark
        /// gray, so exactly one stays highlighted. The sender is matched by reference against the
        /// containers in _buttons.
        /// </summary>
        private void OnButtonClicked(object sender, EventArgs e)
        {
            if (_buttons != null)
            {
                for (int i = 0; i < _buttons.Count; i++)
                {
                    if (_buttons[i] == sender)
                    {
                        _buttons[i].BackgroundColor = RentariaColors.Orange;
                        this._buttonSelected = i;
                        // Only this check, if the selected parameter is Custom
                        this._stackCustom.IsVisible = _elements[i] == EDateOptions.Custom;
                    }
                    else
                    {
                        _buttons[i].BackgroundColor = RentariaColors.DarkGray;
                    }
                }
            }
        }

        /// <summary>
        /// Returns (start, end) for the selected option, computed from DateTime.Now at call time,
        /// so the same selection can give different ranges on different days. It falls back to
        /// (MinValue, MinValue) when the index is out of range. An option without a case below also
        /// leaves both values at MinValue.
        /// </summary>
        public Tuple<DateTime, DateTime> GetDates()
        {
            if (_elements != null && this._buttonSelected < _elements.Count)
            {
                EDateOptions option = _elements[this._buttonSelected];
                DateTime dateIni = DateTime.MinValue;
                DateTime dateFin = DateTime.MinValue;
                switch (option)
                {
                    case EDateOptions.Today:
                        // Today runs from midnight to 23:59:59 of the current day.
                        dateIni = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        dateFin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                        break;
                    case EDateOptions.ThisWeek:
                        // This week runs from the day StartOfWeek returns, cut to midnight,
                        // through the end of today.
                        DateTime containingWeek = BL.DateUtils.StartOfWeek(DateTime.Now, DayOfWeek.Monday);
                        dateIni = new DateTime(containingWeek.Year, containingWeek.Month, containingWeek.Day);
                        dateFin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                        break;
                    case EDateOptions.PreviousWeek:
                        // Today at midnight is moved back seven days and passed to StartOfWeek.
                        // The range ends four days after that start, at 23:59:59. For instance, a
                        // start on a Monday gives an end on the Friday of the same week, so the
                        // following weekend falls outside.
                        DateTime resPreviousWeek = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        DateTime containingPrevWeek = BL.DateUtils.StartOfWeek(resPreviousWeek.AddDays(-7), DayOfWeek.Monday);
                        dateIni = containingPrevWeek;
                        resPreviousWeek = new DateTime(containingPrevWeek.Year, containingPrevWeek.Month, containingPrevWeek.Day, 23, 59, 59);
                        dateFin = resPreviousWeek.AddDays(4);
                        break;
                    case EDateOptions.ThisMonth:
                        // This month runs from the first of the current month through the end of
                        // today.
                        dateIni = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        dateFin = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59);
                        break;
                    case EDateOptions.PreviousMonth:
                        // monthLast is the first of the current month. Stepping back one month
                        // gives the first day of the previous month, with AddMonths handling a
                        // change of year. If the current month is March, the end is the 28th or
                        // 29th of February at 23:59:59, whichever DaysInMonth returns for that
                        // year.
                        DateTime monthLast = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        dateIni = monthLast.AddMonths(-1);
                        dateFin = new DateTime(dateIni.Year, dateIni.Month, DateTime.DaysInMonth(dateIni.Year, dateIni.Month), 23, 59, 59);
                        break;
                    case EDateOptions.Custom:
                        // The start keeps the start picker's Date as it is. The end is moved to
                        // 23:59:59 of the end picker's day so that the whole day is included.
                        dateIni = this._startDatePicker.Date;
                        dateFin = new DateTime(this._endDatePicker.Date.Year, this._endDatePicker.Date.Month, this._endDatePicker.Date.Day, 23, 59, 59);
                        break;

                }

                return Tuple.Create(dateIni, dateFin);
            }
            return Tuple.Create(DateTime.MinValue, DateTime.MinValue);
        }
    }
}
