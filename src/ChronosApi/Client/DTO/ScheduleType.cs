/*
 * Schedule kinds. Variable has the underlying value 0, so it is the default of any unset field of
 * this type.
 */
namespace RalleLia.ChronosApi.Client.DTO
{
    public enum ScheduleType
    {
        Variable,
        Annual
    }
}
