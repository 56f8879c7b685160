/*
 * Five implicit values, running from ApprovedWorkdays 0 to ManageWorkLeaves 4.
 */
namespace RalleLia.Models.Enums
{
    public enum EProceduresOption
    {
        ApprovedWorkdays,
        MyHolidays,
        ApproveDenyHolidays,
        MyWorkLeaves,
        ManageWorkLeaves,
    }
}
