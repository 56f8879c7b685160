/*
 * Builds flat string dictionaries of analytics parameters. FirebaseParams takes customer, user and
 * licence details, and a null object leaves its keys with empty strings. FirebaseParamsDebug
 * describes one API call with its timing, its result and a connectivity summary. Most of its
 * values are cut to at most 100 characters.
 */
using System;
using System.Collections.Generic;
using RalleLia.Helpers;
using RalleLia.Models;

namespace RalleLia.ChronosAnalytics
{
    public class FirebaseParams
    {
        public FirebaseParams(Customer customer, User user, Licence licence)
        {
            Params = new Dictionary<string, string>();
            // Every key is always added, even when its object is null, so the dictionary always
            // holds twelve entries.
            Params.Add("CustomerId", customer != null ? customer.Id.ToString() : "");
            Params.Add("CustomerName", customer != null ? customer.Name.ToString() : "");
            Params.Add("Role", user != null ? user.Role.ToString() : "");
            Params.Add("UserIdentification", user != null ? user.Id.ToString() : "");
            Params.Add("UserName", user != null ? user.Name.ToString() : "");
            // Counts of 999 or more are reported as "0": 1000 gives "0" and 25 gives "25".
            Params.Add("NumberLicenses", licence != null ? (licence.NumberLicences >= 999 ? "0" : licence.NumberLicences.ToString()) : "");
            Params.Add("LincensesInUse", licence != null ? licence.InUse.ToString() : "");
            Params.Add("LicenseInterval", licence != null ? licence.LicenceInterval.ToString() : "");
            Params.Add("Product", licence != null ? licence.Product.ToString() : "");
            Params.Add("ProductPlan", licence != null ? licence.ProductPlan.ToString() : "");
            Params.Add("SellerSource", licence != null ? licence.SellerSource.ToString() : "");
            // Partner gets its own null check, so a licence without a partner still yields "".
            Params.Add("Partner", licence != null && licence.Partner != null ? licence.Partner.ToString() : "");
        }

        public IDictionary<string, string> Params { get; }
    }

    public class FirebaseParamsDebug
    {
        public FirebaseParamsDebug(long userId, string apiURL, string apiBaseURL, DateTime ApiCallStart, DateTime ApiCallEnd, string ApiCallResult)
        {
            // The summary comes from three ConnectivityData calls and is cut to 100 characters
            // when it is stored.
            var resumeData = "NetworkAccess: " + ConnectivityData.NetworkAccess() + ", ConnectionsAvailable: " + ConnectivityData.ConnectivityType() + ", PingLatency: " + ConnectivityData.PingTimeAverage().ToString();
            ParamsDebug = new Dictionary<string, string>();
            // Substring with Math.Min keeps the first 100 characters and leaves shorter text
            // unchanged. A long has at most 20 characters, so this value is never cut. apiURL,
            // apiBaseURL and ApiCallResult must not be null, since their Length is read.
            ParamsDebug.Add("ApiUserId", userId.ToString().Substring(0, Math.Min(userId.ToString().Length, 100)));
            ParamsDebug.Add("ApiURL", apiURL.Substring(0, Math.Min(apiURL.Length, 100)));
            ParamsDebug.Add("ApiBaseURL", apiBaseURL.Substring(0, Math.Min(apiBaseURL.Length, 100)));
            // Year through milliseconds as 17 digits with no separators.
            ParamsDebug.Add("ApiCallStart", ApiCallStart.ToString("yyyyMMddHHmmssfff"));
            ParamsDebug.Add("ApiCallEnd", ApiCallEnd.ToString("yyyyMMddHHmmssfff"));
            // Elapsed milliseconds as text. An end 1.5 s after the start gives "1500", and an end
            // before the start gives a negative value.
            ParamsDebug.Add("ApiCallDuration", (ApiCallEnd - ApiCallStart).TotalMilliseconds.ToString());
            ParamsDebug.Add("ApiCallResult", ApiCallResult.Substring(0, Math.Min(ApiCallResult.Length, 100)));
            ParamsDebug.Add("ResumeData", resumeData.Substring(0, Math.Min(resumeData.Length, 100)));
        }

        public IDictionary<string, string> ParamsDebug { get; }
    }
}
