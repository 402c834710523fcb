/*
 * Holds one result entry for adding materials to a service call: the call number, a status pair
 * and a per-item result list.
 */
using System;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class addMaterialsToServiceCall
    {
        /// <summary>
        /// Starts as an empty list, so callers can add item results without creating it first; the
        /// setter can still replace it with null.
        /// </summary>
        private PRIVILIXAddMaterialItemsArray materialItemsArray = new PRIVILIXAddMaterialItemsArray();
        private string callNumber = string.Empty;
        private string status = string.Empty;
        private string statusDescription = string.Empty;

        public PRIVILIXAddMaterialItemsArray MaterialItemsArray { get { return materialItemsArray; } set { materialItemsArray = value; } }
        public string CallNumber { get { return callNumber; } set { callNumber = value; } }
        public string Status { get { return status; } set { status = value; } }
        public string StatusDescription { get { return statusDescription; } set { statusDescription = value; } }
    }
}
