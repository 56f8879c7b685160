/*
 * Single-method dependency contract; callers pass the number of pending messages as an int.
 */
namespace RalleLia.Dependencies
{
    public interface IAppBadge
    {
        void SetNumberPendingMessages(int number);
    }
}
