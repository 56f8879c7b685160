/*
 * Derives from RentariaException and adds nothing beyond forwarding an optional, null-defaulted
 * message.
 */
namespace RalleLia.Exceptions
{
    public class PinAlreadyInUseException : RentariaException
    {
        public PinAlreadyInUseException(string message = null) : base(message)
        {
        }
    }
}
