/*
 * Five implicit values, running from ADD 0 through UNVALIDATE 4.
 */
namespace RalleLia.Models.Enums
{
    public enum EOperationType
    {
        ADD,
        UPDATE,
        DELETE,
        VALIDATE,
        UNVALIDATE
    }
}
