using RalleLia.ChronosApi.Models;
using System;

namespace RalleLia.ChronosApi.Client.DTO
{
    public class HistoricalTimeRecordDTO
    {
        public string UserName { get; set; }

        public DateTime NewUtcTime { get; set; }

        public DateTime NewLocalTime { get; set; }

        public ETimeRecordType Type { get; set; }

        public EOperationType OperationType { get; set; }

        public string OperationDescription { get; set; }

        public string OperationDoneByUserName { get; set; }

        public DateTime OperationRequestedOnUtcDate { get; set; }

        public DateTime OperationRequestedOnLocalDate { get; set; }

        public string OperationApprovedByUserName { get; set; }

        public DateTime OperationApprovedOnUtcDate { get; set; }

        public DateTime OperationApprovedOnLocalDate { get; set; }
    }
}
