// Stand-in for Unity IAP's receipt validation (billing, not rebuilt): checks a Google Play signature against the given public key.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine.Purchasing.Security {
    public interface IPurchaseReceipt { }

    public class IAPSecurityException : Exception {
        public IAPSecurityException(string message) : base(message) { }
    }

    public class CrossPlatformValidator {
        class Receipt : IPurchaseReceipt { }
        readonly byte[] googlePublicKey;
        /// <summary>
        /// The Apple certificate and bundle id are ignored, and the receipt returned carries no
        /// purchase data, unlike Unity IAP, whose validator also checks the package name and fills
        /// in the product details.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { this.googlePublicKey = googlePublicKey; }

        // Accepts the Unity receipt {"Payload": "{json, signature}"} or the payload itself.
        public IPurchaseReceipt[] Validate(string unityIAPReceipt) {
            if (googlePublicKey == null || googlePublicKey.Length == 0) throw new IAPSecurityException("no public key");
            try {
                using (var doc = JsonDocument.Parse(unityIAPReceipt)) {
                    var r = doc.RootElement;
                    if (r.TryGetProperty("Payload", out var p)) return Validate(p.GetString());
                    string json = r.GetProperty("json").GetString();
                    byte[] signature = Convert.FromBase64String(r.GetProperty("signature").GetString());
                    using (var rsa = RSA.Create()) {
                        rsa.ImportSubjectPublicKeyInfo(googlePublicKey, out _);
                        if (rsa.VerifyData(Encoding.UTF8.GetBytes(json), signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1))
                            return new IPurchaseReceipt[] { new Receipt() };
                    }
                }
            }
            catch (IAPSecurityException) { throw; }
            catch (Exception e) { throw new IAPSecurityException("bad receipt: " + e.Message); }
            throw new IAPSecurityException("invalid signature");
        }
    }
}
