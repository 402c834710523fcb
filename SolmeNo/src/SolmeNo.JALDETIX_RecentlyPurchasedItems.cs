/*
 * A named list of ESN_RecentlyPurchasedItem with an empty constructor, so it behaves exactly like
 * List.
 */
using System.Collections.Generic;

namespace SolmeNo
{
    public class ESN_RecentlyPurchasedItems : List<ESN_RecentlyPurchasedItem>
    {
        public ESN_RecentlyPurchasedItems()
        {
        }
    }
}
