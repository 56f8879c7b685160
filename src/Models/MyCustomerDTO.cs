/*
 * A customer with id, name, UTC creation date and delivery address. Latitude and longitude are
 * nullable, so an address can be stored without coordinates.
 */
using RalleLia.Models.Enums;
using Newtonsoft.Json;
using System;

namespace RalleLia.Models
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
