/*
 * Pairs a submenu id with its title for a menu header.
 */
namespace RalleLia.Models
{
    public class LeftMenuHeaderItem
    {
        public int SubMenuId { get; set; }

        public string SubMenuTitle { get; set; }
    }
}
