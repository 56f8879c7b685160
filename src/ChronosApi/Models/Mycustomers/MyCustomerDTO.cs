/*
 * Holds a full customer record: id, name, creation time in UTC, delivery address and optional
 * delivery coordinates, where a null latitude or longitude means none was given.
 */
using System;

namespace RalleLia.ChronosApi.Models.Mycustomers
{
    public class MyCustomerDTO
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public DateTime UTCCreationDate { get; set; }
        public string DeliveryAddress { get; set; }
        public double? DeliveryLatitude { get; set; }
        public double? DeliveryLongitude { get; set; }
    }
}
