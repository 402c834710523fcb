/*
 * Holds a time stamp and a list of full equipment records. Each record gathers identifiers, site
 * address and hours, contacts, warranty and preventive-maintenance settings, status codes, model
 * and make, metering flags, network addresses, custom properties and its own meter list. The outer
 * list works like the other detail lists: it is created lazily, copied out as a typed array and
 * dropped to null when cleared.
 */
using System;
using System.Collections;

namespace SolmeNo
{
    public class pipEquipmentListAllData
    {
        public string TimeStamp;
        private ArrayList _details;
        #region methods
        public void clearDetails()
        {
            if (null != _details)
                _details.Clear();
            _details = null;
        }

        /// <summary>
        /// ArrayList.Add returns the index where the record landed, for example 0 for the first
        /// record after clearDetails and 1 for the next.
        /// </summary>
        public Int32 addDetail(pipEquipmentData dt)
        {
            if (null == _details)
                _details = new ArrayList();
            return _details.Add(dt);
        }
        #endregion methods

        #region accessors
        public pipEquipmentData[] Details
        {
            get
            {
                // The cast to the typed array holds because only addDetail and the setter put
                // items in the private list, and both accept only pipEquipmentData.
                if (_details != null)
                    return (pipEquipmentData[])_details.ToArray(typeof(pipEquipmentData));
                else
                    return null;
            }
            set
            {
                // Earlier records are dropped before copying, so the setter replaces rather than
                // appends; a null value leaves the getter returning null.
                clearDetails();
                if (null != value)
                {
                    _details = new ArrayList();
                    foreach (pipEquipmentData dt in value)
                        _details.Add(dt);
                }
            }

        }
        #endregion
    }



    public class pipEquipmentData
    {
    
        public PIPTypes.eaCodeType EquipmentNumber;
        public PIPTypes.eaCodeType ItemNumber;
        public PIPTypes.String_ex SerialNumber;
        public PIPTypes.eaCodeType CustomerNumber;
        public PIPTypes.eaCodeType BillToNumber;
        public PIPTypes.eaCodeType BillCode;
        public PIPTypes.Int_ex ResponseTime;
        public PIPTypes.eaCodeType LocationNumber;
        public PIPTypes.String_ex Address;
        public PIPTypes.String_ex City;
        public PIPTypes.String_ex State;
        public PIPTypes.String_ex Zip;
        public PIPTypes.String_ex Country;
        public PIPTypes.String_ex Location;
        public PIPTypes.DateTime_ex OfficeOpen;
        public PIPTypes.DateTime_ex OfficeClose;
        public PIPTypes.DateTime_ex InstallDate;
        public PIPTypes.String_ex Contact;
        public PIPTypes.String_ex ContactPhone;
        public PIPTypes.String_ex ContactFax;
        public PIPTypes.String_ex DecisionMaker;
        public PIPTypes.String_ex DecisionMakerPhone;
        public PIPTypes.String_ex DecisionMakerFax;
        public PIPTypes.eaCodeType TerritoryCode;
        public PIPTypes.eaCodeType TechnicianNumber;
        public PIPTypes.DateTime_ex WarrantyDate;
        public PIPTypes.Int_ex WarrantyMeter;
        public PIPTypes.Int_ex PMMeterDue;
        public PIPTypes.DateTime_ex PMDateDue;
        public PIPTypes.Bool_ex PMUseMeter;
        public PIPTypes.Bool_ex PMUseDate;
        public PIPTypes.String_ex Remarks;
        public PIPTypes.Bool_ex Active;
        public PIPTypes.eaCodeType StatusCode;
        public PIPTypes.eaCodeType ConditionCode;
        public PIPTypes.eaCodeType ParentNumber;
        public PIPTypes.Bool_ex Hosting;
        public PIPTypes.Bool_ex Attached;
        public PIPTypes.eaCodeType ModelNumber;
        public PIPTypes.String_ex ModelDescription;
        public PIPTypes.eaCodeType MakeNumber;
        public PIPTypes.String_ex MakeDescription;
        public PIPTypes.Bool_ex IsMetered;
        public PIPTypes.Bool_ex RequireMeteronServiceCalls;
        public PIPTypes.eaCodeType PriorityCode;
        public PIPTypes.Double_ex PriorityWeight;
        public PIPTypes.eaCodeType EquipmentContactNumber;
        public PIPTypes.eaCodeType DecisionContactNumber;
        public PIPTypes.Bool_ex AllowAutoMeterRequests;
        public PIPTypes.Bool_ex EinfoEnabled;
        public PIPTypes.String_ex MACAddress;
        public PIPTypes.String_ex IPAddress;
        public PIPTypes.eaCodeType ShipToContact;
        /// <summary>
        /// Left null at construction, unlike Meters, so readers need to check it before iterating.
        /// </summary>
        public pipCustomProperty[] CustomProperties;
        /// <summary>
        /// Created with each record, so Meters itself is not null on a new object, but its Details
        /// stays null until meters are added or assigned.
        /// </summary>
        public pipEquipmentMeterList Meters = new pipEquipmentMeterList();
    }
}
