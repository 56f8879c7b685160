/*
 * A marker subtype of ChronosButton with no members of its own.
 */
namespace RalleLia.Components
{
    public class ChronosButtonSelect : ChronosButton
    {
    }
}
