/*
 * Runs cart, checkout and order queries through SqlHelper, one connection per call. Cart rows are
 * keyed by customer id together with an anonymous flag, both read from HttpContext.Current at call
 * time, so a session id and a user name that happen to be equal still address separate carts.
 * Totals computes sub total, shipping and tax in one query, charging each line's ship-via cost
 * once whatever its quantity; the cart-totals, tax and order methods share it.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using App.BO;
using Dapper;

namespace App.DAL.Providers
{
    /// <summary>
    /// Addresses, cards, shipping, tax and orders, and the cart of the current customer: the signed-in user's name,
    /// else the anonymous visitor's session id.
    /// </summary>
    public class OrderProvider
    {
        /// <summary>
        /// Joined to product so lines carry the current name and price; callers prepend a select
        /// list and must pass Customer and Anonymous.
        /// </summary>
        const string Cart = " cart c JOIN product p USING (product_id) WHERE c.customer_id = @Customer AND c.is_anonymous = @Anonymous";

        /// <summary>
        /// A missing user gives null through ?., and comparing with != true counts that as
        /// anonymous.
        /// </summary>
        static bool Anonymous => HttpContext.Current.User?.Identity.IsAuthenticated != true;

        /// <summary>
        /// An anonymous visitor's request must have a session attached, since its id keys the cart.
        /// </summary>
        static string Customer => Anonymous ? HttpContext.Current.Session.SessionID : HttpContext.Current.User.Identity.Name;

        /// <summary>
        /// Success means at least one row changed, so deleting a line that is already gone reports
        /// false.
        /// </summary>
        static ShoppingCartOperationResult Result(string sql, object param)
            => new ShoppingCartOperationResult { Success = SqlHelper.Run(c => c.Execute(sql, param)) > 0 };

        /// <summary>
        /// The cart's sub total and shipping (each line's ship-via cost), and tax at the country's rate on the sub total
        /// plus the cost of Code where given (GetTaxAmount, at the rate of the customer's latest address).
        /// </summary>
        static TaxAndShippingResult Totals(IDbConnection c, string Country, string Code = null)
            => c.QuerySingle<TaxAndShippingResult>(@"SELECT s.*, round((sub_total + coalesce(v.cost, 0)) * tax_rate, 2) AS tax
FROM (SELECT coalesce(sum(p.price * c.quantity), 0) AS sub_total, coalesce(sum((SELECT cost FROM ship_via WHERE code = c.ship_via_code)), 0) AS shipping FROM" + Cart + @") s
JOIN country t ON t.code = @Country LEFT JOIN ship_via v ON v.code = @Code", new { Customer, Anonymous, Country, Code });

        /// <summary>
        /// Returns the generated address id boxed as object.
        /// </summary>
        public object CreateCustomerAddress(AddressInput a)
            => SqlHelper.Run(c => c.ExecuteScalar<int>("INSERT INTO address VALUES (DEFAULT, @MasterCustomerId, @Address1, @City, @PostalCode, @CountryCode) RETURNING address_id", a));

        /// <summary>
        /// Compares the row count with 1, so the nullable result is never null here.
        /// </summary>
        public bool? AddNewCreditCard(CreditCardInput card)
            => SqlHelper.Run(c => c.Execute("INSERT INTO credit_card VALUES (DEFAULT, @MasterCustomerId, @CardNumber, @Expiry)", card)) == 1;

        /// <summary>
        /// name is aliased to description so rows map onto AppCode; sorting by name puts Canada
        /// before United States.
        /// </summary>
        public object GetCountries() => SqlHelper.Query<AppCode>("SELECT code, name AS description FROM country ORDER BY name");

        /// <summary>
        /// Null when no product is featured.
        /// </summary>
        public object GetFeaturedProduct() => SqlHelper.Query<Product>("SELECT * FROM product WHERE featured LIMIT 1").FirstOrDefault();

        /// <summary>
        /// A null ship-via code keeps any code already on the line.
        /// </summary>
        public ShoppingCartOperationResult AddItemToCart(Product p, int qty) => AddItemToCart(p, null, qty);

        /// <summary>
        /// One line per customer, flag and product: adding again adds qty and replaces the ship-via
        /// code only when a new one is given. Adding product 2 once, then twice with UPS, leaves
        /// one line of 3 with UPS.
        /// </summary>
        public ShoppingCartOperationResult AddItemToCart(Product p, string shipviacode, int qty)
            => Result(@"INSERT INTO cart VALUES (DEFAULT, @Customer, @Anonymous, @ProductId, @qty, @shipviacode)
ON CONFLICT (customer_id, is_anonymous, product_id) DO UPDATE SET quantity = cart.quantity + @qty, ship_via_code = coalesce(@shipviacode, cart.ship_via_code)",
                new { Customer, Anonymous, p.ProductId, qty, shipviacode });

        /// <summary>
        /// Line ids follow insertion, so lines come back in the order first added.
        /// </summary>
        public List<Cart> GetShoppingCart()
            => SqlHelper.Query<Cart>("SELECT c.*, p.name, p.price FROM" + Cart + " ORDER BY cart_item_id", new { Customer, Anonymous });

        /// <summary>
        /// Uses the ids it is given, not the current request's.
        /// </summary>
        public ShoppingCartOperationResult RemoveCartItem(string ID, long PID, bool IsAnonymous)
            => Result("DELETE FROM cart WHERE customer_id = @ID AND product_id = @PID AND is_anonymous = @IsAnonymous", new { ID, PID, IsAnonymous });

        /// <summary>
        /// Clears only the signed-in cart of that id; an anonymous cart with the same id is
        /// untouched.
        /// </summary>
        public ShoppingCartOperationResult RemoveExistingShoppingCartItemsForCurrentUser(string masterCustomerId)
            => RemoveCartLines(masterCustomerId, false);

        public ShoppingCartOperationResult RemoveExistingShoppingCartItemsForAnnoymiousCurrentUser(string id) => RemoveCartLines(id, true);

        /// <summary>
        /// With itemIds null every line of that cart is deleted; otherwise only the listed lines,
        /// and an empty list deletes nothing and reports false.
        /// </summary>
        ShoppingCartOperationResult RemoveCartLines(string ID, bool IsAnonymous, List<long> itemIds = null)
            => Result("DELETE FROM cart WHERE customer_id = @ID AND is_anonymous = @IsAnonymous" + (itemIds == null ? "" : " AND cart_item_id = ANY(@itemIds)"), new { ID, IsAnonymous, itemIds });

        /// <summary>
        /// The customer comes from the request but the flag from the caller, so the flag must match
        /// how the lines were stored.
        /// </summary>
        public ShoppingCartOperationResult RemoveShoppingCartItems(List<long> itemIds, bool isAnonymous)
            => RemoveCartLines(Customer, isAnonymous, itemIds);

        /// <summary>
        /// Lists the given org and unit's codes for the address's country; free-shipping codes
        /// appear only when qualifiedForFreeShipping is true, and an unknown address gives none
        /// because the subquery is null.
        /// </summary>
        public List<AppCode> GetShipViaCodesForOrderCheckout(long addressId, bool qualifiedForFreeShipping, string orgId, string orgUnitId)
            => SqlHelper.Query<AppCode>("SELECT * FROM ship_via WHERE org_id = @orgId AND org_unit_id = @orgUnitId AND (@qualifiedForFreeShipping OR NOT free_shipping) AND country_code = (SELECT country_code FROM address WHERE address_id = @addressId) ORDER BY code",
                new { addressId, qualifiedForFreeShipping, orgId, orgUnitId });

        public List<AppCode> GetShipViaCodesForOrderCheckout() => SqlHelper.Query<AppCode>("SELECT * FROM ship_via ORDER BY code");

        /// <summary>
        /// An unknown country joins no row, and QuerySingle then throws.
        /// </summary>
        public object GetShippingAndTaxForCart(Address a) => SqlHelper.Run(c => Totals(c, a.CountryCode));

        /// <summary>
        /// The country is that of the signed-in customer's newest address, highest id first, and
        /// the tax also covers ShopviaCode's cost; adding a CA address after a US one moved the
        /// tests' figure from 3.36 to 6.24.
        /// </summary>
        public object GetTaxAmount(string ShopviaCode)
            => SqlHelper.Run(c => Totals(c, c.ExecuteScalar<string>("SELECT country_code FROM address WHERE master_customer_id = @Customer ORDER BY address_id DESC LIMIT 1", new { Customer }), ShopviaCode).Tax);

        /// <summary>
        /// Places the cart as an order, paid with the customer's stored card of that number, and empties the cart.
        /// </summary>
        public object CreateOrder(Order o)
        {
            return SqlHelper.Run(c =>
            {
                // Totals runs on the same connection before the insert, at the rate of the order
                // address's country.
                var t = Totals(c, c.ExecuteScalar<string>("SELECT country_code FROM address WHERE address_id = @AddressId", o));
                // One statement inserts the order, copies the cart lines and deletes the cart. All
                // parts see the same snapshot, so the deletion can't hide lines from the copy. A
                // card number with no stored match gives a null card id from max; PlaceOrder
                // expects that call to throw with the cart intact, since the statement succeeds or
                // fails as a whole.
                return c.ExecuteScalar<int>(@"WITH o AS (INSERT INTO orders (master_customer_id, address_id, credit_card_id, sub_total, shipping, tax, total)
  SELECT @Customer, @AddressId, max(credit_card_id), @SubTotal, @Shipping, @Tax, @Total FROM credit_card WHERE master_customer_id = @Customer AND card_number = @CardNumber
  RETURNING order_number),
l AS (INSERT INTO order_line SELECT order_number, product_id, quantity, price, ship_via_code FROM o," + Cart + @"),
d AS (DELETE FROM cart WHERE customer_id = @Customer AND is_anonymous = @Anonymous)
SELECT order_number FROM o",
                    new { Customer, Anonymous, o.AddressId, o.CardNumber, t.SubTotal, t.Shipping, t.Tax, t.Total });
            });
        }
    }
}
