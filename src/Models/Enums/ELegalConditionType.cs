/*
 * Explicit values 0 to 2 keep each number fixed even if members are reordered.
 */
namespace RalleLia.Models.Enums
{
    public enum ELegalConditionType
    {
        GeneralConditions = 0,
        PersonalData = 1,
        UsersData = 2
    }
}
