/*
 * A location whose latitude and longitude are nullable, so a value can hold only address parts or
 * nothing at all, with Source given as an ELocationSource.
 */
using RalleLia.Models.Enums;

namespace RalleLia.Models
{
    public class GeoInformation
    {
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public ELocationSource Source { get; set; }
        public string Address { get; set; }
        public string Street { get; set; }
        public string PostalCode { get; set; }
        public string Locality { get; set; }
        public string State { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
    }
}
