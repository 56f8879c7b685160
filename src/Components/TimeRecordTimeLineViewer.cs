/*
 * Builds a three-column Xamarin.Forms Grid that draws a time line of time records, with one
 * 60-unit row per entry of TimeRecordTimeLine.Data. Get creates a fresh grid in the shared _grid
 * field and adds the rows and columns. It then sends each entry, by runtime type, to a Generate
 * method that places its views in that entry's row, so those methods only work after Get has set
 * _grid. The 50-unit centre column holds the line itself (icons and grey bars), while the side
 * columns hold dates, durations and times. Tapping an action's icon or time raises ActionClicked
 * with that record's id.
 */
using System;
using RalleLia.Helpers.DateTimeHelper;
using RalleLia.Models;
using RalleLia.Models.Enums;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Components
{
    /// <summary>
    /// Event payload carrying the id of the time record whose action was tapped.
    /// </summary>
    public class TimeRecordActionClickedEventArgs : EventArgs
    {
        private readonly long _timeRecordId;

        public long TimeRecordId { get => _timeRecordId; }

        public TimeRecordActionClickedEventArgs(long timeRecordId)
        {
            _timeRecordId = timeRecordId;
        }
    }
    /// <summary>
    /// Call Get to obtain the view. Each call drops the previous grid and builds a new one from the
    /// time line given to the constructor.
    /// </summary>
    public class TimeRecordTimeLineViewer
    {
        public delegate void TimeRecordActionClickedEventHandler(object sender, TimeRecordActionClickedEventArgs e);

        public event TimeRecordActionClickedEventHandler ActionClicked;

        private TimeRecordTimeLine _timeLine;
        private Grid _grid;
        private int _alternateCounter;

        public TimeRecordTimeLineViewer(TimeRecordTimeLine timeLine)
        {
            _timeLine = timeLine;
        }

        /// <summary>
        /// Raising is skipped when there are no subscribers, so a tap without handlers does
        /// nothing.
        /// </summary>
        private void LaunchClickEvent(long id)
        {
            if (ActionClicked != null)
            {
                TimeRecordActionClickedEventArgs args = new TimeRecordActionClickedEventArgs(id);
                ActionClicked(this, args);
            }
        }

        /// <summary>
        /// The lambda captures id, so each recognizer reports the record it was created for.
        /// </summary>
        private TapGestureRecognizer GetTapGesture(long id)
        {
            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                LaunchClickEvent(id);
            };

            return tapGestureRecognizer;
        }

        /// <summary>
        /// Start rows show the date in the current culture's long date pattern ("D") and span all
        /// three columns. The label is black in the light theme and white in the dark one.
        /// </summary>
        private void GenerateStartNode(TimeRecordTimeLineData data, int rowNumber)
        {
            TimeRecordTimeLineStart node = (TimeRecordTimeLineStart)data;

            StackLayout layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 5, 10, 5)
            };

            ChronosLabel dateLabel = new ChronosLabel
                {
                    Text = node.LocalStartDate.ToString("D"),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    FontStyle = EFontStyle.Regular
                };

            dateLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);
            layout.Children.Add(dateLabel);

            _grid.Children.Add(layout, 0, rowNumber);
            Grid.SetColumnSpan(layout, 3);
        }

        /// <summary>
        /// Same layout as the start row, but the date comes from LocalDate.
        /// </summary>
        private void GenerateStartDayNode(TimeRecordTimeLineData data, int rowNumber)
        {
            TimeRecordTimeLineStartDay node = (TimeRecordTimeLineStartDay)data;
            StackLayout layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.Transparent,
                Padding = new Thickness(10, 5, 10, 5)
            };

            ChronosLabel dateLabel = new ChronosLabel
                {
                    FontStyle = EFontStyle.Regular,
                    Text = node.LocalDate.ToString("D"),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };
            dateLabel.SetAppThemeColor(Label.TextColorProperty, Color.Black, Color.White);

            layout.Children.Add(dateLabel);

            _grid.Children.Add(layout, 0, rowNumber);
            Grid.SetColumnSpan(layout, 3);
        }

        /// <summary>
        /// End rows only place a 40-unit-high image in the centre column; both side columns stay
        /// empty.
        /// </summary>
        private void GenerateEndNode(TimeRecordTimeLineData data, int rowNumber)
        {
            TimeRecordTimeLineEnd node = (TimeRecordTimeLineEnd)data;
            Image image = new Image
            {
                Source = "starttimeline.png",
                HeightRequest = 40
            };

            _grid.Children.Add(image, 1, rowNumber);
        }

        private void GenerateActionNode(TimeRecordTimeLineData data, int rowNumber)
        {
            TimeRecordTimeLineAction node = (TimeRecordTimeLineAction)data;
            // One recognizer is shared by the icon and the time label below, so tapping either one
            // raises ActionClicked with the same TimeRecordId.
            TapGestureRecognizer tapGestureRecognizer = GetTapGesture(node.TimeRecordId);

            Image image = new Image
            {
                Source = node.Type.GetImage(),
                HeightRequest = 30,
            };

            StackLayout labelsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0, 0, 0)
            };

            // Uses a fixed 12-hour format with invariant AM/PM: 14:05 local time shows as "02:05
            // PM" whatever the device culture.
            ChronosLabel timeLabel = new ChronosLabel
            {
                FontStyle = EFontStyle.Regular,
                Text = node.LocalDateTime.ToString("hh:mm tt",
                            System.Globalization.CultureInfo.InvariantCulture),
                FontSize = 16,
                VerticalTextAlignment = TextAlignment.Start,
            };

            labelsLayout.Children.Add(timeLabel);

            // Only pause actions get a second, orange line with the pause reason. It is empty when
            // no reason was recorded.
            if (node.Type == ETimeRecordType.PauseWorkday)
            {
                ChronosLabel pauseLabel = new ChronosLabel
                {
                    FontStyle = EFontStyle.Regular,
                    Text = node.PauseReason.HasValue ?
                            node.PauseReason.Value.ToFriendlyString() : string.Empty,
                    FontSize = 12,
                    TextColor = RentariaColors.Orange
                };
                labelsLayout.Children.Add(pauseLabel);
            }

            _grid.Children.Add(image, 1, rowNumber);
            _grid.Children.Add(labelsLayout, 2, rowNumber);

            image.GestureRecognizers.Add(tapGestureRecognizer);
            timeLabel.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Every interval row gets a grey bar, 5 wide and 60 high, in the centre column; 60 matches
        /// the row height. The duration on the left is added only when showIntervalTime is true.
        /// </summary>
        private void GenerateIntervalNode(TimeRecordTimeLineData data, int rowNumber, bool showIntervalTime)
        {
            StackLayout centerLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                BackgroundColor = RentariaColors.DarkGray,
                WidthRequest = 5,
                HeightRequest = 60
            };

            _grid.Children.Add(centerLayout, 1, rowNumber);

            TimeRecordTimeLineInterval node = (TimeRecordTimeLineInterval)data;
            StackLayout parentLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };

            StackLayout labelsLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.StartAndExpand,
                HorizontalOptions = LayoutOptions.EndAndExpand,
            };

            if (showIntervalTime)
            {
                StackLayout dataLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.End,
                };

                Image image = new Image()
                {
                    Source = "duration.png",
                    HeightRequest = 16,
                };

                dataLayout.Children.Add(image);

                ChronosLabel label = new ChronosLabel
                {
                    FontStyle = EFontStyle.Regular,
                    Text = DateUtils.ToReadableString(Convert.ToInt64(node.DurationInSeconds), false),
                    FontSize = 10
                };

                dataLayout.Children.Add(label);
                labelsLayout.Children.Add(dataLayout);
            }

            parentLayout.Children.Add(labelsLayout);
            _grid.Children.Add(parentLayout, 0, rowNumber);
        }

        public Grid Get()
        {
            _alternateCounter = 0;
            _grid = new Grid();

            // A null time line or null Data yields an empty grid with no rows or columns.
            if (_timeLine != null && _timeLine.Data != null)
            {
                for (int i = 0; i < _timeLine.Data.Count; i++)
                {
                    _grid.RowDefinitions.Add(new RowDefinition
                    {
                        Height = new GridLength(60)
                    });
                }

                // The columns are a flexible left, a fixed 50-unit centre for the line and a
                // flexible right. The two star columns split the remaining width equally.
                _grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

                _grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(50)
                });

                _grid.ColumnDefinitions.Add(new ColumnDefinition
                {
                    Width = new GridLength(1, GridUnitType.Star)
                });

                for (int i = 0; i < _timeLine.Data.Count; i++)
                {
                    // Durations are hidden for the second entry and the next-to-last entry. With 6
                    // entries, indices 1 and 4 hide it. With 2 entries, Count - 2 is 0, so indices
                    // 0 and 1 hide it. Only interval nodes use this flag.
                    bool showIntervalTime = i != 1 && i != _timeLine.Data.Count - 2;
                    TimeRecordTimeLineData node = _timeLine.Data[i];
                    // The checks are independent ifs rather than else-ifs. An entry of none of
                    // these types leaves its row empty.
                    if (node is TimeRecordTimeLineStart)
                    {
                        GenerateStartNode(node, i);
                    }

                    if (node is TimeRecordTimeLineStartDay)
                    {
                        GenerateStartDayNode(node, i);
                    }

                    if (node is TimeRecordTimeLineAction)
                    {
                        GenerateActionNode(node, i);
                    }

                    if (node is TimeRecordTimeLineInterval)
                    {
                        GenerateIntervalNode(node, i, showIntervalTime);
                    }

                    if (node is TimeRecordTimeLineEnd)
                    {
                        GenerateEndNode(node, i);
                    }
                }
            }

            return _grid;
        }
    }
}
