namespace RalleLia.Pages
{
    public enum EEmployeeOperationType
    {
        Add,
        Update
    }
}
