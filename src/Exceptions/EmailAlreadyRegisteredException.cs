/*
 * Adds no members and only forwards an optional message, null by default, to RentariaException.
 */
namespace RalleLia.Exceptions
{
    public class EmailAlreadyRegisteredException : RentariaException
    {
        public EmailAlreadyRegisteredException(string message = null) : base(message)
        {
        }
    }
}
