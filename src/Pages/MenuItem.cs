/*
 * Plain data holder for one menu entry: title, icon source, type and text color.
 */
using System;
using Xamarin.Forms;
namespace RalleLia.Pages
{
    public class MenuItem
    {
        public string Title { get; set; }
        public string IconSource { get; set; }
        public EMenuItemType Type { get; set; }
        public Color TextColor { get; set; }
    }
}
