/*
 * One note in a holidays request's history: who wrote it, their low-resolution photo URL, the
 * text, when it was written and what kind of note it is.
 */
using RalleLia.ChronosApi.Models.HolidaysRequests;
using RalleLia.Resources;
using System;
using System.Globalization;

namespace RalleLia.ChronosApi.Models.HolidaysRequests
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
                // NoteDateTime must be a yyyyMMddHHmmss string; the title reads as the short date,
                // a colon, the user name, the note type's label and the holidays text resource.
                DateTime date = DateTime.ParseExact(this.NoteDateTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                return $"{date.ToString("d", CultureInfo.CurrentCulture)}: {UserName} {EHolidaysRequestNoteTypeExtension.ToFriendlyString(NoteType)} {AppResources.HolidaysRequestPage_HolidaysText}"; 
            }
        }
    }
}
