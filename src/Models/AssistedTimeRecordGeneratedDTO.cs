/*
 * A generated assisted time record: its id, its time in both UTC and local form, the operation to
 * run, an optional pause reason and the workday id.
 */
using RalleLia.Models.Enums;
using System;

namespace RalleLia.Models
{
    public class AssistedTimeRecordGeneratedDTO
    {
        public long Id { get; set; }
        public DateTime UtcTime { get; set; }
        public DateTime LocalTime { get; set; }
        public EOperationToExecute OperationToExecute { get; set; }
        public EPauseReason? PauseReason { get; set; }
        public string WorkdayId { get; set; }
    }
}
