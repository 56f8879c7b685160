// Stand-in for Syncfusion's SfBadgeView (a paid licence, not to be used): the app imports its
// namespace only, so the view holds its content and nothing more.
using Xamarin.Forms;

namespace Syncfusion.XForms.BadgeView
{
    public class SfBadgeView : ContentView
    {
    }
}
