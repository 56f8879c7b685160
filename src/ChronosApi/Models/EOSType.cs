/*
 * Two implicitly numbered platform values: iOS is 0 and Android is 1.
 */
namespace RalleLia.ChronosApi.Models
{
    public enum EOSType
    {
        iOS,
        Android
    }
}
