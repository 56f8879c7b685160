/*
 * Flattens the current customer, user and licence into one string-to-string map of analytics
 * parameters, built once in the constructor and exposed by reference through a get-only property.
 * Every key is always added, so a null source gives empty-string values rather than missing keys.
 */
using RalleLia.BL;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using System.Collections.Generic;

namespace RalleLia.Analytics
{
    public class FirebaseParams
    {
        public FirebaseParams(Customer customer,
                              User user,
                              Licence licence)
        {
            // The keys are all distinct, so Add never throws here. A NumberLicences value of 999
            // or more is sent as "0": for example, 1000 gives "0" and 25 gives "25".
            Params = new Dictionary<string, string>();

            Params.Add("CustomerId", customer != null ? customer.Id.ToString() : "");
            Params.Add("CustomerName", customer != null ? $"{customer.Name}" : "");
            Params.Add("Role", user != null ? $"{user.Role}" : "");
            Params.Add("UserIdentification", user != null ? user.Id.ToString() : "");
            Params.Add("UserName", user != null ? $"{user.Name}" : "");
            // Incluimos el número de licencias y si son ilimitadas
            Params.Add("NumberLicenses", licence != null ? ((licence.NumberLicences >= 999) ? "0" : $"{licence.NumberLicences}") : "");

            Params.Add("LincensesInUse", licence != null ? licence.InUse.ToString() : "");
            Params.Add("LicenseInterval", licence != null ? licence.LicenceInterval.ToString() : "");
            Params.Add("Product", licence != null ? licence.Product.ToString() : "");
            Params.Add("ProductPlan", licence != null ? licence.ProductPlan.ToString() : "");
            Params.Add("SellerSource", licence != null ? licence.SellerSource.ToString() : "");
            // Partner is null-checked as well, so a licence with no partner still gives an empty
            // value.
            Params.Add("Partner", licence is object && licence.Partner is object ? $"{licence.Partner}" : "");
        }

        public IDictionary<string, string> Params { get; }
    }
}
