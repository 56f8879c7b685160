/*
 * Base status snapshot: the user id, local time as a string, geolocation and a photo as Base64
 * text; PauseTimeRecordStatusDTO extends it.
 */
namespace RalleLia.Models
{
    public class TimeRecordStatusDTO
    {
        public long UserId { get; set; }
        public string LocalDateTime { get; set; }
        public GeoInformation GeoInformation { get; set; }
        public string PhotoDataBase64 { get; set; }
    }
}
