/*
 * Serializable list type whose items are getVendorDetail objects; it adds no members.
 */
#pragma warning disable 1591

namespace EquipmentLookup
{

    [System.Serializable()]
    public class GetVendorDetail : System.Collections.Generic.List<getVendorDetail>
    {
        public GetVendorDetail() { }
    }
}

#pragma warning restore 1591
