/*
 * Defines the serializable result shape for saving a vendor. SaveVendor is a list of saveVendor
 * entries, each carrying a VendorNumber, a Status, a StatusDescription and an optional list of
 * extra key/value pairs. The types only store what callers assign.
 */
#pragma warning disable 1591

namespace EquipmentLookup
{

    [System.Serializable()]
    public class SaveVendor : System.Collections.Generic.List<saveVendor>
    {
        public SaveVendor() { }
    }

    [System.Serializable()]
    public class saveVendor
    {
        /// <summary>
        /// None of these fields has an initializer, so every property returns null until set. By
        /// contrast, getGLJournalEntries starts its status strings as empty, so code that handles
        /// both results must check for both null and empty.
        /// </summary>
        private string vendorNumber;
        private string status;
        private string statusDescription;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public string VendorNumber
        {
            get
            {
                return this.vendorNumber;
            }
            set
            {
                this.vendorNumber = value;
            }
        }

        public string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                this.status = value;
            }
        }

        public string StatusDescription
        {
            get
            {
                return this.statusDescription;
            }
            set
            {
                this.statusDescription = value;
            }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }
}

#pragma warning restore 1591
