/*
 * Builds DORRORELTaxableAddress values from DG business objects. CoAddress is read through its
 * typed members. The other object types are read by reflection over public properties or fields
 * named Address, City, State, Country and Zip, or the ShipTo-prefixed forms. The TaxableAddressFor
 * overloads each pick the helper that matches their type's shape, then fill Name from a member of
 * that type. The billing and warehouse lookups return null when the address is not required or no
 * location matches. The warehouse lookup throws if a line's bins sit at different warehouse
 * addresses. StreetAddressCombine joins street lines with CRLF, the separator
 * DORRORELTaxableAddress.StreetAddressSplit splits on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.DB;
using DG.Utils;
using DG.EA.BL;
using DG.Exceptions;

namespace quateMex
{
    /// <summary>
    ///     AddressUtil is a utility class that has various
    ///     methods for collecting calculation-relevant addresses
    ///     from various DG objects.
    /// </summary>
    public class AddressUtil
    {
        /// <summary>
        /// Returns an empty string for a null list and drops null or whitespace-only lines, so ["1
        /// Main St", " ", "Suite 2"] becomes "1 Main St\r\nSuite 2".
        /// </summary>
        public static string StreetAddressCombine(List<string> addressLines)
        {
            return (addressLines != null)
            ? String.Join("\r\n", addressLines.Where(
                (al) => ((al != null) && !String.IsNullOrWhiteSpace(al)))) : "";
        }

        #region BASIC ADDRESS TYPE DETERMINATION

        /// <summary>
        /// Reads five public properties by name and maps State onto Region. Each property must
        /// exist on the runtime type and hold a non-null value, otherwise a NullReferenceException
        /// is thrown. Name is left for the caller to set.
        /// </summary>
        internal static DORRORELTaxableAddress GetAddressP(object thing)
        {
            var t = thing.GetType();
            return new DORRORELTaxableAddress()
            {
                Address = t.GetProperty("Address").
                    GetValue(thing, null).ToString(),
                City = t.GetProperty("City").
                    GetValue(thing, null).ToString(),
                Region = t.GetProperty("State").
                    GetValue(thing, null).ToString(),
                Country = t.GetProperty("Country").
                    GetValue(thing, null).ToString(),
                Zip = t.GetProperty("Zip").
                    GetValue(thing, null).ToString()
            };
        }

        /// <summary>
        /// Same mapping as GetAddressP but over public fields, for types that expose the address as
        /// fields rather than properties.
        /// </summary>
        internal static DORRORELTaxableAddress GetAddressF(object thing)
        {
            var t = thing.GetType();
            return new DORRORELTaxableAddress()
            {
                Address = t.GetField("Address").
                    GetValue(thing).ToString(),
                City = t.GetField("City").
                    GetValue(thing).ToString(),
                Region = t.GetField("State").
                    GetValue(thing).ToString(),
                Country = t.GetField("Country").
                    GetValue(thing).ToString(),
                Zip = t.GetField("Zip").
                    GetValue(thing).ToString()
            };
        }

        /// <summary>
        /// Property-based reader for objects whose address members carry a ShipTo prefix, with
        /// ShipToState becoming Region.
        /// </summary>
        internal static DORRORELTaxableAddress GetAddressShipTo(object thing)
        {
            var t = thing.GetType();
            return new DORRORELTaxableAddress()
            {
                Address = t.GetProperty("ShipToAddress").
                    GetValue(thing, null).ToString(),
                City = t.GetProperty("ShipToCity").
                    GetValue(thing, null).ToString(),
                Region = t.GetProperty("ShipToState").
                    GetValue(thing, null).ToString(),
                Country = t.GetProperty("ShipToCountry").
                    GetValue(thing, null).ToString(),
                Zip = t.GetProperty("ShipToZip").
                    GetValue(thing, null).ToString()
            };
        }

        /// <summary>
        /// Field-based counterpart of GetAddressShipTo, for types that keep ShipTo-prefixed address
        /// data in public fields.
        /// </summary>
        internal static DORRORELTaxableAddress GetAddressShipTo2(object thing)
        {
            var t = thing.GetType();
            return new DORRORELTaxableAddress()
            {
                Address = t.GetField("ShipToAddress").
                    GetValue(thing).ToString(),
                City = t.GetField("ShipToCity").
                    GetValue(thing).ToString(),
                Region = t.GetField("ShipToState").
                    GetValue(thing).ToString(),
                Country = t.GetField("ShipToCountry").
                    GetValue(thing).ToString(),
                Zip = t.GetField("ShipToZip").
                    GetValue(thing).ToString()
            };
        }

        #endregion

        #region TAX ADDRESS YIELDING DISCOVERY METHODS
        /// <summary>
        /// Copies the typed members directly with no reflection, mapping Street to Address and
        /// State to Region. Name stays null.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressFor(CoAddress a)
        {
            return new DORRORELTaxableAddress()
            {
                Address = a.Street,
                    City = a.City,
                    Region = a.State,
                    Country = a.Country,
                    Zip = a.Zip,
            };
        }

        /// <summary>
        /// Customer address comes from its properties, and the name from CustomerName.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressFor(CoARCustomer c)
        {
            var dic = GetAddressP(c);
            dic.Name = c.CustomerName;
            return dic;
        }

        /// <summary>
        /// Invoices are read through ShipTo-prefixed fields, so the ship-to address is used, not a
        /// billing address.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressFor(CoARInvoice i)
        {
            var dic = GetAddressShipTo2(i);
            dic.Name = i.ShipToName;
            return dic;
        }

        public static DORRORELTaxableAddress TaxableAddressFor(CoGLBranch b)
        {
            var dic = GetAddressP(b);
            dic.Name = b.BranchName;
            return dic;
        }

        public static DORRORELTaxableAddress TaxableAddressFor(CoICWarehouse w)
        {
            var dic = GetAddressP(w);
            dic.Name = w.NameExternal;
            return dic;
        }

        /// <summary>
        /// Misc charges and distributions get no Name, only the five address fields.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressFor(CoSCBillingContractMiscCharge c)
        {
            return GetAddressF(c);
        }

        public static DORRORELTaxableAddress TaxableAddressFor(CoSCBillingDistribution d)
        {
            return GetAddressF(d);
        }

        /// <summary>
        /// Delegates to the CoAddress overload using the report's call location, then names it
        /// after that location.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressFor(CoSCQReport r)
        {
            var dic = TaxableAddressFor(r.GetCallLocation());
            dic.Name = r.GetCallLocationName();
            return dic;
        }

        public static DORRORELTaxableAddress TaxableAddressFor(CoSOFulfillShipTo f)
        {
            var dic = GetAddressF(f);
            dic.Name = f.ShipToName;
            return dic;
        }

        public static DORRORELTaxableAddress TaxableAddressFor(CoSOOrder o)
        {
            var dic = GetAddressShipTo(o);
            dic.Name = o.ShipToName;
            return dic;
        }

        public static DORRORELTaxableAddress TaxableAddressFor(CoSOQuote q)
        {
            var dic = GetAddressShipTo2(q);
            dic.Name = q.ShipToName;
            return dic;
        }

        /// <summary>
        /// Returns null unless a destination address is required. Contract-level misc charges are
        /// searched first, then each equipment's misc charges, and the first LocationID match wins.
        /// Only an equipment match takes its Name from the equipment's LocationName. Null is
        /// returned when nothing matches.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressForBillingMiscCharges(
            string sAggLocationID,
            CoCollection<CoSCBillingContractMiscCharge> ms,
            CoSCBillingEquipments eqs,
            bool isDestinationAddressRequired)
        {
            if (isDestinationAddressRequired)
            {
                for (int i = 0; i < ms.Count; i++)
                {
                    if (AreSameLocationID(sAggLocationID, ms[i]))
                    {
                        return TaxableAddressFor(ms[i]);
                    }
                }

                for (int i = 0; i < eqs.Count; i++)
                {
                    for (int j = 0; j < eqs[i].MiscCharges.Count; j++)
                    {
                        if (AreSameLocationID(sAggLocationID, eqs[i].MiscCharges[j]))
                        {
                            var dic = TaxableAddressFor(eqs[i].MiscCharges[j]);
                            dic.Name = eqs[i].LocationName;
                            return dic;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first distribution whose LocationID matches, or null if none matches or the
        /// destination address is not required.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressForBillingDistributions(
            string sAggLocationID,
            CoSCBillingDistributions d,
            bool isDestinationAddressReuired)
        {
            if (isDestinationAddressReuired)
            {
                for (int i = 0; i < d.Count; i++)
                {
                    if (AreSameLocationID(sAggLocationID, d[i]))
                    {
                        return TaxableAddressFor(d[i]);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The cast to CoItemDetailBase reaches the line's Bins. A line with no bins, or a call
        /// where no source address is needed, yields null. Otherwise every bin must resolve to the
        /// same warehouse address, because one ship-from address is sent per line.
        /// </summary>
        public static DORRORELTaxableAddress TaxableAddressForSalesItemDetailWarehouse(
            CoSalesItemDetail d,
            bool isSourceAddressRequired)
        {
            if (isSourceAddressRequired && ((CoItemDetailBase)d).Bins.Count > 0)
            {
                if (!IsSameWarehouseAddress(((CoItemDetailBase)d).Bins))
                {
                    throw new InformationalException(
                        "Sales tax integration provider cannot support split source addresses per line item from different warehouses due to ship source address requirement.");
                }

                // Because all bins share one address, the first bin's warehouse stands for the
                // whole line.
                return TaxableAddressFor(CoConnection.Instance.IC.Warehouses[((CoItemDetailBase)d).Bins[0].
                        WarehouseID]);
            }
            return null;
        }
        #endregion

        #region PRIVATE HELPERS

        /// <summary>
        /// Compares against the ID's string form, so "42" matches a LocationID of 42 but "042" does
        /// not.
        /// </summary>
        private static bool AreSameLocationID(string locationID, CoSCBillingDistribution charge)
        {
            return locationID == charge.LocationID.ToString();
        }

        private static bool AreSameLocationID(string locationID, CoSCBillingContractMiscCharge charge)
        {
            return locationID == charge.LocationID.ToString();
        }

        /// <summary>
        /// An empty bin list counts as one address. Bins in the first bin's warehouse are skipped.
        /// A different warehouse passes only if Address, City, State, Zip and Country all equal the
        /// first warehouse's; Name is not compared. For example, warehouses 3 and 7 at the same
        /// street address pass.
        /// </summary>
        private static bool IsSameWarehouseAddress(CoICDetailBins bins)
        {
            if (bins.Count < 1)
            {
                return true;
            }

            int nFirstWarehouseID = bins[0].WarehouseID;
            var baseWarehouse = CoConnection.Instance.IC.Warehouses[nFirstWarehouseID];
            for (int i = 1; i < bins.Count; i++)
            {
                if (bins[i].WarehouseID != nFirstWarehouseID)
                {
                    var w = CoConnection.Instance.IC.Warehouses[bins[i].WarehouseID];
                    if (w.Address != baseWarehouse.Address ||
                        w.City != baseWarehouse.City ||
                        w.State != baseWarehouse.State ||
                        w.Zip != baseWarehouse.Zip ||
                        w.Country != baseWarehouse.Country)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        #endregion
    }
}
