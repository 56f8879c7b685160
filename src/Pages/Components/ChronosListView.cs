/*
 * A ListView whose background colour follows the ListViewBackgroundColor dynamic resource.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components
{
    public class ChronosListView : ListView
    {
        public ChronosListView()
        {
            SetDynamicResource(BackgroundColorProperty, "ListViewBackgroundColor");
        }
    }
}
