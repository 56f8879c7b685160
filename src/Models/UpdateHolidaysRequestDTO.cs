/*
 * Changes to a holiday request: the request and user ids, the year, the requested days as a list
 * of strings, a note and an InternalGuid string.
 */
using RalleLia.Resources;
using System.Collections.Generic;
using Xamarin.Forms;

namespace RalleLia.Models
{
    public class UpdateHolidaysRequestDTO
    {
        public long HolidaysRequestId { get; set; }
        public long RequestedUserId { get; set; }
        public int Year { get; set; }
        public List<string> DaysRequested { get; set; }
        public string Note { get; set; }
        public string InternalGuid { get; set; }
      

    }
}
