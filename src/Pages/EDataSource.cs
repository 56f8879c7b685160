namespace RalleLia.Pages
{
    public enum EDataSource
    {
        ReadFromUser,
        ReadFromToken,
    }
}
