/*
 * Holds one user's request to take a given work leave, with its UTC date range, its status,
 * whether a justification was submitted, and an optional note with its note type.
 */
using System;
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class WorkLeaveRequest
    {
        /// <summary>
        /// Nullable, unlike the other ids here, so a request can carry no Id.
        /// </summary>
        public Int64? Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Int64 UserId { get; set; }
        public Int64 WorkLeaveId { get; set; }
        public DateTime FromUtcDate { get; set; }
        public DateTime ToUtcDate { get; set; }
        public EWorkLeaveRequestStatus Status { get; set; }
        public bool JustificationSubmitted { get; set; }
        public string Note { get; set; }
        public EWorkLeaveRequestNoteType NoteType { get; set; }
    }
}
