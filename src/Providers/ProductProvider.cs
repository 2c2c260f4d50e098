using System.Collections.Generic;
using App.BO;
using App.DAL.Providers;
using App.Common;
using App.DAL;
using System.Web;

namespace App.BAL.Providers
{
    /// <summary>
    /// Review and data-refresh operations, each forwarded to a new data provider.
    /// </summary>
    public class ProductProvider
    {
        public void PrepareData(HttpContext httpContext)
        {
            // The context argument is not used; the refresh runs the same for every request.
            new DataProvider().RefreshData();
        }
        public void RetriveData(HttpContext httpContext) {
            // The context argument is not used here either.
            new DataProvider().RetriveData();
        }
        /// <summary>
        /// Mark the review as inappropriate in BD
        /// </summary>
        public int FlagReview(Identity identity, long productStarRatingId)
        {
            // The result code comes from the data layer unchanged.
            return new DataProvider().FlagReview(identity, productStarRatingId);
        }

        /// <summary>
        /// Create new Review and send the response back with the unique reviewId
        /// </summary>
        public long? CreateReview(Identity identity, string comments, int productId, short starRating)
        {
            // Null means no review id was returned.
            return new DataProvider().CreateReview(identity, comments, productId, starRating);
        }

        /// <summary>
        /// Retrieve the reviews on the product.
        /// </summary>
        public List<PWCReview> GetReviews(string productId, int pageSize, int startIndex, string sort, out int totalCount, out decimal averageRating)
        {
            // totalCount and averageRating are set by the data layer alongside the page of
            // reviews.
            return  new DataProvider().GetReviews(productId, pageSize, startIndex,sort,out totalCount, out averageRating);
        }
    }
}
