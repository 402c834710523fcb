/*
 * Models a meter code list as nested serializable collections. The outer list holds entries, and
 * each entry has a status, a status description, extra parameters and a detail list. Each detail
 * gives a meter type, a description and an active flag. The two list types add nothing to List<T>
 * except a name, the [Serializable] mark and an explicit parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class GetMeterCodeList : System.Collections.Generic.List<getMeterCodeList>
    {
        public GetMeterCodeList() { }
    }

    [Serializable]
    public class getMeterCodeList
    {
        /// <summary>
        /// The strings start empty rather than null, so a fresh entry can be read without null
        /// checks until a setter stores null.
        /// </summary>
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        /// <summary>
        /// Null until assigned. Unlike the strings it has no default instance, so readers must
        /// check it before enumerating.
        /// </summary>
        private MeterCodeDetailList _detailList;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public MeterCodeDetailList DetailList
        {
            get { return _detailList; }
            set { _detailList = value; }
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

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }

    [Serializable]
    public class MeterCodeDetailList : System.Collections.Generic.List<meterCodeDetail>
    {
        public MeterCodeDetailList() { }
    }

    [Serializable]
    public class meterCodeDetail
    {
        private string _meterType = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Defaults to false, so a detail built without setting it reads as inactive.
        /// </summary>
        private bool _active;
        private List<KeyValuePair<string, string>> _additionalParameters;

        public string MeterType
        {
            get { return _meterType; }
            set { _meterType = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
}
