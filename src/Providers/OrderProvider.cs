/*
 * Business-layer entry point for orders, carts, shipping, tax and ship-via codes. Each forwarding
 * method creates a fresh App.DAL.Providers.OrderProvider for the single call and returns its
 * result, so this class keeps no state between calls. The only logic here is choosing a data-layer
 * method by an anonymity flag and turning ship-via code records into AppCode objects. Several
 * results are typed object, so callers must know the runtime type the data layer returns.
 */
using System;
using System.Collections.Generic;
using App.BO;
using App.DAL.Providers;
using App.Common;
using App.DAL;

namespace App.BAL.Providers
{
    /// <summary>
    /// Defines all Order Related Information
    /// </summary>
    public class OrderProvider
    {
        /// <summary>
        /// Method to Create an Order
        /// </summary>
        /// <param name="o">Order</param>
        public object CreateOrder(Order o)
        {
            // The full name is required because this class shares its name with the data-layer
            // OrderProvider; inside App.BAL.Providers an unqualified OrderProvider resolves to
            // this class.
            return new App.DAL.Providers.OrderProvider().CreateOrder(o);
        }
        /// <summary>
        /// Method to Get Shipping and Tax Information for Cart
        /// </summary>
        /// <param name="a">Customer Address</param>
        public object GetShippingAndTaxForCart(Address a)
        {
            return new App.DAL.Providers.OrderProvider().GetShippingAndTaxForCart(a);
        }
        /// <summary>
        /// Method to Get Featured Product
        /// </summary>
        public object GetFeaturedProduct()
        {
            return new App.DAL.Providers.OrderProvider().GetFeaturedProduct();
        }
        public List<Cart> GetShoppingCart()
        {
            return new App.DAL.Providers.OrderProvider().GetShoppingCart();
        }
        public object GetCountries()
        {
            return new App.DAL.Providers.OrderProvider().GetCountries();

        }
        public object GetStates(string countrycode)
        {
            return null;
        }

        /// <summary>
        /// qty defaults to 1, so AddItemToCart(p) adds one unit, and an int second argument selects
        /// this overload rather than the ship-via one below.
        /// </summary>
        public ShoppingCartOperationResult AddItemToCart(Product p, int qty = 1)
        {
            return new App.DAL.Providers.OrderProvider().AddItemToCart(p, qty);
        }
        public ShoppingCartOperationResult AddItemToCart(Product p, string shipviacode, int qty = 1)
        {
            return new App.DAL.Providers.OrderProvider().AddItemToCart(p, shipviacode, qty);
        }
        public ShoppingCartOperationResult RemoveCartItems(string ID, long PID, bool IsAnonymous)
        {
            // The plural BAL name forwards to the data layer's singular RemoveCartItem with the
            // same three arguments.
            return  new App.DAL.Providers.OrderProvider().RemoveCartItem(ID, PID,IsAnonymous); 
        }
        /// <summary>
        /// Method to Remove Cart Items
        /// </summary>
        /// <param name="masterCustomerId">Customer Master ID</param>
        public ShoppingCartOperationResult RemoveExistingShoppingCartItemsForCurrentUser(string masterCustomerId, bool IsAnonymous=false)
        {
            // IsAnonymous picks the data-layer method: false, the default, calls the
            // ForCurrentUser variant, and true calls the anonymous variant, both with the same id.
            if (!IsAnonymous) return  new App.DAL.Providers.OrderProvider().RemoveExistingShoppingCartItemsForCurrentUser(masterCustomerId);
            else return  new App.DAL.Providers.OrderProvider().RemoveExistingShoppingCartItemsForAnnoymiousCurrentUser(masterCustomerId);
        }

        /// <summary>
        /// itemIds is passed on as given, including null when omitted; what null means is decided
        /// by the data layer.
        /// </summary>
        public ShoppingCartOperationResult RemoveShoppingCartItems(List<long> itemIds = null, bool isAnonymous =false)
        {
            return new App.DAL.Providers.OrderProvider().RemoveShoppingCartItems(itemIds,isAnonymous);
        }
        /// <summary>
        /// Method to Get ShipViaCodes
        /// </summary>
        public List<AppCode> GetShipViaCodes(long addressId,bool qualifiedForFreeShipping, string orgId, string orgUnitId)
        {

            // Copies each record's Code and Description into a new AppCode. A null result from the
            // data layer yields an empty list, so this method never returns null. For example, two
            // records in give two AppCode entries in the same order.
            List<AppCode> shipviacodes = new List<AppCode>();

            var codes = new App.DAL.Providers.OrderProvider().GetShipViaCodesForOrderCheckout(addressId, qualifiedForFreeShipping, orgId, orgUnitId);

            if (codes != null)
            {
                foreach (var item in codes)
                {
                    shipviacodes.Add(new AppCode() { Code = item.Code, Description = item.Description });
                }
            }
            return shipviacodes;
        }

        /// <summary>
        /// Parameterless overload: same copying, but it calls the data layer's overload that takes
        /// no address or organisation arguments.
        /// </summary>
        public List<AppCode> GetShipViaCodes()
        {

            List<AppCode> shipviacodes = new List<AppCode>();

            var codes = new App.DAL.Providers.OrderProvider().GetShipViaCodesForOrderCheckout();

            if (codes != null)
            {
                foreach (var item in codes)
                {
                    shipviacodes.Add(new AppCode() { Code = item.Code, Description = item.Description });
                }
            }
            return shipviacodes;
        }

        public ComposeDetails ProductComposeFileds(string Group, string TemplateName)
        {
            return null;
        }

        public CompositionResponse PreviewUrl(string GroupName, string TemplateName, string Data, int PageNumber)
        {
            return null;
        }
        /// <summary>
        /// Method to Calcualte Tax Amount
        /// </summary>
        /// <param name="ShopviaCode">Method code</param>
        public object GetTaxAmount(string ShopviaCode)
        {
            // ShopviaCode is passed unchanged, and the result is whatever the data layer returns,
            // typed as object.
            return new App.DAL.Providers.OrderProvider().GetTaxAmount(ShopviaCode);
        }


        public string GetPageURL(int CompositionID, int PageOrChunkNumber)
        {
            return null;
        }

        public List<OrderSummary> GetOrderHistroy(string MasterCustomerID, int pageno, int pagesize)
        {
            return null;
        }

        public List<OrderSummary> GetSearchedOrderHistroy(string searchWord, string searchType, string MasterCustomerID, int pageno, int pagesize)
        {
            return null;
        }

        public List<OrderSummary> GetOrderReOrder(string ordernumber, string searchType, string MasterCustomerID, int pageno, int pagesize)
        {
            return null;
        }

        public List<OrderSummary> GetSearchedOrderHistroyByDates(string startDate, string endDate, string MasterCustomerID, int pageno, int pagesize)
        {
            return null;
        }

        public List<ECDFileInfo> GetOrderedECDFileLinks(string masterCustomerId)
        {
            return null;
        }

        public byte[] DownLoadFile(string filename, string prodid, string fileid, string ordernumber, string orderlinenumber)
        {
            return null;
        }

        public OrderSummary GetOrderSummary(string ordernumber, DateTime? orderdate, string masterCustomerId)
        {
            return null;
        }

        public TaxAndShippingResult ApplyCouponforOrder(string coupon, string action)
        {
            return null;
        }

    }
}
