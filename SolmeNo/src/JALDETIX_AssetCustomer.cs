/*
 * Carries a single customer number for an asset, with no behavior.
 */
using DG.DB;

namespace SolmeNo
{
    public class ESN_AssetCustomer
    {
        public string CustomerNumber;
    }
}
