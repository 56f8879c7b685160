using RalleLia.ChronosApi.Models.InAppPurchase;
using System;
using System.Threading.Tasks;
using Plugin.InAppBilling;
using Xamarin.Forms;

namespace RalleLia.BL.InAppPurchase
{
    public class InAppVerifyPurchase : IInAppBillingVerifyPurchase
    {
        private string _internalId;
        private string _promotionalCode;
        private const string IOS_BUNDLE_ID = "com.rentaria.chronos";

        public InAppVerifyPurchase(string internalId, string promotionalCode)
        {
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

            return await GlobalVariables.Instance.GetPaymentBL().ProcessApplePaymentAsync(receipt, _promotionalCode);
        }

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
