// Stand-in for the single sign-on web service, which these machines lack. It keeps the signed-in customer tokens in
// memory, for this process only. Login does what its login page does once a customer gives a password: it returns the
// redirect URL of the sign-in URL, carrying the encrypted customer token.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace SSOWebService
{
    public class SSOService
    {
        static readonly Dictionary<string, string> signedIn = new Dictionary<string, string>();

        static byte[] Crypt(string vendorBlock, byte[] data, bool encrypt)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(vendorBlock));
                aes.IV = new byte[16];
                return (encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor()).TransformFinalBlock(data, 0, data.Length);
            }
        }

        public string VendorTokenEncrypt(string vendorBlock, string text)
            => Convert.ToBase64String(Crypt(vendorBlock, Encoding.UTF8.GetBytes(text), true));

        public string CustomerTokenDecrypt(string vendorBlock, string customerToken)
            => Encoding.UTF8.GetString(Crypt(vendorBlock, Convert.FromBase64String(customerToken), false));

        public string CustomerIdentifierGet(string customerToken)
        {
            string id;
            return signedIn.TryGetValue(customerToken, out id) ? id : null;
        }

        public void CustomerLogout(string customerToken) => signedIn.Remove(customerToken);

        public string Login(string ssoUrl, string vendorBlock, string customerIdentifier)
        {
            string token = Guid.NewGuid().ToString("N");
            signedIn[token] = customerIdentifier;
            return CustomerTokenDecrypt(vendorBlock, HttpUtility.ParseQueryString(new Uri(ssoUrl).Query)["vt"]) + "?ct=" + Uri.EscapeDataString(VendorTokenEncrypt(vendorBlock, token));
        }
    }
}
