/*
 * Drives the product business layer and the review provider against the seeded catalogue of five
 * products, covering search, parent and sub-products, related and recently viewed items, the wish
 * list, reviews, rating summaries and failure logging. Expected ids and names come from the seed
 * data; the review tests each use a different product so their reviews don't mix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using App.BAL;
using App.BAL.Providers;
using App.BO;
using Xunit;

public class ProductTests : Host
{
    readonly clsProductsBAL bal = new clsProductsBAL();
    readonly ProductProvider provider = new ProductProvider();
    readonly Identity customer = new Identity { MasterCustomerId = "T5" };

    static string Ids(IEnumerable<Product> products) => string.Join(" ", products.Select(p => p.ProductId));

    static string Comments(IEnumerable<PWCReview> reviews) => string.Join(" ", reviews.Select(r => r.Comments));

    [Fact]
    public void Catalogue()
    {
        Assert.Equal("1 2 3 4 5", Ids(bal.GetItems()));
        Assert.Equal("Watering Can", bal.GetProducts(4).Name);
        Assert.Null(bal.GetProducts(9));
        // Search ignores case.
        Assert.Equal("2", Ids(bal.GetProducts("sPA")));
        Assert.Equal("Steel spade", bal.GetProductDetails(2).Description);
    }

    [Fact]
    public void UmbrellaProducts()
    {
        Assert.Equal(1, bal.GetParentProduct(2));
        Assert.Equal(0, bal.GetParentProduct(4));
        Assert.Equal("2 3", Ids(bal.GetUmbrellProducts(1)));
        var set = bal.GetSubProductDetails(1);
        Assert.Equal("Garden Tool Set 2 3", set.Product.Name + " " + Ids(set.SubProducts));
    }

    [Fact]
    public void RelatedAndRecentlyViewed()
    {
        Assert.Equal("1 3 4", Ids(bal.GetRelatedItems(2)));
        bal.GetRecentlyViewedItems("T3", 2);
        bal.GetRecentlyViewedItems("T3", 3);
        bal.GetRecentlyViewedItems("T3", 2);
        // Product 2 was viewed again after 3, so it comes first, and 5, the product being viewed,
        // is left out.
        Assert.Equal("2 3", Ids(bal.GetRecentlyViewedItems("T3", 5)));
    }

    [Fact]
    public void WishListAndFavourites()
    {
        Assert.Equal(1, bal.SaveWishList(2, "T4", 1));
        // Adding the same product again changes nothing and returns 0.
        Assert.Equal(0, bal.SaveWishList(2, "T4", 1));
        bal.SaveWishList(3, "T4", 1);
        Assert.Equal("2 3", Ids(bal.GetWishListItems("T4")));
        Assert.Equal(1, bal.SaveWishList(3, "T4", 2));
        Assert.Equal("2", Ids(bal.GetFavouriteItems("T4")));
        Assert.Equal(1, bal.RemoveFavouriteItem("2", "T4"));
        Assert.Empty(bal.GetWishListItems("T4"));
    }

    [Fact]
    public void ReviewsPage()
    {
        bal.GetProductReviews(customer, "First", 5, 4, "ASC");
        // The call stores "Second" and then lists, newest first.
        Assert.Equal("Second First", Comments(bal.GetProductReviews(customer, "Second", 5, 2, "DESC")));
        // Empty comments store nothing, so still two reviews.
        Assert.Equal("First Second", Comments(bal.GetProductReviews(customer, "", 5, 0, "ASC")));
    }

    [Fact]
    public void FailureIsLoggedAndReturnsSentinel()
    {
        string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AppLog.txt");
        // The log is deleted first, so the check only sees this run's entries.
        File.Delete(log);
        // Product 9 is not in the catalogue, so the write fails; the call must return the sentinel
        // and log an entry.
        Assert.Equal(-101, bal.SaveWishList(9, "T8", 1));
        Assert.Contains("clsProductsBAL \n\rDate :", File.ReadAllText(log));
    }

    string Page(int size, int start, string sort, string expected)
    {
        int total;
        decimal average;
        Assert.Equal(expected, Comments(provider.GetReviews("3", size, start, sort, out total, out average)));
        return total + " " + average;
    }

    [Fact]
    public void WriteFlagAndPageReviews()
    {
        provider.CreateReview(customer, "Good", 3, 5);
        long poor = provider.CreateReview(customer, "Poor", 3, 1).Value;
        provider.CreateReview(customer, "Fair", 3, 3);
        // Ratings 5, 1 and 3 average 3.00; newest first, a page of two is Fair then Poor.
        Assert.Equal("3 3.00", Page(2, 0, "date", "Fair Poor"));
        Assert.Equal("3 3.00", Page(5, 1, "rating", "Fair Poor"));
        Assert.Equal(1, provider.FlagReview(customer, poor));
        Assert.Equal(0, provider.FlagReview(customer, -1));
        // With Poor flagged: count 2, average (5 + 3) / 2 = 4.00.
        Assert.Equal("2 4.00", Page(5, 0, "rating", "Good Fair"));
    }

    [Fact]
    public void RefreshThenRetrieveRatings()
    {
        provider.CreateReview(customer, "Sharp", 2, 4);
        provider.CreateReview(customer, "Heavy", 2, 3);
        provider.PrepareData(null);
        provider.RetriveData(null);
        // The cache holds the dictionary keyed by product id that RetriveData builds.
        var ratings = (Dictionary<long, Product>)HttpRuntime.Cache["ProductRatings"];
        Assert.Equal(2, ratings[2].ReviewCount);
        // (4 + 3) / 2 = 3.5; product 1 has no reviews and shows a count of 0.
        Assert.Equal(3.5m, ratings[2].AverageRating);
        Assert.Equal(0, ratings[1].ReviewCount);
    }
}
