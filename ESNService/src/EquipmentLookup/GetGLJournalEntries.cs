/*
 * Defines the serializable result shape for a GL journal entries lookup. GetGLJournalEntries is a
 * list of getGLJournalEntries results, and each result carries a GLJournalEntriesArray of
 * glJournalEntry items, a Status, a StatusDescription and an optional list of extra key/value
 * pairs. The types only hold data: nothing here reads, fills or validates them, so setting and
 * interpreting the status is up to callers.
 */
#pragma warning disable 1591

namespace EquipmentLookup
{

    [System.Serializable()]
    public class GetGLJournalEntries : System.Collections.Generic.List<getGLJournalEntries>
    {
        public GetGLJournalEntries() { }
    }

    [System.Serializable()]
    public class getGLJournalEntries
    {
        /// <summary>
        /// Starts as an empty list, so a new result can be enumerated or appended to without a null
        /// check. Assigning null through the setter removes that guarantee.
        /// </summary>
        private GLJournalEntriesArray glJournalEntryArray = new GLJournalEntriesArray();
        private string status = string.Empty;
        private string statusDescription = string.Empty;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public GLJournalEntriesArray GLJournalEntryArray
        {
            get
            {
                return this.glJournalEntryArray;
            }
            set
            {
                this.glJournalEntryArray = value;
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

    [System.Serializable()]
    public class GLJournalEntriesArray : System.Collections.Generic.List<glJournalEntry>
    {
        public GLJournalEntriesArray() { }
    }
}

#pragma warning restore 1591
