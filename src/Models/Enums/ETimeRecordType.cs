/*
 * ClockIn is an alias of StartWorkday at 0, and all four numbers match EOperationToExecute.
 */
namespace RalleLia.Models.Enums
{
    public enum ETimeRecordType
    {
        StartWorkday,
        PauseWorkday,
        ResumeWorkday,
        EndWorkday,
        ClockIn = StartWorkday
    }
}
