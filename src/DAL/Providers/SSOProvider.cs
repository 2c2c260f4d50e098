/*
 * Builds single sign-on URLs and reads tokens through SSOService, with the static members taking
 * the vendor identifier and block from appSettings. A sign-in URL carries the identifier as vi and
 * the encrypted text as vt; a customer token is decrypted with the same block and then mapped to a
 * customer id. Customer details come from the database.
 */
using System;
using System.Configuration;
using System.Linq;
using App.BO;
using SSOWebService;

namespace App.DAL.Providers
{
    /// <summary>
    /// Single sign-on through the sign-on web service; the static members take the vendor settings from appSettings.
    /// </summary>
    public class SSOProvider
    {
        static string VendorBlock => ConfigurationManager.AppSettings["VendorBlock"];

        /// <summary>
        /// Both values are escaped because the Base64 token can contain +, / and =, which a query
        /// string would otherwise misread.
        /// </summary>
        static string VendorURL(string url, string vendorIdentifier, string vendorBlock, string text)
            => url + "?vi=" + Uri.EscapeDataString(vendorIdentifier) + "&vt=" + Uri.EscapeDataString(new SSOService().VendorTokenEncrypt(vendorBlock, text));

        public string ConstructSSOURL(string SSOUrl, string SSORedirectUrl, string VendorPassword, string VendorBlock, string VendorIdentifier, string VendorUserName)
            => VendorURL(SSOUrl, VendorIdentifier, VendorBlock, SSORedirectUrl);

        public static string ConstructSSOURL(string returnURL)
        {
            var s = ConfigurationManager.AppSettings;
            // VendorBlock here is the static appSettings property, not a parameter.
            return new SSOProvider().ConstructSSOURL(s["SSOUrl"], returnURL, s["VendorPassword"], VendorBlock, s["VendorIdentifier"], s["VendorUserName"]);
        }

        public static string ConstructSSOURLForAutoLogin(string strSSORedirectUrl, string UserId, string Password, bool RememberMe)
            => VendorURL(strSSORedirectUrl, ConfigurationManager.AppSettings["VendorIdentifier"], VendorBlock, UserId + "|" + Password + "|" + RememberMe);

        /// <summary>
        /// Decryption needs the same vendor block the token was encrypted with.
        /// </summary>
        public static string CustomerTokenDecrypt(string ct) => new SSOService().CustomerTokenDecrypt(VendorBlock, ct);

        public static string TIMSSCustomerIdentifierGet(string ctd) => new SSOService().CustomerIdentifierGet(ctd);

        public void SSOCustomerLogout(string VendorUserName, string VendorPassword, string Token) => new SSOService().CustomerLogout(Token);

        /// <summary>
        /// Null when no customer row matches.
        /// </summary>
        public Customer SSOCustomerInfo(string masterid)
            => SqlHelper.Query<Customer>("SELECT * FROM customer WHERE master_customer_id = @masterid", new { masterid }).FirstOrDefault();
    }
}
