/*
 * Xamarin.Forms contract whose one method takes a page, a toolbar item, a text value and two
 * colours.
 */
using Xamarin.Forms;

namespace RalleLia.Pages.Components.ToolBarItemBadge
{
    public interface IToolbarItemBadgeService
    {
        void SetBadge(Page page, ToolbarItem item, string value, Color backgroundColor, Color textColor);
    }
}
