// Stand-in for Unity IAP's receipt validation, UnityEngine.Purchasing.Security (an app store, not rebuilt): accepts only receipts this stand-in issued.
using System;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string productID { get; }
        string transactionID { get; }
        DateTime purchaseDate { get; }
    }

    class StandInReceipt : IPurchaseReceipt
    {
        public StandInReceipt(string productID, string transactionID, DateTime purchaseDate) { this.productID = productID; this.transactionID = transactionID; this.purchaseDate = purchaseDate; }
        public string productID { get; private set; }
        public string transactionID { get; private set; }
        public DateTime purchaseDate { get; private set; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class CrossPlatformValidator
    {
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

        /// <summary>The receipt's contents if StoreStandIn issued it (only while a test set it to pay); else IAPSecurityException.</summary>
        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            IPurchaseReceipt r;
            if (unityIAPReceipt == null || !StoreStandIn.IssuedReceipts.TryGetValue(unityIAPReceipt, out r))
                throw new IAPSecurityException("Receipt was not issued by this store");
            return new IPurchaseReceipt[] { r };
        }
    }

    /// <summary>Obfuscated Google Play key data, generated per app in Unity; the stand-in store has none.</summary>
    public class GooglePlayTangle { public static byte[] Data() { return new byte[0]; } }

    /// <summary>Obfuscated Apple root certificate data, generated per app in Unity; the stand-in store has none.</summary>
    public class AppleTangle { public static byte[] Data() { return new byte[0]; } }
}
