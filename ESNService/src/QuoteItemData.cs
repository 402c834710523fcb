/*
 * Data contract for one quote line; only fields marked DataMember are serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace PriviLix.GARBERO.ESNService
{
    [DataContract]
    public class QuoteItemData
    {
        #region Local Variables
        [DataMember] public string itemId;
        [DataMember] public decimal orderQuantity;
        [DataMember] public string location;
        [DataMember] public string productTaxExempt;
        [DataMember] public string lineItemNotes;
        /// <summary>
        /// Has no initializer, so it stays null unless a caller or sender supplies pairs.
        /// </summary>
        [DataMember] public List<KeyValuePair<string, string>> aAdditionalParameters;
        #endregion
    }
}
