/*
 * Describes version details as a serializable record of eight strings plus a list of key and value
 * pairs, with a list type that can hold several such records. Each string field starts empty, and
 * the pair list starts as a new empty list. A fresh record can therefore be read, and its list
 * appended to, without null checks. The properties only read and write their fields.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The collection name differs from its element type's name and adds no members, so it behaves
    /// as a plain List of getESNServiceVersion.
    /// </summary>
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class InternalGetESNServiceVersion : List<getESNServiceVersion>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getESNServiceVersion
    {
        /// <summary>
        /// All eight version strings are free text with no format check, so comparing two versions
        /// means parsing them outside this class.
        /// </summary>
        private string _pipelineVersion = string.Empty;
        public string _PipelineVersion
        {
            get {
                return _pipelineVersion;
            }
            set
            {
                _pipelineVersion = value;
            }
        }
        private string _esnVersion = string.Empty;
        public string _ESNVersion
        {
            get {
                return _esnVersion;
            }
            set
            {
                _esnVersion = value;
            }
        }
        private string _erp = string.Empty;
        public string _ERP
        {
            get
            {
                return _erp;
            }
            set
            {
                _erp = value;
            }
        }
        private string _erpVersion = string.Empty;
        public string _ERPVersion
        {
            get
            {
                return _erpVersion;
            }
            set
            {
                _erpVersion = value;
            }
        }
        private string _erpDatabaseVersion = string.Empty;
        public string _ERPDatabaseVersion
        {
            get
            {
                return _erpDatabaseVersion;
            }
            set
            {
                _erpDatabaseVersion = value;
            }
        }
        private string _osName = string.Empty;
        public string _OSName
        {
            get {
                return _osName;
            }
            set
            {
                _osName = value;
            }
        }
        private string _osVersion = string.Empty;
        public string _OSVersion
        {
            get
            {
                return _osVersion;
            }
            set
            {
                _osVersion = value;
            }
        }
        private string _sqlVersion = string.Empty;
        public string _SQLVersion
        {
            get
            {
                return _sqlVersion;
            }
            set
            {
                _sqlVersion = value;
            }
        }
        /// <summary>
        /// A new list is created for each instance, so two records share a list only if a caller
        /// assigns the same list to both. The setter stores the reference it is given without
        /// copying it. As a list rather than a dictionary, it keeps insertion order and allows the
        /// same key more than once; assigning null replaces the default, and later reads return
        /// null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return _additionalParameters;
            }
            set
            {
                _additionalParameters = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
