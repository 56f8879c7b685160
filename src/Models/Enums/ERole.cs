/*
 * Employee is 0, Manager 1 and TeamLeader 2, so default(ERole) is Employee.
 */
namespace RalleLia.Models.Enums
{
    public enum ERole
    {
        Employee,
        Manager,
        TeamLeader
    }
}
