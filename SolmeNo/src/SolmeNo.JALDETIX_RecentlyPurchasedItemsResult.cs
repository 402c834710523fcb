using System.Collections.Generic;

namespace SolmeNo
{
    public class ESN_RecentlyPurchasedItemsResult
    {
        #region Properties

        /// <summary>
        /// List of Products
        /// </summary>
        public ESN_RecentlyPurchasedItems Products { get; set; }

        /// <summary>
        /// Total Products Found in the Database
        /// </summary>
        public int Count { get; set; }

        #endregion
    }
}
