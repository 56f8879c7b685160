/*
 * Collapsible section. The caller assigns Header and optionally Body, then calls Recreate.
 * Recreate places the header in a grid beside an arrow image, wraps the body in an inner stack,
 * adds both as children and makes the header tappable. A tap or an assignment to BodyCollapsed
 * changes the stored flag, and SetBodyVisibility then shows or hides the body stack and swaps the
 * arrow. Before Recreate the flag is only stored, because SetBodyVisibility returns early while
 * its controls are null.
 */
using System;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class CollapseStackLayout : StackLayout
    {
        /*** INSTANCE PROPERTIES ***/

        public StackLayout Header { get; set; }
        private StackLayout _stackBody;
        private const string COLLAPSED_IMAGE = "down_arrow.png";
        private const string EXPANDED_IMAGE = "up_arrow.png";
        private Image _imgCollapsedStatus;

        /// <summary>
        /// This field decides visibility. The tap handler writes it directly instead of going
        /// through the setter.
        /// </summary>
        private bool _bodyCollapsed;
        public bool BodyCollapsed
        {
            get => _bodyCollapsed;
            set
            {
                _bodyCollapsed = value;
                SetBodyVisibility();
            }
        }

        public StackLayout Body
        {
            get;
            set;
        }

        /*** CONSTRUCTORS ***/

        public CollapseStackLayout()
        {

        }

        /*** INSTANCE METHODS ***/

        public void Recreate()
        {
            StackLayout stackHeader = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            Grid grid = new Grid();
            // The header fills the remaining width in the star column, and the arrow keeps its
            // 20-unit size plus margin in the auto column.
            grid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Auto) });

            _imgCollapsedStatus = new Image()
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 20,
                HeightRequest = 20,
                Margin = new Thickness(5, 5, 5, 5)
            };

            grid.Children.Add(Header, 0, 0);
            grid.Children.Add(_imgCollapsedStatus, 1, 0);
            stackHeader.Children.Add(grid);

            _stackBody = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };

            // Body is optional; without it the inner stack stays empty, but the arrow still
            // toggles.
            if (Body != null)
            {
                _stackBody.Children.Add(Body);
            }

            SetBodyVisibility();

            // Recreate appends without clearing, so each extra call adds another header and body
            // below the first pair.
            this.Children.Add(stackHeader);
            this.Children.Add(_stackBody);

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => OnSectionClicked(s, e);
            stackHeader.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void SetBodyVisibility()
        {
            if (_stackBody == null || _imgCollapsedStatus == null)
            {
                return;
            }

            _stackBody.IsVisible = !_bodyCollapsed;

            if (_bodyCollapsed)
            {
                _imgCollapsedStatus.Source = COLLAPSED_IMAGE;
            }
            else
            {
                _imgCollapsedStatus.Source = EXPANDED_IMAGE;

            }
        }

        private void OnSectionClicked(object s, EventArgs e)
        {
            // The explicit call after the flip does the same work the BodyCollapsed setter would
            // do.
            _bodyCollapsed = !_bodyCollapsed;
            SetBodyVisibility();
        }
    }
}
