/*
 * Parameter type of GetRequestUserAsync, with values SILENT 0, THROW_EXCEPTION 1 and SHOW_MESSAGE
 * 2.
 */
namespace RalleLia.ChronosApi.Models
{
    public enum ENoInternetConnectionResponse
    {
        SILENT,
        THROW_EXCEPTION,
        SHOW_MESSAGE
    }
}
