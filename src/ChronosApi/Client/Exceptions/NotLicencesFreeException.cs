using System;

namespace RalleLia.ChronosApi.Client.Exceptions
{
    public class NotLicencesFreeException : Exception
    {
        public NotLicencesFreeException()
        {

        }
    }
}
