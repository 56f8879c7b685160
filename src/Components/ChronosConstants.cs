/*
 * Holds resource key names so that code uses the same strings as the resource dictionaries.
 */
namespace RalleLia.Components
{
    public static class ChronosConstants
    {
        public const string ResourceKey_ListViewItemTextColor = "ListViewItemTextColor";
    }
}
