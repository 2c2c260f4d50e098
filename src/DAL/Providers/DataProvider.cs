/*
 * Reads and writes product reviews and keeps a review count and average on each product row. Every
 * query shares the Reviews fragment, so flagged reviews are left out of listings, counts and
 * averages alike. RefreshData recomputes the stored figures and RetriveData then caches them, so
 * new reviews reach the cache only after both have run in that order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using App.BO;
using Dapper;

namespace App.DAL.Providers
{
    /// <summary>
    /// Product reviews, and each product's stored rating summary over its unflagged reviews, cached by product id.
    /// </summary>
    public class DataProvider
    {
        /// <summary>
        /// Starts with a space and ends after the filter, so callers prefix a select list and may
        /// append ORDER BY; clsProductsDAL reuses it.
        /// </summary>
        internal const string Reviews = " FROM review WHERE product_id = @productId AND flagged_by IS NULL";

        public void RefreshData()
        {
            // Replacing the parameter with the outer row's column turns the fragment into a
            // correlated subquery, so one UPDATE recomputes every product; a product with no
            // reviews gets count 0 and average 0 through coalesce.
            string ofProduct = Reviews.Replace("@productId", "p.product_id");
            SqlHelper.Run(c => c.Execute("UPDATE product p SET review_count = (SELECT count(*)" + ofProduct + "), average_rating = (SELECT coalesce(avg(star_rating), 0)" + ofProduct + ")"));
        }

        /// <summary>
        /// Only the three selected fields are filled; each call replaces the whole cached
        /// dictionary.
        /// </summary>
        public void RetriveData()
            => HttpRuntime.Cache["ProductRatings"] = SqlHelper.Query<Product>("SELECT product_id, review_count, average_rating FROM product").ToDictionary(p => p.ProductId);

        /// <summary>
        /// Returns the rows changed, so an unknown review id gives 0.
        /// </summary>
        public int FlagReview(Identity identity, long productStarRatingId)
            => SqlHelper.Run(c => c.Execute("UPDATE review SET flagged_by = @MasterCustomerId WHERE product_star_rating_id = @productStarRatingId", new { identity.MasterCustomerId, productStarRatingId }));

        /// <summary>
        /// VALUES follows the table's column order with DEFAULT for the id; the new id comes back
        /// from RETURNING.
        /// </summary>
        public long? CreateReview(Identity identity, string comments, int productId, short starRating)
            => SqlHelper.Run(c => c.ExecuteScalar<long?>("INSERT INTO review VALUES (DEFAULT, @productId, @MasterCustomerId, @comments, @starRating) RETURNING product_star_rating_id",
                new { productId, identity.MasterCustomerId, comments, starRating }));

        /// <summary>
        /// A page of the product's reviews, newest first or by rating when sort is "rating"; the count and average cover them all.
        /// </summary>
        public List<PWCReview> GetReviews(string productId, int pageSize, int startIndex, string sort, out int totalCount, out decimal averageRating)
        {
            // long.Parse throws on a non-numeric id before any query runs; the same parameter
            // object serves both queries, the first using only productId.
            var param = new { productId = long.Parse(productId), pageSize, startIndex };
            // Count is cast to int because PostgreSQL count returns bigint; ratings 5, 1 and 3
            // give 3.00, and no reviews give 0.
            var figures = SqlHelper.Query<(int, decimal)>("SELECT count(*)::int, coalesce(round(avg(star_rating), 2), 0)" + Reviews, param)[0];
            totalCount = figures.Item1;
            averageRating = figures.Item2;
            // Date then id breaks ties so pages don't overlap. With ratings 5, 1 and 3 added in
            // that order, size 2 by date gives the 3 then the 1; by rating at offset 1 it skips
            // the 5.
            return SqlHelper.Query<PWCReview>("SELECT *" + Reviews + " ORDER BY " + (sort == "rating" ? "star_rating DESC, " : "") + "created_on DESC, product_star_rating_id DESC LIMIT @pageSize OFFSET @startIndex", param);
        }
    }
}
