/*
 * Plain settable holder for a customer's billing name, postal address, country and VAT id, with no
 * logic or validation, so any field may be null until assigned.
 */
using RalleLia.Models.Purchase;

namespace RalleLia.Interfaces
{
    public class BillingInformation
    {
        public string CustomerName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string VatId { get; set; }
    }
}
