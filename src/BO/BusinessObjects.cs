/*
 * Plain data types that the data layer fills from query rows and hands back. Dapper maps
 * snake_case columns such as product_id onto these properties, so a renamed property silently
 * stays at its default. Several types add nothing to Product, so the same product columns can come
 * back under distinct type names. TaxAndShippingResult.Total is the only computed member.
 */
using System.Collections.Generic;

namespace App.BO
{
    /// <summary>
    /// ReviewCount and AverageRating hold the stored summary that DataProvider.RefreshData writes
    /// and RetriveData caches; other queries read them as stored, not live.
    /// </summary>
    public class Product
    {
        public long ProductId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public int CategoryId { get; set; }
        /// <summary>
        /// Null for a top-level product; GetParentProduct turns null into 0, and GetUmbrellProducts
        /// lists the products whose value equals a given id.
        /// </summary>
        public long? ParentProductId { get; set; }
        public int ReviewCount { get; set; }
        public decimal AverageRating { get; set; }
    }

    /// <summary>
    /// A named list type so GetItems can return the catalogue as Items; clsProductsDAL fills it
    /// with AddRange.
    /// </summary>
    public class Items : List<Product> { }
    /// <summary>
    /// These subclasses add no members; they only let product rows come back under distinct types,
    /// e.g. GetFavouriteItems reads the wish-list query as FavouriteProduct.
    /// </summary>
    public class UmbrellaSubProduct : Product { }
    public class FavouriteProduct : Product { }
    public class LastViewedProduct : Product { }

    public class SubProductList
    {
        public Product Product { get; set; }
        public List<UmbrellaSubProduct> SubProducts { get; set; }
    }

    public class ShareProduct
    {
        public long ProductId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// DataProvider uses this id as the reviewer when creating a review and as flagged_by when
    /// flagging one.
    /// </summary>
    public class Identity { public string MasterCustomerId { get; set; } }

    public class PWCReview
    {
        public long ProductStarRatingId { get; set; }
        public long ProductId { get; set; }
        public string CustomerId { get; set; }
        public string Comments { get; set; }
        public short StarRating { get; set; }
    }

    public class Customer
    {
        public string MasterCustomerId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }

    public class Address { public string CountryCode { get; set; } }

    /// <summary>
    /// Its property names are the SQL parameter names in CreateCustomerAddress, so renaming one
    /// breaks the insert.
    /// </summary>
    public class AddressInput : Address
    {
        public string MasterCustomerId { get; set; }
        public string Address1 { get; set; }
        public string City { get; set; }
        public string PostalCode { get; set; }
    }

    public class CreditCardInput
    {
        public string MasterCustomerId { get; set; }
        public string CardNumber { get; set; }
        public string Expiry { get; set; }
    }

    /// <summary>
    /// CreateOrder takes the tax country from AddressId and picks the customer's stored card whose
    /// number equals CardNumber.
    /// </summary>
    public class Order
    {
        public int AddressId { get; set; }
        public string CardNumber { get; set; }
    }

    public class Cart
    {
        public long CartItemId { get; set; }
        public long ProductId { get; set; }
        public string Name { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Grows when the same product is added again, since AddItemToCart adds to the existing
        /// line's quantity.
        /// </summary>
        public int Quantity { get; set; }
        public string ShipViaCode { get; set; }
    }

    public class ShoppingCartOperationResult { public bool Success { get; set; } }

    public class AppCode
    {
        public string Code { get; set; }
        public string Description { get; set; }
    }

    public class TaxAndShippingResult
    {
        public decimal SubTotal { get; set; }
        public decimal Shipping { get; set; }
        public decimal Tax { get; set; }
        /// <summary>
        /// Example: sub total 43, shipping 20 and tax 5.59 give 68.59.
        /// </summary>
        public decimal Total => SubTotal + Shipping + Tax;
    }

    public class ComposeDetails { }
    public class CompositionResponse { }
    public class OrderSummary { }
    public class ECDFileInfo { }
}
