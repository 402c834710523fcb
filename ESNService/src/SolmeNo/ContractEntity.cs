/*
 * Holds plain data records for contracts, contract details, equipment and leases. Each has only a
 * public parameterless constructor and auto-properties, with no logic or checks of its own, so any
 * value, including null strings, is stored as given.
 */
using System;
using System.Xml.Serialization;

namespace SolmeNo
{
    public class ESN_Contract
    {
        public ESN_Contract()
        {
        }

        public string ContractCustomerNumber
        {get; set;}

        public string ContractNumber
        {get; set;}
    }

    public class ESN_ContractDetail
    {
        public ESN_ContractDetail()
        {
        }

        public int ContractID
        {get; set;}

        /// <summary>
        /// Nullable, so a missing schedule start date reads as null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? MGBaseRateScheduleStartDate
        {get; set;}

        public DateTime? OvgRateScheduleStartDate
        {get; set;}
    }

    public class ESN_EquipmentDetail
    {
        public ESN_EquipmentDetail()
        {
        }

        public int ContractDetailID
        {get; set;}

        public string AssetId
        {get; set;}

        /// <summary>
        /// Integer IDs here default to 0 when never set, so 0 cannot be told apart from an unset
        /// value.
        /// </summary>
        public int EquipmentID
        {get; set;}

        public int StartMeterReadingGroupID
        {get; set;}
    }
    
    public class ESN_ContractLease
    {
        public ESN_ContractLease()
        {
        }

        public string CustomerNumber
        {get; set;}

        public string LeaseNumber
        {get; set;}

        public string CustomerName
        {get; set;}

        public bool IsActive
        {get; set;}
    }

    public class ESN_ContractLeaseByCustomer
    {
        public ESN_ContractLeaseByCustomer()
        {
        }

        public string LeaseNumber
        {get; set;}

        public string CustomerNumber
        {get; set;}

        public string CustomerName
        {get; set;}

        public string LeaseCompanyNumber
        {get; set;}

        public string LeaseCompanyName
        {get; set;}

        public string LeaseCode
        {get; set;}

        public string LeaseCodeDescription
        {get; set;}

        /// <summary>
        /// Unlike the detail dates, these are not nullable, so an unset start or termination date
        /// reads as DateTime.MinValue.
        /// </summary>
        public DateTime StartDate
        {get; set;}

        public DateTime TerminationDate
        {get; set;}

        public bool IsActive
        {get; set;}
    }
}
