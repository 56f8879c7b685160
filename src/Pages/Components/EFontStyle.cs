/*
 * Three implicit values: Bold is 0, Semibold 1 and Regular 2.
 */
namespace RalleLia.Pages.Components
{
    public enum EFontStyle
    {
        Bold,
        Semibold,
        Regular
    }
}
