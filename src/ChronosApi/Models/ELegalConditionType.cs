namespace RalleLia.ChronosApi.Models
{
    public enum ELegalConditionType
    {
        GeneralConditions = 0,
        PersonalData = 1,
        UsersData = 2
    }
}
