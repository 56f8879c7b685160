/*
 * Talks to the payment endpoints of the web API: plan prices, scheduled subscription changes, the
 * subscription checkout page and in-app purchase receipts. As in the other data stores, the
 * constructor sets up the client and base address. Each method then builds a relative route, calls
 * an inherited HTTP helper and converts the reply text into a number, an object, a string or a
 * bool. Scheduled changes are read field by field from a JObject rather than deserialized whole.
 * Purchase results are decided by comparing the reply with the text TRUE.
 */
using RalleLia.Exceptions;
using RalleLia.Interfaces;
using RalleLia.Models;
using RalleLia.Models.Enums;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace RalleLia.Services
{
    /// <summary>
    /// This class manage the comunication with the backend system (web API)
    /// </summary>
    public class PaymentsDataStore : BaseDataStore, IPayments
    {
        /// <summary>
        /// constructor
        /// </summary>
        public PaymentsDataStore(IHttpClientFactory httpClientFactory = null)
        {
            // The client setup matches the other data stores but is rooted at Payment/. A factory
            // client that already has a base address keeps it.
            BaseURL = Startup.URL_API + "Payment/";
            client = httpClientFactory == null ? new HttpClient() : httpClientFactory.CreateClient("ChronosApi");

            if (httpClientFactory == null || client.BaseAddress == null)
            {
                client.BaseAddress = new Uri(BaseURL);
            }
        }

        public async Task<double> GetPlanPriceAsync(EProductPlans plan, ELicenceInterval interval)
        {
            try
            {
                // Both enums are sent by member name, because ToString on an enum yields the name
                // rather than the number.
                string res = await GetAsync("GetPlanPrice?plan=" + plan.ToString() + "&interval=" + interval.ToString(), true);

                double price = Convert.ToDouble(res, CultureInfo.InvariantCulture);
                return price;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Gets the scheduled changes for subscription
        /// </summary>
        /// <returns></returns>
        public async Task<ScheduleChange> GetScheduledChangesAsync()
        {
            try
            {
                // This stays null when the body is empty, and the caller receives that null as the
                // result.
                ScheduleChange scheduleChange = null;

                string json = await GetAsync("GetScheduledChanges", true);

                if (!string.IsNullOrEmpty(json))
                {
                    // Fields are read by their JSON names, so the names here must match the
                    // server's output. The interval arrives as a number and is cast to
                    // ELicenceInterval.
                    JObject jObj = JObject.Parse(json);
                    scheduleChange = new ScheduleChange();
                    scheduleChange.Interval = (ELicenceInterval)(int)jObj["interval"];
                    scheduleChange.NumberOfLicences = (int)jObj["numberOfLicences"];
                    scheduleChange.ScheduleDateInString = (string)jObj["scheduledDateInString"];
                    // The date text uses the same 14-digit yyyyMMddHHmmss layout that the other
                    // stores send. ParseExact throws FormatException for text of any other shape.
                    scheduleChange.ScheduleDate = DateTime.ParseExact(scheduleChange.ScheduleDateInString, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
                }

                return scheduleChange;
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the subscription page to pay
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetSubscriptionPage(ELicenceInterval interval, int numberOfLicences, ELanguages language)
        {
            try
            {
                string redirectURL = "";
                // The redirect address depends on the language: English and French share one page,
                // and Spanish and Catalan share another. Any other ELanguages value leaves
                // redirectURL empty. Each address is URL-encoded so that its colon and slashes
                // survive inside the query string.
                switch (language)
                {
                    case ELanguages.ENGLISH:
                        redirectURL = WebUtility.UrlEncode("https://www.timerecords.example/subscription-confirmed/");
                        break;
                    case ELanguages.FRENCH:
                        redirectURL = WebUtility.UrlEncode("https://www.timerecords.example/subscription-confirmed/");
                        break;
                    case ELanguages.SPANISH:
                        redirectURL = WebUtility.UrlEncode("https://www.timerecords.example/suscripcion-confirmada/");
                        break;
                    case ELanguages.CATALAN:
                        redirectURL = WebUtility.UrlEncode("https://www.timerecords.example/suscripcion-confirmada/");
                        break;
                }

                // The interval goes by enum name and the licence count as a plain integer, so an
                // order of 3 licences adds numberOfLicences=3 to the query.
                string json = await GetAsync("GetSubscriptionPage?interval=" + interval.ToString() + "&numberOfLicences=" + numberOfLicences + "&redirectURL=" + redirectURL, true);
                // The page address comes back as a JSON string literal. Removing every double
                // quote and backslash turns the text "a\/b", quotes included, into a/b.
                return json.Replace("\"", "").Replace("\\", "");
            }
            catch (RentariaException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Modify the current suscription shedule
        /// </summary>
        /// <returns></returns>
        public async Task RequestModifySubscriptionAsync(ELicenceInterval interval, int numberOfLicences)
        {
            try
            {
                // The request is sent as a GET and its body is discarded, so an error shows only
                // as an exception.
                await GetAsync("RequestModifySubscription?interval=" + interval.ToString() + "&numberOfLicences=" + numberOfLicences, true);
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Process the payment acknoledged by the user in the app (Apple)
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ProcessApplePaymentAsync(AppleReceipt receipt, string promotionalCode)
        {
            try
            {
                // The Apple receipt is first serialized to a JSON string, and that string is
                // placed in ReceiptData. The posted body therefore carries the receipt as an
                // escaped string inside the outer JSON.
                ProcessPurchaseDTO dto = new ProcessPurchaseDTO { ReceiptData = JsonConvert.SerializeObject(receipt), PromotionalCode = promotionalCode };
                string json = JsonConvert.SerializeObject(dto);
                string val = await PostAsync("ProcessApplePayment", json, true);

                bool ret = false;
                if (!string.IsNullOrEmpty(val))
                {
                    // The comparison ignores letter case, so True and TRUE both count as success.
                    // Any other text, or an empty body, gives false.
                    ret = (val.ToUpper() == "TRUE");
                }
                return ret;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Process the payment acknoledged by the user in the app (Android)
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ProcessAndroidPaymentAsync(AndroidReceipt receipt, string promotionalCode)
        {
            try
            {
                // Unlike the Apple path, the Android receipt object goes straight into the DTO, so
                // it is serialized as a nested JSON object.
                ProcessPurchaseAndroidDTO dto = new ProcessPurchaseAndroidDTO { ReceiptData = receipt, PromotionalCode = promotionalCode };
                string json = JsonConvert.SerializeObject(dto);
                string val = await PostAsync("ProcessAndroidPayment", json, true);

                bool ret = false;
                if (!string.IsNullOrEmpty(val))
                {
                    ret = (val.ToUpper() == "TRUE");
                }
                return ret;
            }
            catch (RentariaException ex) { throw ex; }
            catch (Exception ex) { throw ex; }
        }
    }


}
