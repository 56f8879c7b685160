namespace RalleLia.ChronosApi.Client.DTO
{
    public class GenerateWorkDoneInProjectInExcelDTO
    {
        public long ProjectId { get; set; }

        public string LocalStartDateInString { get; set; }

        public string LocalEndDateInString { get; set; }
    }
}
