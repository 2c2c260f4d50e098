/*
 * Builds a request context by hand, with a signed-in user and no session, then drives the business
 * layer. It prints each item GetItems returns with its id, name and price. It then puts two of
 * product 4 in the cart with UPS shipping, prints the cart's totals for a US address, and prints a
 * sign-on URL for a return page.
 */
using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using App.BAL;
using App.BAL.Providers;
using App.BO;

// The host's part (the application's virtual path, App.config, a request of the signed-in customer C1001), then a few jobs.
class Program
{
    static void Main()
    {
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null))
        {
            User = new GenericPrincipal(new GenericIdentity("C1001"), new string[0])
        };
        var products = new clsProductsBAL();
        foreach (var p in products.GetItems()) Console.WriteLine(p.ProductId + " " + p.Name + " " + p.Price);
        var orders = new OrderProvider();
        orders.AddItemToCart(products.GetProducts(4), "UPS", 2);
        // Total is not read from the database; TaxAndShippingResult sums it from the other three
        // parts, so the printed sum always matches them.
        var totals = (TaxAndShippingResult)orders.GetShippingAndTaxForCart(new Address { CountryCode = "US" });
        Console.WriteLine("2 cans by UPS: " + totals.SubTotal + " + " + totals.Shipping + " + tax " + totals.Tax + " = " + totals.Total);
        Console.WriteLine("sign in at: " + new CustomerProvider().ConstructSSOURL("http://localhost/shop/account"));
    }
}
