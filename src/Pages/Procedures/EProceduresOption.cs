namespace RalleLia.Pages.Procedures
{
    internal enum EProceduresOption
    {
        ApprovedWorkdays,
        MyHolidays,
        ApproveDenyHolidays,
    }
}
