/*
 * Contract with one call that takes the number of pending messages as an int.
 */
namespace RalleLia.Interfaces
{
    public interface IAppBadge
    {
        void SetNumberPendingMessages(int number);
    }
}
