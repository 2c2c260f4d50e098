/*
 * Drives the business-layer order and customer providers against the database, switching between
 * signed-in and anonymous requests set up by Host. Expected ship-via codes, totals and tax depend
 * on the seeded product, country and ship_via rows. Tests run one at a time, and each uses its own
 * customer id so their rows stay apart.
 */
using System.Collections.Generic;
using System.Linq;
using App.BAL.Providers;
using App.BO;
using Xunit;

public class OrderTests : Host
{
    readonly OrderProvider orders = new OrderProvider();
    readonly CustomerProvider customers = new CustomerProvider();

    static Product P(long id) => new Product { ProductId = id };

    /// <summary>
    /// The cast expects the new address id as an int boxed in object.
    /// </summary>
    int Address(string customer, string country)
        => (int)customers.CreateCustomerAddress(new AddressInput { MasterCustomerId = customer, CountryCode = country });

    /// <summary>
    /// Renders each line as product, x, quantity and code, e.g. "2x3UPS", or "5x1" with no code.
    /// </summary>
    string Cart() => string.Join(" ", orders.GetShoppingCart().Select(c => c.ProductId + "x" + c.Quantity + c.ShipViaCode));

    [Fact]
    public void FeaturedProductAndCountries()
    {
        Assert.Equal("Watering Can", ((Product)orders.GetFeaturedProduct()).Name);
        // Countries come sorted by name, so Canada precedes United States.
        Assert.Equal("CA Canada US United States", string.Join(" ", ((List<AppCode>)orders.GetCountries()).Select(c => c.Code + " " + c.Description)));
    }

    [Fact]
    public void SignedInAndAnonymousCarts()
    {
        SignIn("T10");
        // The add without a code and the later one of 2 with UPS merge into one line, 2x3UPS.
        orders.AddItemToCart(P(2));
        Assert.True(orders.AddItemToCart(P(2), "UPS", 2).Success);
        orders.AddItemToCart(P(3));
        orders.AddItemToCart(P(5));
        Assert.Equal("2x3UPS 3x1 5x1", Cart());
        // An anonymous visitor with the same id as the user sees an empty cart, showing the two
        // are kept apart.
        Visit("T10");
        Assert.Equal("", Cart());
        orders.AddItemToCart(P(4), 3);

        SignIn("T10");
        Assert.True(orders.RemoveCartItems("T10", 3, false).Success);
        // The line is already gone, so the second removal reports failure.
        Assert.False(orders.RemoveCartItems("T10", 3, false).Success);
        // The first line is product 2, since lines come in insertion order.
        Assert.True(orders.RemoveShoppingCartItems(new List<long> { orders.GetShoppingCart()[0].CartItemId }).Success);
        Assert.Equal("5x1", Cart());
        Assert.True(orders.RemoveExistingShoppingCartItemsForCurrentUser("T10").Success);
        Assert.Equal("", Cart());

        Visit("T10");
        // The anonymous line survived clearing the signed-in cart.
        Assert.Equal("4x3", Cart());
        Assert.True(orders.RemoveExistingShoppingCartItemsForCurrentUser("T10", true).Success);
        orders.AddItemToCart(P(2));
        orders.AddItemToCart(P(3));
        // A null id list clears the whole anonymous cart.
        Assert.True(orders.RemoveShoppingCartItems(null, true).Success);
        Assert.Equal("", Cart());
    }

    [Fact]
    public void ShippingAndTax()
    {
        SignIn("T11");
        int us = Address("T11", "US");
        // Without free shipping two codes show, allowing it adds a third, the STORE unit has none
        // and the unfiltered list has four.
        Assert.Equal("AIR UPS", string.Join(" ", orders.GetShipViaCodes(us, false, "SHOP", "WEB").Select(c => c.Code)));
        Assert.Equal(3, orders.GetShipViaCodes(us, true, "SHOP", "WEB").Count);
        Assert.Empty(orders.GetShipViaCodes(us, true, "SHOP", "STORE"));
        Assert.Equal(4, orders.GetShipViaCodes().Count);

        orders.AddItemToCart(P(4), "UPS", 2);
        orders.AddItemToCart(P(5), "AIR", 1);
        var totals = (TaxAndShippingResult)orders.GetShippingAndTaxForCart(new Address { CountryCode = "CA" });
        // The CA rate applies because these totals use the country given, not a stored address.
        Assert.Equal(new[] { 43m, 20m, 5.59m, 68.59m }, new[] { totals.SubTotal, totals.Shipping, totals.Tax, totals.Total });
        // GetTaxAmount uses the newest address, US here; adding a CA address changes it.
        Assert.Equal(3.36m, orders.GetTaxAmount("UPS"));
        Address("T11", "CA");
        Assert.Equal(6.24m, orders.GetTaxAmount("UPS"));
    }

    [Fact]
    public void AddressAndCard()
    {
        Assert.True(Address("T12", "US") > 0);
        Assert.True(customers.AddNewCreditCard(new CreditCardInput { MasterCustomerId = "T12", CardNumber = "4111", Expiry = "12/30" }));
    }

    [Fact]
    public void PlaceOrder()
    {
        SignIn("T13");
        int address = Address("T13", "US");
        customers.AddNewCreditCard(new CreditCardInput { MasterCustomerId = "T13", CardNumber = "4000" });
        orders.AddItemToCart(P(3), "UPS", 2);
        // No stored card has this number, so the order must fail and the cart stay as it was.
        Assert.ThrowsAny<System.Exception>(() => orders.CreateOrder(new Order { AddressId = address, CardNumber = "5555" }));
        Assert.Equal("3x2UPS", Cart());
        Assert.True((int)orders.CreateOrder(new Order { AddressId = address, CardNumber = "4000" }) > 0);
        Assert.Equal("", Cart());
    }
}
