/*
 * Online is an alias of ONLINE, so both are 0, and OFFLINE is 1.
 */
namespace RalleLia.Models.Enums
{
    public enum ELicenceMode
    {
        ONLINE,
        OFFLINE,
        Online = ONLINE
    }
}
