using System;
using System.Collections.Generic;

namespace SolmeNo
{
    public class ESN_RecentlyPurchasedItem
    {
        /// <summary>
        /// Stock Keeping Unit
        /// </summary>
        public string SKU { get; set; }

        /// <summary>
        /// Last Quantity Ordered
        /// </summary>
        public decimal LastQtyOrdered { get; set; }

        /// <summary>
        /// Date of Last Order
        /// </summary>
        public DateTime LastOrderedDate { get; set; }

        /// <summary>
        /// Part Number
        /// </summary>
        public string Part { get; set; }

        /// <summary>
        /// Total Quantity Order
        /// </summary>
        public decimal TotalQtyOrdered { get; set; }

        /// <summary>
        /// Supplier
        /// </summary>
        public string Supplier { get; set; }

        /// <summary>
        /// Amount of Times Ordered
        /// </summary>
        public int TimesOrdered { get; set; }

        /// <summary>
        /// Unit Of Measure
        /// </summary>
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Used for Extra Parameters and their values as determined by the client
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters { get; set; }


    }
}
