/*
 * A latitude and longitude pair together with a date.
 */
using System;

namespace RalleLia.Models
{
    public class PeriodicGeoLocation
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public DateTime Date { get; set; }
    }
}
