/*
 * Contract with one method that returns a time zone name as a string.
 */
namespace RalleLia.Dependencies
{
    public interface IDateTimeUtils
    {
        string GetTimeZoneName();
    }
}
