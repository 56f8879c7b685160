namespace RalleLia.ChronosApi.Models
{
    public enum ERole
    {
        Employee,
        Manager,
        TeamLeader
    }
}
