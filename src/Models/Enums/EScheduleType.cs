/*
 * Schedule kinds. Variable has the underlying value 0, so it is the default of any unset field of
 * this type.
 */
namespace RalleLia.Models.Enums
{
    public enum EScheduleType
    {
        Variable,
        Annual
    }
}
