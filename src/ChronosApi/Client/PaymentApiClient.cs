/*
 * Calls the server's Payment routes for plan prices, scheduled licence changes, the subscription
 * page and in-app receipt processing. Each method builds a relative path under the prefix set in
 * the constructor and sends enum arguments by their member names. It then turns the returned
 * string into a number, a ScheduleChange, cleaned text or a boolean, and keeps no state between
 * calls.
 */
using RalleLia.ChronosApi.Interfaces;
using RalleLia.ChronosApi.Models;
using RalleLia.Models;
using RalleLia.Models.Enums;
using System;
using System.Globalization;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalleLia.ChronosApi.Client
{
    public class PaymentApiClient : BaseApiClient, IPaymentApiClient
    {
        public PaymentApiClient()
        {
            BaseURL = BaseURL + "Payment/";
        }
                
        public async Task<double> GetPlanPriceAsync(EProductPlans plan, ELicenceInterval interval)
        {
            string data = await GetAsync("GetPlanPrice"
                + "?plan=" + plan
                + "&interval=" + interval);
            // Parses with the invariant culture, so a decimal point is read the same under any
            // device culture. The string "12.5" gives 12.5, and a null string gives 0.
            double planPrice = Convert.ToDouble(data, CultureInfo.InvariantCulture);
            return planPrice;
        }

        public async Task<ScheduleChange> GetScheduledChangesAsync()
        {
            ScheduleChange result = null;

            string data = await GetAsync("GetScheduledChanges");

            // With no content the method returns null rather than a ScheduleChange.
            if (!string.IsNullOrEmpty(data))
            {
                JObject jObject = JObject.Parse(data);
                result = new ScheduleChange()
                {
                    Interval = (ELicenceInterval)(int)jObject["interval"],
                    NumberOfLicences = (int)jObject["numberOfLicences"],
                    ScheduleDateInString = (string)jObject["scheduledDateInString"]
                };
                // ParseExact accepts only the 14-digit yyyyMMddHHmmss form and throws
                // FormatException on anything else. The raw string stays in ScheduleDateInString
                // alongside the parsed value.
                result.ScheduleDate = DateTime.ParseExact(result.ScheduleDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            }
            return result;
        }

        public async Task<string> GetSubscriptionPage(ELicenceInterval interval, int numberOfLicences, ELanguages language)
        {
            string redirectUrlEncoded = "";
            // Chooses the redirect target by language. A language without a case leaves the empty
            // string, which is then sent as the redirectURL value.
            switch (language)
            {
                case ELanguages.ENGLISH:
                    redirectUrlEncoded = WebUtility.UrlEncode("https://www.rentaria.example/subscription-confirmed/");
                    break;
                case ELanguages.FRENCH:
                    redirectUrlEncoded = WebUtility.UrlEncode("https://www.rentaria.example/subscription-confirmed/");
                    break;
                case ELanguages.SPANISH:
                    redirectUrlEncoded = WebUtility.UrlEncode("https://www.rentaria.example/suscripcion-confirmada/");
                    break;
                case ELanguages.CATALAN:
                    redirectUrlEncoded = WebUtility.UrlEncode("https://www.rentaria.example/suscripcion-confirmada/");
                    break;

            }
            // Enums become their member names, and the redirect address is already URL-encoded, so
            // it travels as a single query value.
            string pageData = await GetAsync("GetSubscriptionPage"
                + "?interval=" + interval
                + "&numberOfLicences=" + numberOfLicences
                + "&redirectURL=" + redirectUrlEncoded);
            
            // Removes every double quote and backslash from the response, so a JSON-quoted string
            // such as "abc" comes back as abc.
            pageData = pageData.Replace("\"", "").Replace("\\", "");
            return pageData;
        }

        public async Task RequestModifySubscriptionAsync(ELicenceInterval interval, int numberOfLicences)
        {
            // The response is awaited but not read.
            await GetAsync("RequestModifySubscription"
                + "?interval=" + interval
                + "&numberOfLicences=" + numberOfLicences);
        }

        public async Task<bool> ProcessApplePaymentAsync(AppleReceipt receipt, string promotionalCode)
        {
            // The receipt is serialized to a JSON string and then stored as a string property, so
            // the body carries JSON inside JSON.
            ProcessPurchaseDTO postData = new ProcessPurchaseDTO()
            {
                ReceiptData = JsonConvert.SerializeObject(receipt),
                PromotionalCode = promotionalCode
            };
            string postBody = JsonConvert.SerializeObject(postData);
            string data = await PostAsync("ProcessApplePayment", postBody);
            bool result = false;
            if (!string.IsNullOrEmpty(data))
            {
                // Case-insensitive match, so True, true and TRUE all give true; any other text, or
                // an empty response, gives false.
                result = data.ToUpper() == "TRUE";
            }
            return result;
        }
    }
}
