using RalleLia.Models.Enums;
using System;

namespace RalleLia.Exceptions
{
    /// <summary>
    /// Base of the app's exceptions: its message is shown to the user, as MessagingService.ShowMessageAsync
    /// decides from MessageType.
    /// </summary>
    public class RentariaException : Exception
    {
        public EMessageType MessageType { get; set; }

        public RentariaException(string message = null, EMessageType messageType = EMessageType.Error) : base(message)
        {
            MessageType = messageType;
        }
    }
}
