/*
 * Declares the product data operations that clsProductsDAL implements over SQL. The two
 * GetProducts overloads differ by argument: a string searches names and a long fetches one
 * product.
 */
using System.Collections.Generic;
using App.BO;

namespace App.Interface
{
    /// <summary>
    /// The product data layer as clsProductsBAL calls it.
    /// </summary>
    public interface IProductsInterface
    {
        Items GetItems();
        List<Product> GetProducts(string SearchCondition);
        /// <summary>
        /// clsProductsDAL returns 0 for a product without a parent.
        /// </summary>
        long GetParentProduct(long ProductId);
        Product GetProducts(long ProductId);
        int SaveWishList(long ProductId, string CustomerID, int OperationType);
        List<Product> GetWishListItems(string CustomerID);
        List<UmbrellaSubProduct> GetUmbrellProducts(long ProductId);
        SubProductList GetSubProductDetails(long ProductId);
        List<Product> GetRelatedItems(int productid);
        List<FavouriteProduct> GetFavouriteItems(string masterid);
        /// <summary>
        /// Also records the view of productid, so it is not a pure read.
        /// </summary>
        List<LastViewedProduct> GetRecentlyViewedItems(string masterid, int productid);
        List<PWCReview> GetProductReviews(Identity identity, string comments, int productId, short starRating, string SortDirection);
        ShareProduct GetProductDetails(long ProductId);
        int RemoveFavouriteItem(string productid, string CustomerID);
    }
}
