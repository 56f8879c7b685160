using RalleLia.ChronosApi.Models;
using System;

namespace RalleLia.ChronosApi.Client.DTO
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
