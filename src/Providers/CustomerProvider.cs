using System.Linq;
using System.Web;
using System.Web.Security;
using App.BO;
using App.DAL.Providers;
using App.Common;

namespace App.BAL.Providers
{
    /// <summary>
    /// All the Customer Related Services will be defined inside this class
    /// </summary>
    public class CustomerProvider
    {
        /// <summary>
        /// Method to get SSO Redirection URL
        /// </summary>
        public string GetSSORedirectURL(string SSOUrl, string SSORedirectUrl,string VendorPassword,string VendorBlock,string VendorIdentifier,string VendorUserName)
        {
            // A new data-layer provider is built on each call, so no state carries over between
            // calls.
            return new SSOProvider().ConstructSSOURL(SSOUrl, SSORedirectUrl, VendorPassword, VendorBlock, VendorIdentifier, VendorUserName);
        }

        /// <summary>
        /// Method to Logout the Customer from SSO
        /// </summary>
        public void SSOCustomerLogout(string VendorUserName, string VendorPassword, string Token)
        {
            new SSOProvider().SSOCustomerLogout(VendorUserName, VendorPassword, Token);
        }

        public Customer GetCustomerInfo(string masterid)
        {
            // Exceptions are not caught in this class; any failure reaches the caller.
            return new SSOProvider().SSOCustomerInfo(masterid);
        }

        public object CreateCustomerAddress(AddressInput a)
        {
           // Address creation goes through the data-layer order provider, not the SSO provider.
           return new App.DAL.Providers.OrderProvider().CreateCustomerAddress(a);
        }

        /// <summary>
        /// The nullable result is passed straight through, so null must be handled by callers.
        /// </summary>
        public bool? AddNewCreditCard(CreditCardInput c)
        {
            return new App.DAL.Providers.OrderProvider().AddNewCreditCard(c);
        }

        /// <param name="strSSORedirectUrl">UAT Affilate URL</param>
        /// <param name="UserId">UserID</param>
        /// <param name="Password">Password</param>
        /// <param name="RememberMe"> true or false</param>
        public string ConstructSSOURLForAutoLogin(string strSSORedirectUrl, string UserId, string Password, bool RememberMe)
        {
             // Forwards the clear password to a static helper; callers supply it unchanged.
             return SSOProvider.ConstructSSOURLForAutoLogin(strSSORedirectUrl, UserId, Password, RememberMe);
        }

        public string CustomerTokenDecrypt(string ct)
        {
            return SSOProvider.CustomerTokenDecrypt(ct);

        }
        public string TIMSSCustomerIdentifierGet(string ctd)
        {
            return SSOProvider.TIMSSCustomerIdentifierGet(ctd);
        }

        /// <summary>
        /// Method to construct the SSO URL
        /// </summary>
        /// <param name="returnURL">Return page URL</param>
        /// <returns>UAT Affilate URL</returns>
 
        public string ConstructSSOURL(string returnURL)
        {

            // Static call, unlike the instance-based SSO calls above.
            return  App.DAL.Providers.SSOProvider.ConstructSSOURL(returnURL);
        }
    
    }


}
