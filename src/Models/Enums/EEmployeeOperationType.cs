/*
 * Two implicit values: Add is 0 and Update is 1.
 */
namespace RalleLia.Models.Enums
{
    public enum EEmployeeOperationType
    {
        Add,
        Update
    }
}
