/*
 * Business-layer layer over the product data layer: each public method passes its arguments to one
 * method of an IProductsInterface implementation and returns that result unchanged. Most methods
 * catch any exception, write it to AppLog with this instance's creation timestamp and class type,
 * and then return a sentinel (null, 0 or -101) instead of throwing. Callers must therefore test
 * for these values. The data-layer object and the timestamp are set once in the constructor and
 * shared by every call on the instance.
 */
using System;
using System.Collections.Generic;
using App.Interface;
using App.BO;
using App.Common;
using App.DAL;

namespace App.BAL
{
    public class clsProductsBAL
    {

        /// <summary>
        /// Concrete data-layer instance created along with this object; the constructor assigns it
        /// to objDAL, so both fields refer to the same object.
        /// </summary>
        clsProductsDAL objProductsDAL = new clsProductsDAL();
        /// <summary>
        /// Every lookup goes through this interface reference, which the constructor sets, so it is
        /// non-null in any method called on a constructed instance.
        /// </summary>
        IProductsInterface objDAL;
        /// <summary>
        /// Current-culture text of the local time when this instance was built; every log entry
        /// from the instance reuses it, so a logged date shows creation time, not when the error
        /// occurred.
        /// </summary>
        string USDate;
        #region Constructor

        public clsProductsBAL() {
            USDate = DateTime.Now.ToString();
            objDAL = objProductsDAL;
        }

        #endregion
        public BO.Items GetItems()
        {
            try
            {
                return objDAL.GetItems();
            }
            catch (Exception oex)
            {
                // Log header: characters 10 and 13 separate the date line and the "Error : "
                // label, and AppLog also receives the exception and this class's type.
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
          AppLog.LogMessageType.Error, oex,this.GetType());
                // Null means the call failed and was logged, but a caller cannot tell it apart
                // from a data layer that itself returned null.
                return null;
            }
        }
        /// <summary>
        /// No try/catch here, unlike the neighbouring methods: a data-layer exception reaches the
        /// caller and nothing is logged.
        /// </summary>
        public List<Product> GetProducts(string SearchCondition)
        {
            return objDAL.GetProducts(SearchCondition);
        }
        public long GetParentProduct(long ProductId)
        {
            try
            {
                return objDAL.GetParentProduct(ProductId);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
          AppLog.LogMessageType.Error, oex, this.GetType());
                // 0 is the failure value, so a caller cannot tell a caught exception from a
                // data-layer answer of 0.
                return 0;
            }
        }
        /// <summary>
        /// Overload chosen by argument type: a long id selects this single-product lookup, while a
        /// string selects the search list above.
        /// </summary>
        public Product GetProducts(long ProductId)
        {
            try
            {
                return objDAL.GetProducts(ProductId);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
          AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }
        public int SaveWishList(long ProductId, string CustomerID, int OperationType)
        {
            try
            {
                return objDAL.SaveWishList(ProductId, CustomerID, OperationType);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
          AppLog.LogMessageType.Error, oex, this.GetType());
                // -101 signals a caught exception; any other value comes straight from the data
                // layer.
                return -101;
            }
        }

        public List<Product> GetWishListItems(string CustomerID)
        {
            try
            {
                return objDAL.GetWishListItems(CustomerID);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }
        #region Companion Products

        public List<UmbrellaSubProduct> GetUmbrellProducts(long ProductId)
        {
            try
            {
                return objDAL.GetUmbrellProducts(ProductId);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }



        
        public SubProductList GetSubProductDetails(long ProductId)
        {
            try
            {
                return objDAL.GetSubProductDetails(ProductId);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }

        #endregion

        #region VBA


        
        /// <summary>
        /// Takes an int id, unlike the long ids of the other lookups, so a caller holding a long
        /// must narrow it first.
        /// </summary>
        public List<Product> GetRelatedItems(int productid)
        {
            try
            {
                return objDAL.GetRelatedItems(productid);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }

        
        public List<FavouriteProduct> GetFavouriteItems(string masterid)
        {
            try
            {
                return objDAL.GetFavouriteItems(masterid);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }
        

        public List<LastViewedProduct> GetRecentlyViewedItems(string masterid, int productid)
        {
            try
            {
                return objDAL.GetRecentlyViewedItems(masterid, productid);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }

        #endregion


        /// <summary>
        /// All five arguments pass through unchanged; nothing here checks starRating's range, the
        /// identity or SortDirection.
        /// </summary>
        public List<PWCReview> GetProductReviews(Identity identity, string comments, int productId, short starRating, string SortDirection)
        {
            try
            {
                return objDAL.GetProductReviews(identity, comments, productId, starRating,SortDirection);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }

        public ShareProduct GetProductDetails(long ProductId)
        {
            try
            {
                return objDAL.GetProductDetails(ProductId);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return null;
            }
        }

        /// <summary>
        /// Returns -101 on a caught exception, the same value as SaveWishList, so callers of both
        /// can test for one value.
        /// </summary>
        public int RemoveFavouriteItem(string productid, string CustomerID)
        {
            try
            {
                return objDAL.RemoveFavouriteItem(productid, CustomerID);
            }
            catch (Exception oex)
            {
                AppLog.Write("" + Convert.ToChar(10) + Convert.ToChar(13) + "Date :" + USDate + Convert.ToChar(10) + Convert.ToChar(13) + "Error : ",
         AppLog.LogMessageType.Error, oex, this.GetType());
                return -101;
            }
        }
    }
}
