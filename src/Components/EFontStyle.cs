/*
 * Three font weights as a public enum, with Bold = 0 through Regular = 2.
 */
namespace RalleLia.Components
{
    public enum EFontStyle
    {
        Bold,
        Semibold,
        Regular
    }
}
