/*
 * One time record to insert or update: its id, local date as a string, record type, pause reason
 * and description, plus geolocation and validation flags.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class InsertUpdateTimeRecordDTO
    {
        public long Id { get; set; }
        public string LocalDateInString { get; set; }
        public ETimeRecordType Type { get; set; }
        public EPauseReason PauseReason { get; set; }
        public string PauseDescription { get; set; }
        public bool KeepGeoLocalization { get; set; }
        public bool Validated { get; set; }

    }
}
