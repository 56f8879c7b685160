/*
 * Holds one note on a work leave request, with its time, type and an optional attached document
 * URL. Its author fields are not stored but read from the logged-in session user.
 */
using System;
using RalleLia.Helpers;
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class WorkLeaveRequestNote
    {
        public Int64? WorkLeaveRequestNotesId { get; set; }
        public Int64 WorkLeaveRequestId { get; set; }
        /// <summary>
        /// These three are read-only and read SessionData.LoggedUser on each access, so they need a
        /// logged-in user and always report the current session user rather than a stored author.
        /// </summary>
        public Int64 UserId { get { return SessionData.LoggedUser.Id; } }
        public string UserName { get { return SessionData.LoggedUser.Name; } }
        public string UserPhotoInfo_UrlLowResPhoto { get { return SessionData.LoggedUser.Replicated.PhotoInfo.UrlLowResPhoto; } } 
        public string UrlDocumentAttached { get; set; } 
        public string Note { get; set; }
        public DateTime NoteDateTime { get; set; }
        public EWorkLeaveRequestNoteType NoteType { get; set; }
    }
}
