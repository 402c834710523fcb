/*
 * Result shape for a meter-due query, nested four levels deep. Each result holds a status and a
 * customer list, each customer holds its equipment, and each piece of equipment holds its meters
 * with the last reading and the due date. Each level is a [Serializable] class holding a
 * [Serializable] List subclass of the next level. The child lists are created empty by field
 * initializers, so callers can add to them at once on a new object. Every AdditionalParameters
 * list starts null and must be created before use.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region GetMeterDueList2
    /// <summary>
    /// Adds no members, so it behaves exactly as List&lt;getMeterDueList2&gt; under its own type
    /// name.
    /// </summary>
    [Serializable]
    public class GetMeterDueList2 : List<getMeterDueList2>
    {
    }
    [Serializable]
    public class getMeterDueList2
    {
        /// <summary>
        /// Created empty, so on an object built with new, a result with no customers reads as an
        /// empty list rather than null.
        /// </summary>
        private MDL2_CustomerList _customerList = new MDL2_CustomerList();
        private string _Status = string.Empty;
        private string _StatusDescription = string.Empty;
        /// <summary>
        /// Left null until assigned; test for null before adding pairs.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public MDL2_CustomerList CustomerList
        {
            get { return _customerList; }
            set { _customerList = value; }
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
    public class MDL2_CustomerList : List<MDL2_Customer>
    {
    }
    [Serializable]
    public class MDL2_Customer
    {
        private string _number = string.Empty;
        private string _name = string.Empty;
        /// <summary>
        /// Each customer owns its own equipment list. The setter replaces that list outright and
        /// accepts null.
        /// </summary>
        private MDL2_EquipmentList _equipmentList = new MDL2_EquipmentList();
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string Number
        {
            get { return _number; }
            set { _number = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public MDL2_EquipmentList EquipmentList
        {
            get { return _equipmentList; }
            set { _equipmentList = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    [Serializable]
    public class MDL2_EquipmentList : List<MDL2_Equipment>
    {
    }
    /// <summary>
    /// One asset under a customer. It can be identified by asset, auxiliary or serial ID, and it
    /// holds the meters read on it.
    /// </summary>
    [Serializable]
    public class MDL2_Equipment
    {
        private string _assetID = string.Empty;
        private string _make = string.Empty;
        private string _model = string.Empty;
        private string _auxiliaryID = string.Empty;
        private string _serialNumber = string.Empty;
        private MDL2_MeterList _meterList = new MDL2_MeterList();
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
        public MDL2_MeterList MeterList
        {
            get { return _meterList; }
            set { _meterList = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    [Serializable]
    public class MDL2_MeterList : List<MDL2_Meter>
    {
    }
    /// <summary>
    /// State of one meter: its code and description, the last reading with its date, and when the
    /// next reading is due.
    /// </summary>
    [Serializable]
    public class MDL2_Meter
    {
        private string _meterCode = string.Empty;
        private string _meterDescription = string.Empty;
        /// <summary>
        /// 0 is also a valid reading, so this default alone can't show that a meter was never read.
        /// </summary>
        private double _previousMeterRead = 0;
        /// <summary>
        /// DateTime.MinValue stands for "no date" until a value is set; compare against it before
        /// formatting or subtracting dates.
        /// </summary>
        private DateTime _previousMeterDate = DateTime.MinValue;
        /// <summary>
        /// Same MinValue default as the previous read date.
        /// </summary>
        private DateTime _meterDueDate = DateTime.MinValue;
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
        public double PreviousMeterRead
        {
            get { return _previousMeterRead; }
            set { _previousMeterRead = value; }
        }
        public DateTime PreviousMeterDate
        {
            get { return _previousMeterDate; }
            set { _previousMeterDate = value; }
        }
        public DateTime MeterDueDate
        {
            get { return _meterDueDate; }
            set { _meterDueDate = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion
}
