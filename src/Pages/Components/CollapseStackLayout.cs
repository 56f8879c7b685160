/*
 * Builds a collapsible section. The caller assigns Header and, optionally, Body, then calls
 * Recreate. Recreate wraps the header in a tappable row with a 20x20 arrow image and puts the body
 * in an inner stack below it. The collapsed state lives in _bodyCollapsed. The BodyCollapsed
 * setter and header taps both go through SetBodyVisibility, which hides or shows the body stack
 * and swaps the arrow image. Recreate must run before BodyCollapsed is set or a tap can occur,
 * because SetBodyVisibility uses the stack and image that Recreate creates.
 */
using System;
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class CollapseStackLayout : StackLayout
    {
        private StackLayout _stackBody;
        private const string COLLAPSED_IMAGE = "down_arrow.png";
        private const string EXPANDED_IMAGE = "up_arrow.png";
        private Image _imgCollapsedStatus;
        private bool _bodyCollapsed;

        public StackLayout Header { get; set; }

        /// <summary>
        /// Setting this applies visibility at once, so Recreate must have run first. Reading it
        /// gives the current state, including changes made by header taps, since taps flip the same
        /// field.
        /// </summary>
        public bool BodyCollapsed
        {
            get
            {
                return _bodyCollapsed;
            }
            set
            {
                _bodyCollapsed = value;
                SetBodyVisibility();
            }
        }

        public StackLayout Body { get; set; }

        public CollapseStackLayout()
        {

        }

        public void Recreate()
        {
            StackLayout stackHeader = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand };
            Grid grid = new Grid();
            // One star row and two columns: the Auto column is sized to the arrow image, and the
            // star column gives the header all the remaining width.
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
            grid.Children.Add(this.Header, 0, 0);
            grid.Children.Add(this._imgCollapsedStatus, 1, 0);
            stackHeader.Children.Add(grid);
            // Grid end

            this._stackBody = new StackLayout() { HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.FillAndExpand };
            if (this.Body != null)
            {
                this._stackBody.Children.Add(this.Body);
            }
            this.SetBodyVisibility();

            this.Children.Add(stackHeader);
            this.Children.Add(this._stackBody);

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) => {
                this.OnSectionClicked(s, e);
            };
            stackHeader.GestureRecognizers.Add(tapGestureRecognizer);
        }

        private void SetBodyVisibility()
        {
            this._stackBody.IsVisible = !_bodyCollapsed;
            if (_bodyCollapsed)
            {
                this._imgCollapsedStatus.Source = COLLAPSED_IMAGE;
            }
            else
            {
                this._imgCollapsedStatus.Source = EXPANDED_IMAGE;
            }
        }

        private void OnSectionClicked(object s, EventArgs e)
        {
            // A tap flips the field directly rather than going through the BodyCollapsed setter,
            // but the visible result is the same.
            this._bodyCollapsed = !this._bodyCollapsed;
            this.SetBodyVisibility();
        }
    }
}
