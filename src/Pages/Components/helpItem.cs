/*
 * Collapsible help entry whose title and body text come from AppResources by key. Setting either
 * key property calls GenerateWithProperties, which builds the entry only once both keys are
 * non-empty. Generate then fills Header and Body, calls the inherited Recreate and finally
 * collapses the body. That order is required, because collapsing needs the views that Recreate
 * creates.
 */
using RalleLia.Styles;
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class HelpItem : CollapseStackLayout
    {
        private string _resourceKeyTitle;
        private string _resourceKeyContent;

        public string ResourceKeyTitle { get { return this._resourceKeyTitle; } set { this._resourceKeyTitle = value; this.GenerateWithProperties(); } }

        public string ResourceKeyContent { get { return this._resourceKeyContent; } set { this._resourceKeyContent = value; this.GenerateWithProperties(); } }

        public HelpItem()
        {

        }

        public void GenerateWithProperties()
        {
            // Setting the first key alone does nothing. The build happens when the second key
            // arrives, and again on any later key change.
            if (!string.IsNullOrEmpty(this._resourceKeyTitle) && !string.IsNullOrEmpty(this._resourceKeyContent))
            {
                GenerateWithResources(this._resourceKeyTitle, this._resourceKeyContent);
            }
        }

        public void GenerateWithResources(string resourceKeyTitle, string resourceKeyContent)
        {
            // Keys are looked up for the current UI culture. A key that is not found yields null,
            // which leaves that label without text.
            string title = RalleLia.Resources.AppResources.ResourceManager.GetString(resourceKeyTitle);
            string content = RalleLia.Resources.AppResources.ResourceManager.GetString(resourceKeyContent);
            this.Generate(title, content);
        }

        public void Generate(string title, string content)
        {
            // Any previous body content is cleared before a new Body replaces it.
            if (this.Body != null && this.Body.Children != null)
                this.Body.Children.Clear();
            this.Margin = new Thickness(10);
            this.Header = new StackLayout();
            ChronosLabel labelTitle = new ChronosLabel()
            {
                Text = title,
                FontStyle = EFontStyle.Regular,
                FontSize = 16,
                TextColor = RentariaColors.DarkText,
                VerticalTextAlignment = TextAlignment.End,
            };

            StackLayout stackBar = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HeightRequest = 2,
                BackgroundColor = RentariaColors.GraySeparator
            };

            this.Header.Children.Add(labelTitle);
            

            this.Body = new StackLayout();

            ChronosLabel labelContent = new ChronosLabel()
            {
                Text = content,
                TextColor = RentariaColors.HelpContentColor,
                FontStyle = EFontStyle.Regular,
                FontSize = 16
            };

            // The separator sits at the top of the body, so it shows only while the section is
            // expanded.
            this.Body.Children.Add(stackBar);
            this.Body.Children.Add(labelContent);

            this.Recreate();
            // This is set after Recreate because the setter needs the body stack Recreate built;
            // every generated help item therefore starts collapsed.
            this.BodyCollapsed = true;
        }
    }
}
