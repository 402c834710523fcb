/*
 * Plain data row for an item: unit, description, category, price, status flags, the latest order
 * and shipment dates, and shipped quantities over one, three and six months.
 */
using System;
using DG.DB;
using SolmeNo.Resources;

namespace SolmeNo
{
    public class EquipmentRelatedItem
    {
        public string Item;
        public string UM;

        public string ItemDescription;
        public string ItemCategory;
        public string ItemCategoryDescription;
        public currency Price;

        public bool Allowed;
        public bool WebEnabled;
        public bool Active;

        /// <summary>
        /// Nullable, so a missing order or shipment is represented as null rather than as a
        /// placeholder date.
        /// </summary>
        public DateTime ? LastOrdered;
        public DateTime ? LastShipped;
        public DateTime ? MostRecentOpenOrdered;

        public int QuanityShippedLast1Month;
        public int QuanityShippedLast3Months;
        public int QuanityShippedLast6Months;


    }
}
