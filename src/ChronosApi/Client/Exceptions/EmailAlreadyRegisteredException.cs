using System;

namespace RalleLia.ChronosApi.Client.Exceptions
{
    public class EmailAlreadyRegisteredException : Exception
    {
        public EmailAlreadyRegisteredException()
        {

        }
    }
}
