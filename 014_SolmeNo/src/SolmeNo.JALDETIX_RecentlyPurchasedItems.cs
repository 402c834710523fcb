using System.Collections.Generic;

namespace SolmeNo
{
    /// <summary>
    /// A named list type, so it can be used as its own property type in the result below.
    /// </summary>
    public class JALDETIX_RecentlyPurchasedItems : List<JALDETIX_RecentlyPurchasedItem>
    {
        public JALDETIX_RecentlyPurchasedItems()
        {
        }
    }
}
