/*
 * Defines serializable data holders for an asset detail result: an outer list of asset records,
 * each with identifying strings, a list of meter readings, a list of contracts, status text and an
 * optional key/value list. The meter and contract lists are created empty with each record, so
 * readings and contracts can be added at once. All properties are direct field reads and writes
 * without validation.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Adds nothing to List&lt;getAssetDetail&gt;; order is kept, and duplicates and nulls are
    /// accepted.
    /// </summary>
    [Serializable]
    public class GetAssetDetail : List<getAssetDetail>
    {

    }

    /// <summary>
    /// One asset record. Its identifier and ownership fields are strings that start as
    /// string.Empty.
    /// </summary>
    [Serializable]
    public class getAssetDetail
    {
        private string _assetID = string.Empty;

        private string _make = string.Empty;

        private string _model = string.Empty;

        private string _auxiliaryID = string.Empty;

        private string _serialNumber = string.Empty;

        /// <summary>
        /// Stored as free text, so no address format is checked.
        /// </summary>
        private string _MACAddress = string.Empty;

        private string _customerNumber = string.Empty;

        private string _technicianNumber = string.Empty;

        /// <summary>
        /// Created here, as is the contract list below, so MeterList and ContractList return empty
        /// lists on a new record rather than null.
        /// </summary>
        private GAD_MeterList _meterList = new GAD_MeterList();

        private GAD_ContractList _contractList = new GAD_ContractList();

        private string _Status = string.Empty;

        private string _StatusDescription = string.Empty;

        /// <summary>
        /// The only collection on this record that starts null.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string AssetID
        {
            get { return _assetID; }
            set { _assetID = value; }
        }

        public string Make
        {
            get { return _make; }
            set { _make = value; }
        }

        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public string AuxiliaryID
        {
            get { return _auxiliaryID; }
            set { _auxiliaryID = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public string MACAddress
        {
            get { return _MACAddress; }
            set { _MACAddress = value; }
        }

        public string CustomerNumber
        {
            get { return _customerNumber; }
            set { _customerNumber = value; }
        }

        public string TechnicianNumber
        {
            get { return _technicianNumber; }
            set { _technicianNumber = value; }
        }

        public GAD_MeterList MeterList
        {
            get { return _meterList; }
            set { _meterList = value; }
        }

        public GAD_ContractList ContractList
        {
            get { return _contractList; }
            set { _contractList = value; }
        }

        public string Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        public string StatusDescription
        {
            get { return _StatusDescription; }
            set { _StatusDescription = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    [Serializable]
    public class GAD_MeterList : List<GAD_MeterInfo>
    {

    }

    /// <summary>
    /// One meter reading row. MeterRead is a double starting at 0.0, and MeterDate starts at
    /// DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class GAD_MeterInfo
    {
        private string _meterCode = string.Empty;

        private string _meterDescription = string.Empty;

        /// <summary>
        /// A reading of 0.0 cannot be told apart from a reading that was never set.
        /// </summary>
        private double _meterRead;

        /// <summary>
        /// DateTime.MinValue is the same value a DateTime field gets by default, so an unset date
        /// reads as 0001-01-01.
        /// </summary>
        private DateTime _meterDate = DateTime.MinValue;

        private string _meterReadComment = string.Empty;

        private List<KeyValuePair<string, string>> _additionalParameters;

        public string MeterCode
        {
            get { return _meterCode; }
            set { _meterCode = value; }
        }


        public string MeterDescription
        {
            get { return _meterDescription; }
            set { _meterDescription = value; }
        }


        public double MeterRead
        {
            get { return _meterRead; }
            set { _meterRead = value; }
        }


        public DateTime MeterDate
        {
            get { return _meterDate; }
            set { _meterDate = value; }
        }

        public string MeterReadComment
        {
            get { return _meterReadComment; }
            set { _meterReadComment = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    [Serializable]
    public class GAD_ContractList : List<GAD_ContractInfo>
    {

    }

    /// <summary>
    /// One contract entry: number and type strings that start empty, plus an AdditionalParameters
    /// list that starts null.
    /// </summary>
    [Serializable]
    public class GAD_ContractInfo
    {
        private string _contractNumber = string.Empty;

        private string _contractType = string.Empty;


        private List<KeyValuePair<string, string>> _additionalParameters;

        public string ContractNumber
        {
            get { return _contractNumber; }
            set { _contractNumber = value; }
        }

        public string ContractType
        {
            get { return _contractType; }
            set { _contractType = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

}
