/*
 * Wraps a list of equipment records together with a status string and its description. Each record
 * gathers an asset's identifiers, make, model, network addresses, key dates, contract and billing
 * codes, site contact and address, and an active flag.
 */
using System.Collections.Generic;

namespace SolmeNo
{
    public class pipFMAEquipmentList
    {

        public List<pipFMAEquipmentListData> EquipmentList;
        public string Status;
        public string StatusDescription;

        /// <summary>
        /// Starting with an empty list lets callers add records straight away; Status and
        /// StatusDescription stay null until they are set.
        /// </summary>
        public pipFMAEquipmentList()
        {
            this.EquipmentList = new List<pipFMAEquipmentListData>();
        }
    }

    public class pipFMAEquipmentListData
    {   
        public PIPTypes.eaCodeType AssetID;
        public PIPTypes.eaCodeType EquipmentNumber;
        public PIPTypes.eaCodeType CustomerNumber;
        public PIPTypes.String_ex MakeDescription;
        public PIPTypes.String_ex ModelDescription;
        public PIPTypes.String_ex SerialNumber;
        public PIPTypes.String_ex MACAddress;
        public PIPTypes.String_ex IPAddress;
        public PIPTypes.DateTime_ex MeterDueDate;
        public PIPTypes.DateTime_ex InstallDate;
        public PIPTypes.eaCodeType ContractType;
        public PIPTypes.Bool_ex IsContractActive;
        public PIPTypes.DateTime_ex ContractExpiration;
        public PIPTypes.eaCodeType BillCode;
        public PIPTypes.String_ex BillCodeDescription;
        public PIPTypes.String_ex Location;
        public PIPTypes.String_ex Contact;
        public PIPTypes.String_ex ContactPhone;
        public PIPTypes.String_ex ContactEMail;
        public PIPTypes.String_ex Address;
        public PIPTypes.String_ex City;
        public PIPTypes.String_ex State;
        public PIPTypes.String_ex Zip;
        public PIPTypes.Bool_ex IsActive;

    }
}
