/*
 * Tests the provider's sign-on flow: it builds login URLs, signs a customer in through SSOService,
 * recovers the encrypted ct token from the redirect, then resolves that token to customer data or
 * logs it out.
 */
using System;
using System.Web;
using App.BAL.Providers;
using SSOWebService;
using Xunit;

public class SignOnTests : Host
{
    /// <summary>
    /// Shared by every step within one test, so the URLs, decryption and logout all go through one
    /// object.
    /// </summary>
    readonly CustomerProvider customers = new CustomerProvider();

    // Signs C1001 in on the service's login page; returns the decrypted customer token of its redirect.
    string SignInToken()
    {
        string redirect = new SSOService().Login(customers.ConstructSSOURL("http://localhost/shop"), "vendor-block", "C1001");
        Assert.StartsWith("http://localhost/shop?ct=", redirect);
        // ParseQueryString URL-decodes the ct value before it is decrypted.
        return customers.CustomerTokenDecrypt(HttpUtility.ParseQueryString(new Uri(redirect).Query)["ct"]);
    }

    [Fact]
    public void SignInUrls()
    {
        Assert.StartsWith("http://localhost/sso/login?vi=SHOP&vt=", customers.ConstructSSOURL("http://localhost/shop"));
        Assert.StartsWith("http://localhost/sso2?vi=V2&vt=", customers.GetSSORedirectURL("http://localhost/sso2", "http://localhost/cart", "pw", "block2", "V2", "user"));
        Assert.StartsWith("http://localhost/affiliate?vi=SHOP&vt=", customers.ConstructSSOURLForAutoLogin("http://localhost/affiliate", "ada", "pw", true));
        // Also checks that a login through the built URL redirects back with a token.
        SignInToken();
    }

    [Fact]
    public void SignedInCustomer()
        => Assert.Equal("Lovelace", customers.GetCustomerInfo(customers.TIMSSCustomerIdentifierGet(SignInToken())).LastName);

    [Fact]
    public void SignOut()
    {
        string token = SignInToken();
        customers.SSOCustomerLogout("shopvendor", "vendor-password", token);
        // After logout the same token no longer resolves to a customer identifier.
        Assert.Null(customers.TIMSSCustomerIdentifierGet(token));
    }
}
