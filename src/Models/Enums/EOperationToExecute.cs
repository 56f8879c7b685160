/*
 * Explicit values 0 to 3, with the same names and numbers as the first four ETimeRecordType
 * members.
 */
namespace RalleLia.Models.Enums
{
    public enum EOperationToExecute
    {
        StartWorkday = 0,
        PauseWorkday = 1,
        ResumeWorkday = 2,
        EndWorkday = 3
    }
}
