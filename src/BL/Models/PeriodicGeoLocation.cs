using System;

namespace RalleLia.BL.Models
{
    public class PeriodicGeoLocation
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public DateTime Date { get; set; }
    }
}
