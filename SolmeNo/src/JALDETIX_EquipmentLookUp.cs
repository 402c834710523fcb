/*
 * Flat record of one equipment item as returned by a lookup: IDs, active and metered flags, item,
 * make and model each with a description, network identifiers, and location with a full address.
 */
using DG.DB.Utils;

namespace SolmeNo
{
    public class ESN_EquipmentLookUp
    {
        public int EquipmentID;
        public string EquipmentNumber;
        public string CustomerNumber;
        public bool IsMetered;
        public bool IsActive;
        public string Item;
        public string ItemDescription;
        public string Make;
        public string MakeDescription;
        public string Model;
        public string ModelDescription;
        public string SerialNumber;
        public string MacAddress;
        public string IPAddress;
        public string Location;
        public string Address;
        public string City;
        public string State;
        public string Zip;
    }
}
