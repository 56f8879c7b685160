/*
 * A RentariaException subtype with no state of its own; the message defaults to null.
 */
namespace RalleLia.Exceptions
{
    public class LastManagerInAccountException : RentariaException
    {
        public LastManagerInAccountException(string message = null) : base(message)
        {
        }
    }
}
