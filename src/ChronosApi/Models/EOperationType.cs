namespace RalleLia.ChronosApi.Models
{
    public enum EOperationType
    {
        ADD,
        UPDATE,
        DELETE,
        VALIDATE,
        UNVALIDATE
    }
}
