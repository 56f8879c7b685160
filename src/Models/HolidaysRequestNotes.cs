/*
 * Holds one note on a holiday request, with its author, photo link, text, timestamp and kind, and
 * builds a display title from them.
 */
using System;
using System.Globalization;
using RalleLia.Models.Enums;
using RalleLia.Resources;

namespace RalleLia.Models
{
	public class HolidaysRequestNotes
	{
        public long UserId { get; set; }
        public string UserName { get; set; }
        public string PhotoInfo_UrlLowResPhoto { get; set; }
        public string Note { get; set; }
        public string NoteDateTime { get; set; }
        public EHolidaysRequestNoteType NoteType { get; set; }
        public string NoteTitle
        {
            get
            {
                // NoteDateTime must hold exactly the fourteen-digit yyyyMMddHHmmss form; null or
                // any other text makes ParseExact throw, so reading NoteTitle fails instead of
                // returning a partial title.
                DateTime validDate = DateTime.ParseExact(NoteDateTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                return validDate.ToString("d", CultureInfo.CurrentCulture) + ": " + UserName + " " + NoteType.ToFriendlyString() + " " + AppResources.HolidaysRequestPage_HolidaysText;
            }
        }
    }
}
