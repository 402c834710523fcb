/*
 * Defines serializable data holders for a customer service summary: an outer list of summary
 * records, each pointing to a list of customer call-count rows, a list of individual calls, status
 * text and an optional key/value list. All properties read and write their backing fields
 * directly, with no checks. Unlike the dashboard types, the summary record does not create its two
 * nested lists, so both start null and must be assigned before items can be added through them.
 * Strings default to string.Empty and counts to zero.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to List&lt;talviVexGetCustomerServiceSummary2&gt;; order is kept, and
    /// duplicates and nulls are allowed.
    /// </summary>
    [Serializable]
    public class TALVIVEXGetCustomerServiceSummary2 : List<talviVexGetCustomerServiceSummary2>
    {

    }

    /// <summary>
    /// One summary record, linking customer call counts to the calls themselves.
    /// </summary>
    [Serializable]
    public class talviVexGetCustomerServiceSummary2
    {
        /// <summary>
        /// Not initialized, so CustomerInfo returns null on a new record; calling Add on it before
        /// assigning a list throws NullReferenceException.
        /// </summary>
        private ECIDHDGCSS2CustomerInfoArray _customerInfo;
      
        /// <summary>
        /// Exposed under the property name ServiceCalls rather than a name matching the field. It
        /// is also null until assigned.
        /// </summary>
        private ECIDHDGCSS2Calls _calls;

        private List<KeyValuePair<string, string>> _additionalParameters;

        public ECIDHDGCSS2CustomerInfoArray CustomerInfo
        {
            get
            {
                return _customerInfo;
            }
            set
            {
                _customerInfo = value;
            }
        }

        /// <summary>
        /// The setter stores the given list reference itself, so later changes made through the
        /// caller's reference appear here too.
        /// </summary>
        public ECIDHDGCSS2Calls ServiceCalls
        {
            get
            {
                return _calls;
            }
            set
            {
                _calls = value;
            }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Starts as string.Empty so an unset status reads as empty text; StatusDescription below
        /// behaves the same way.
        /// </summary>
        private string _status = string.Empty;

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        private string _statusDescription = string.Empty;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }


    }

    /// <summary>
    /// A plain List&lt;privilixDGDGCSS2CustomerInfo&gt; with no added behavior.
    /// </summary>
    [Serializable]
    public class ECIDHDGCSS2CustomerInfoArray : List<privilixDGDGCSS2CustomerInfo>
    {

    }

    /// <summary>
    /// One row of open-call counts, all int fields starting at 0. As in the dashboard customer row,
    /// the total and the age and hour buckets are stored independently, and no sum is checked or
    /// derived.
    /// </summary>
    [Serializable]
    public class privilixDGDGCSS2CustomerInfo
    {
        private int _TotalOpenCalls;

        private int _OpenCallsUnder31;

        private int _OpenCallsOver30;

        private int _OpenCallsOver60;

        private int _OpenCallsOver90;

        private int _OpenCallsOver120;

        /// <summary>
        /// The hour-bucket fields use a lower-case prefix while the fields above use an upper-case
        /// one; the properties expose both sets the same way.
        /// </summary>
        private int _openCallsUnder1Hour;

        private int _openCallsUnder2Hours;

        private int _openCallsUnder3Hours;

        private int _openCallsUnder4Hours;

        private int _openCallsOver4Hours;

        private List<KeyValuePair<string, string>> _additionalParameters;
        
        public int TotalOpenCalls
        {
            get { return _TotalOpenCalls; }
            set { _TotalOpenCalls = value; }
        }

        public int OpenCallsUnder31
        {
            get { return _OpenCallsUnder31; }
            set { _OpenCallsUnder31 = value; }
        }

        public int OpenCallsOver30
        {
            get { return _OpenCallsOver30; }
            set { _OpenCallsOver30 = value; }
        }

        public int OpenCallsOver60
        {
            get { return _OpenCallsOver60; }
            set { _OpenCallsOver60 = value; }
        }

        public int OpenCallsOver90
        {
            get { return _OpenCallsOver90; }
            set { _OpenCallsOver90 = value; }
        }

        public int OpenCallsOver120
        {
            get { return _OpenCallsOver120; }
            set { _OpenCallsOver120 = value; }
        }

        public int OpenCallsUnder1Hour
        {
            get { return _openCallsUnder1Hour; }
            set { _openCallsUnder1Hour = value; }
        }


        public int OpenCallsUnder2Hours
        {
            get { return _openCallsUnder2Hours; }
            set { _openCallsUnder2Hours = value; }
        }


        public int OpenCallsUnder3Hours
        {
            get { return _openCallsUnder3Hours; }
            set { _openCallsUnder3Hours = value; }
        }


        public int OpenCallsUnder4Hours
        {
            get { return _openCallsUnder4Hours; }
            set { _openCallsUnder4Hours = value; }
        }

        public int OpenCallsOver4Hours
        {
            get { return _openCallsOver4Hours; }
            set { _openCallsOver4Hours = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    /// <summary>
    /// A plain List&lt;privilixDHDGCSS2Call&gt; with no added behavior.
    /// </summary>
    [Serializable]
    public class ECIDHDGCSS2Calls : List<privilixDHDGCSS2Call>
    {

    }

    /// <summary>
    /// One call entry. Each field is a string that starts as string.Empty, except
    /// AdditionalParameters, which starts null.
    /// </summary>
    [Serializable]
    public class privilixDHDGCSS2Call
    {

        private List<KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Public as well as exposed through CallNumber, so code may write either one; both reach
        /// the same storage.
        /// </summary>
        public string _callNumber = string.Empty;

        public string CallNumber
        {
            get { return _callNumber; }
            set { _callNumber = value; }
        }

        private string _title = string.Empty;

        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _status = string.Empty;

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        private string _OnHoldDescription = string.Empty;

        public string OnHoldDescription
        {
            get { return _OnHoldDescription; }
            set { _OnHoldDescription = value; }
        }

        private string _Type = string.Empty;

        public string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// Held as text, as is ExpirationDate below, so no date parsing or ordering check happens
        /// here; an ExpirationDate earlier than StartDate is stored as given.
        /// </summary>
        private string _StartDate = string.Empty;

        public string StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; }
        }

        private string _ExpirationDate = string.Empty;

        public string ExpirationDate
        {
            get { return _ExpirationDate; }
            set { _ExpirationDate = value; }
        }

        /// <summary>
        /// Also text, so any ordering of priorities is left to whatever reads the value.
        /// </summary>
        private string _Priority = string.Empty;

        public string Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }

        private string _AssignedTo = string.Empty;

        public string AssignedTo
        {
            get { return _AssignedTo; }
            set { _AssignedTo = value; }
        }

        private string _CallerName = string.Empty;

        public string CallerName
        {
            get { return _CallerName; }
            set { _CallerName = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }
}
