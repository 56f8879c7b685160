/*
 * Two display modes; TimeLine is 0, so an unset value means timeline.
 */
namespace RalleLia.Models.Enums
{
    public enum EVisualizationType
    {
        TimeLine,
        Table
    }
}
