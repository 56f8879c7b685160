/*
 * Error is 0, the default, and RentariaException also defaults to it.
 */
namespace RalleLia.Models.Enums
{
    public enum EMessageType
    {
        Error,
        Warning,
        Info
    }
}
