/*
 * Declares one asynchronous call returning time zones as a string-to-string dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RalleLia.Interfaces
{
    public interface ITimeZones
    {
        Task<Dictionary<string,string>> GetTimeZonesAsync();
    }
}
