/*
 * Only passes its optional message, null when omitted, to RentariaException's constructor.
 */
namespace RalleLia.Exceptions
{
    public class NotLicencesFreeException : RentariaException
    {
        public NotLicencesFreeException(string message = null) : base(message)
        {
        }
    }
}
