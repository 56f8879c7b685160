/*
 * Three authentication outcomes; AUTH has value 0, so it is the default of an unset field.
 */
namespace RalleLia.Models.Enums
{
    public enum EAuthResult
    {
        AUTH,
        NOAUTH,
        NOTVERIFIED
    }
}
