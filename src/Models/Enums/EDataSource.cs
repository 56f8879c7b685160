/*
 * Two implicit values: ReadFromUser is 0 and ReadFromToken is 1.
 */
namespace RalleLia.Models.Enums
{
    public enum EDataSource
    {
        ReadFromUser,
        ReadFromToken,
    }
}
