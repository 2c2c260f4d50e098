/*
 * Implements the product data interface with SQL run through SqlHelper, each method on its own
 * connection. Most queries build on one SELECT prefix and order by product id, so list order is
 * stable. The wish list and favourites read the same query; recently viewed records the current
 * view and lists the others in one statement. Reviews hand the write to DataProvider and reuse its
 * filter.
 */
using System.Collections.Generic;
using System.Linq;
using App.BO;
using App.DAL.Providers;
using App.Interface;
using Dapper;

namespace App.DAL
{
    /// <summary>
    /// Catalogue, wish list and review data over PostgreSQL.
    /// </summary>
    public class clsProductsDAL : IProductsInterface
    {
        /// <summary>
        /// Products ends with WHERE, so each use must append a condition; GetItems appends true to
        /// list everything.
        /// </summary>
        const string Products = "SELECT * FROM product WHERE ", ById = Products + "product_id = @ProductId";
        const string WishList = "SELECT p.* FROM wish_list w JOIN product p USING (product_id) WHERE w.customer_id = @CustomerID ORDER BY p.product_id";

        public Items GetItems()
        {
            var items = new Items();
            items.AddRange(SqlHelper.Query<Product>(Products + "true ORDER BY product_id"));
            return items;
        }

        /// <summary>
        /// strpos gives a case-insensitive substring match in which % and _ are literal; "sPA"
        /// finds product 2, and an empty search matches every product since strpos returns 1.
        /// </summary>
        public List<Product> GetProducts(string SearchCondition)
            => SqlHelper.Query<Product>(Products + "strpos(lower(name), lower(@SearchCondition)) > 0 ORDER BY product_id", new { SearchCondition });

        /// <summary>
        /// Top-level products give 0 through coalesce.
        /// </summary>
        public long GetParentProduct(long ProductId)
            => SqlHelper.Run(c => c.ExecuteScalar<long>("SELECT coalesce(parent_product_id, 0) FROM product WHERE product_id = @ProductId", new { ProductId }));

        /// <summary>
        /// Null for an unknown id, e.g. 9.
        /// </summary>
        public Product GetProducts(long ProductId) => SqlHelper.Query<Product>(ById, new { ProductId }).FirstOrDefault();

        /// <summary>
        /// OperationType 1 adds the product to the wish list, 2 removes it; returns the rows changed.
        /// </summary>
        public int SaveWishList(long ProductId, string CustomerID, int OperationType)
        {
            // Any type but 1 deletes; the insert ignores duplicates, so adding twice returns 1
            // then 0.
            string sql = OperationType == 1
                ? "INSERT INTO wish_list VALUES (@CustomerID, @ProductId) ON CONFLICT DO NOTHING"
                : "DELETE FROM wish_list WHERE customer_id = @CustomerID AND product_id = @ProductId";
            return SqlHelper.Run(c => c.Execute(sql, new { ProductId, CustomerID }));
        }

        public List<Product> GetWishListItems(string CustomerID) => SqlHelper.Query<Product>(WishList, new { CustomerID });

        public List<UmbrellaSubProduct> GetUmbrellProducts(long ProductId)
            => SqlHelper.Query<UmbrellaSubProduct>(Products + "parent_product_id = @ProductId ORDER BY product_id", new { ProductId });

        public SubProductList GetSubProductDetails(long ProductId)
            => new SubProductList { Product = GetProducts(ProductId), SubProducts = GetUmbrellProducts(ProductId) };

        /// <summary>
        /// Same category, excluding the product itself; product 2 gives 1 3 4 in the tests.
        /// </summary>
        public List<Product> GetRelatedItems(int productid)
            => SqlHelper.Query<Product>(Products + "category_id = (SELECT category_id FROM product WHERE product_id = @productid) AND product_id <> @productid ORDER BY product_id", new { productid });

        public List<FavouriteProduct> GetFavouriteItems(string masterid)
            => SqlHelper.Query<FavouriteProduct>(WishList, new { CustomerID = masterid });

        /// <summary>
        /// The SELECT can't see the CTE's upsert from the same statement, which doesn't matter
        /// since the current product is excluded. clock_timestamp records the actual time. Viewing
        /// 2, 3, 2 then 5 lists 2 then 3.
        /// </summary>
        public List<LastViewedProduct> GetRecentlyViewedItems(string masterid, int productid)
            => SqlHelper.Query<LastViewedProduct>(@"WITH v AS (INSERT INTO recently_viewed VALUES (@masterid, @productid, clock_timestamp())
  ON CONFLICT (customer_id, product_id) DO UPDATE SET viewed_on = excluded.viewed_on)
SELECT p.* FROM recently_viewed r JOIN product p USING (product_id) WHERE r.customer_id = @masterid AND r.product_id <> @productid ORDER BY r.viewed_on DESC", new { masterid, productid });

        /// <summary>
        /// Stores the review first when comments are given, then lists the product's unflagged reviews by date.
        /// </summary>
        public List<PWCReview> GetProductReviews(Identity identity, string comments, int productId, short starRating, string SortDirection)
        {
            // Null or empty comments skip the insert, so the call only lists.
            if (!string.IsNullOrEmpty(comments))
                new DataProvider().CreateReview(identity, comments, productId, starRating);
            // Anything but "ASC" sorts newest first; the SQL gets one of two literals, not the
            // caller's text.
            string direction = SortDirection == "ASC" ? "ASC" : "DESC";
            return SqlHelper.Query<PWCReview>("SELECT *" + DataProvider.Reviews + " ORDER BY created_on " + direction + ", product_star_rating_id " + direction, new { productId });
        }

        /// <summary>
        /// Only id, name and description map onto ShareProduct; the other columns are dropped.
        /// </summary>
        public ShareProduct GetProductDetails(long ProductId) => SqlHelper.Query<ShareProduct>(ById, new { ProductId }).FirstOrDefault();

        /// <summary>
        /// long.Parse throws on a non-numeric id; 2 selects the delete.
        /// </summary>
        public int RemoveFavouriteItem(string productid, string CustomerID) => SaveWishList(long.Parse(productid), CustomerID, 2);
    }
}
