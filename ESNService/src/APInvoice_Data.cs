/*
 * Holds an insert result as plain data: status and description, record count, voucher number and
 * extra key/value pairs. The list type adds no members; it only names a serializable collection of
 * these results.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class APInvoiceInsert : List<APInvoiceResponse>
    {
    }

    [Serializable()]
    public class APInvoiceResponse
    {
        /// <summary>
        /// Empty rather than null by default, as is the description below.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until set; a list of pairs, unlike a dictionary, allows repeated keys.
        /// </summary>
        List<KeyValuePair<string, string>> _additionalparameters;
        private int _recordCount;
        private string _voucherNumber;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }
        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { _voucherNumber = value; }
        }
    }
}
