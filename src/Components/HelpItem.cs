/*
 * Builds a collapsible help entry: a header with a title label, and a body holding a gray
 * separator and a content label. The key properties look both texts up in the app resources, and
 * the entry is rebuilt whenever either key changes while both are non-empty; Generate can also be
 * called with literal text.
 */
using RalleLia.Resources;
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Components
{
    public class HelpItem : CollapseStackLayout
    {
        private string _resourceKeyTitle;
        private string _resourceKeyContent;

        #region Properties

        public string ResourceKeyTitle
        {
            get => _resourceKeyTitle;
            set
            {
                _resourceKeyTitle = value;
                GenerateWithProperties();
            }
        }

        public string ResourceKeyContent
        {
            get => _resourceKeyContent;
            set
            {
                _resourceKeyContent = value;
                GenerateWithProperties();
            }
        }
        #endregion Properties

        public HelpItem()
        {
        }

        public void GenerateWithProperties()
        {
            // With only one key set nothing happens, so the keys can be assigned in either order
            // and the second assignment triggers the build.
            if (!string.IsNullOrEmpty(_resourceKeyTitle) && !string.IsNullOrEmpty(_resourceKeyContent))
            {
                GenerateWithResources(_resourceKeyTitle, _resourceKeyContent);
            }
        }

        public void GenerateWithResources(string resourceKeyTitle, string resourceKeyContent)
        {
            // ResourceManager.GetString yields null for a key it cannot find, which leaves that
            // label without text.
            var title = AppResources.ResourceManager.GetString(resourceKeyTitle);
            var content = AppResources.ResourceManager.GetString(resourceKeyContent);
            Generate(title, content);
        }

        public void Generate(string title, string content)
        {
            // Each call replaces Header and Body with new layouts, so the previous body's children
            // are emptied first.
            if (Body != null && Body.Children != null)
            {
                Body.Children.Clear();
            }

            Margin = new Thickness(10);

            Header = new StackLayout();

            var lblTitle = new ChronosLabel
            {
                Text = title,
                FontStyle = EFontStyle.Regular,
                FontSize = 16,
                TextColor = RentariaColors.DarkText,
                VerticalTextAlignment = TextAlignment.Center
            };

            var StackSepare = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 2,
                BackgroundColor = RentariaColors.GraySeparator
            };

            Header.Children.Add(lblTitle);

            Body = new StackLayout();

            var lblContent = new ChronosLabel
            {
                Text = content,
                TextColor = RentariaColors.HelpContentColor,
                FontStyle = EFontStyle.Regular,
                FontSize = 16
            };

            Body.Children.Add(StackSepare);
            Body.Children.Add(lblContent);

            Recreate();

            // Every rebuild leaves the entry collapsed, including rebuilds from later key changes.
            BodyCollapsed = true;
        }
    }
}
