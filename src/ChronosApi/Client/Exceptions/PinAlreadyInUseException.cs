using System;

namespace RalleLia.ChronosApi.Client.Exceptions
{
    public class PinAlreadyInUseException : Exception
    {
        public PinAlreadyInUseException(string message) : base(message)
        {
        }
    }
}
