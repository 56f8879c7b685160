using System;

namespace RalleLia.ChronosApi.Client.Exceptions
{
    public class LastManagerInAccountException : Exception
    {
        public LastManagerInAccountException()
        {

        }
    }
}
