/*
 * Checks a store purchase for the in-app billing plugin. On iOS it wraps the signed receipt data,
 * the product and transaction ids, a fixed bundle id and the internal id given at construction
 * into an AppleReceipt. It passes that receipt, with the optional promotional code, to PaymentsBL,
 * and PaymentsBL's boolean becomes the result. On Android and every other platform VerifyPurchase
 * returns false without contacting anything.
 */
using RalleLia.BL;
using RalleLia.Models;
using System;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Xamarin.Forms;

namespace RalleLia.Purchase
{
    public class InAppVerifyPurchase : IInAppBillingVerifyPurchase
    {
        private PaymentsBL _paymentsBL;
        private string _internalId;
        private string _promotionalCode;
        private const string IOS_BUNDLE_ID = "com.rentaria.chronos";

        public InAppVerifyPurchase(PaymentsBL paymentsBL, string internalId = null, string promotionalCode = null)
        {
            _paymentsBL = paymentsBL;
            _internalId = internalId;
            _promotionalCode = promotionalCode;
        }

        private async Task<bool> VerifyAppleReceipt(string signedData, string productId, string transactionId)
        {
            AppleReceipt receipt = new AppleReceipt();
            receipt.Id = _internalId;
            receipt.BundleId = IOS_BUNDLE_ID;
            receipt.DataBase64 = signedData;
            receipt.ProviderTransactionId = transactionId;
            receipt.ProductId = productId;

            return await _paymentsBL.ProcessApplePaymentAsync(receipt, _promotionalCode);
        }

        /// <summary>
        /// The result starts as false and only the iOS branch can change it, so callers see any
        /// purchase made on another platform as unverified.
        /// </summary>
        public async Task<bool> VerifyPurchase(string signedData, string signature, string productId = null, string transactionId = null)
        {

            bool bRes = false;
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    bRes = await VerifyAppleReceipt(signedData, productId, transactionId);
                    break;
                case Device.Android:
                    break;
                default:
                    break;
            }

            return bRes;
        }
    }
}
