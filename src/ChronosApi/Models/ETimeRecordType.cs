namespace RalleLia.ChronosApi.Models
{
    public enum ETimeRecordType
    {
        StartWorkday,
        PauseWorkday,
        ResumeWorkday,
        EndWorkday
    }
}
