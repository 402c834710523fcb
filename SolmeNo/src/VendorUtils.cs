/*
 * Reads vendor rows into ESN_Vendor models and checks whether a vendor number is already in use.
 * GetVendors builds an EXEC text for _esn.ESN_GetVendors with bracketed placeholders and binds
 * each one from VendorFilters with addString. It then runs the text through
 * Connection.ExecuteSQLStringWithRs and copies every row into a model before closing the result
 * set. VendorExists runs a COUNT(*) over APVendors and treats any count above zero as present. The
 * two methods share no state and can be called in either order.
 */
using System.Collections.Generic;
using System.Linq;
using DG.DB;
using SyviZo.Models;
using SyviZo.Filters;

namespace SolmeNo
{
    /// <summary>
    /// Not declared static, but both members are static and there are no fields, so an instance
    /// would carry nothing.
    /// </summary>
    public class VendorUtils
    {
        #region GetVendors
        /// <summary>
        /// Returns an empty list, not null, when execution reports failure; otherwise one vendor
        /// per row, in the order the procedure returns them.
        /// </summary>
        public static List<SyviZo.Models.ESN_Vendor> GetVendors(VendorFilters filters)
        {
            List<SyviZo.Models.ESN_Vendor> vendors = new List<SyviZo.Models.ESN_Vendor>();
            SQLString sql = new SQLString();

            // Eleven parameters; every Append but the last ends with a comma, and each [@Name]
            // marker is paired with the addString call of the same name below.
            sql.Append("EXEC _esn.ESN_GetVendors ");
            sql.Append("@vs_VendorNumber = [@VendorNumber], ");
            sql.Append("@vs_VendorName = [@VendorName], ");
            sql.Append("@vs_VendorAccountNumber = [@VendorAccountNumber], ");
            sql.Append("@vs_EIN = [@EIN], ");
            sql.Append("@vs_Remarks = [@Remarks], ");
            sql.Append("@vd_CreateDate = [@CreateDate], ");
            sql.Append("@vd_LastUpdate = [@LastUpdate], ");
            sql.Append("@vs_Active = [@Active], ");
            sql.Append("@vs_Do1099 = [@Do1099], ");
            sql.Append("@vs_OnHold = [@OnHold], ");
            sql.Append("@vs_HasAttachments = [@HasAttachments]");

            // The filter named OnHold feeds @vs_OnHold, while the column read back into the model
            // is Hold, so the name differs between filter and result.
            sql.addString("@VendorNumber", filters.VendorNumber);
            sql.addString("@VendorName", filters.VendorName);
            sql.addString("@VendorAccountNumber", filters.VendorAccountNumber);
            sql.addString("@EIN", filters.EIN);
            sql.addString("@Remarks", filters.Remarks);
            sql.addString("@CreateDate", filters.CreateDate);
            sql.addString("@LastUpdate", filters.LastUpdate);
            sql.addString("@Active", filters.Active);
            sql.addString("@Do1099", filters.Do1099);
            sql.addString("@OnHold", filters.OnHold);
            sql.addString("@HasAttachments", filters.HasAttachments);


            Results rs;
            // On false the while loop is skipped and the empty list is returned; rs is still
            // closed below.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Every related entity is always constructed, even when its ID column is 0,
                    // unlike the branch reader in GLUtils, which leaves such entries null. A
                    // vendor without a tax code therefore carries a TaxCode whose id is 0, so
                    // callers must test id rather than null. CreditLimit is converted with an
                    // explicit (double) cast on the currency reader's result.
                    SyviZo.Models.ESN_Vendor vendor = new SyviZo.Models.ESN_Vendor
                    {                                                
                        VendorId = rs.NZFieldValueID("VendorId"),
                        VendorNumber = rs.NZFieldValueString("VendorNumber"),
                        VendorName = rs.NZFieldValueString("VendorName"),
                        Address = rs.NZFieldValueString("Address"),
                        City = rs.NZFieldValueString("City"),
                        State = rs.NZFieldValueString("State"),
                        Zip = rs.NZFieldValueString("Zip"),
                        Country = rs.NZFieldValueString("Country"),
                        ContactName = rs.NZFieldValueString("ContactName"),
                        Phone = rs.NZFieldValueString("Phone"),
                        Fax = rs.NZFieldValueString("Fax"),
                        Email = rs.NZFieldValueString("Email"),
                        WebSite = rs.NZFieldValueString("WebSite"),
                        PurchaseContactName = rs.NZFieldValueString("PurchaseContactName"),
                        PurchasePhone = rs.NZFieldValueString("PurchasePhone"),
                        PurchaseFax = rs.NZFieldValueString("PurchaseFax"),
                        PurchaseEmail = rs.NZFieldValueString("PurchaseEmail"),
                        Term = new RelatedEntity
                            {
                                id = rs.NZFieldValueID("TermID"),
                                Code = rs.NZFieldValueString("Term"),
                                Description = rs.NZFieldValueString("TermDescription")
                            },
                        ShipMethod = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("ShipMethodID"),
                            Code = rs.NZFieldValueString("ShipMethod"),
                            Description = rs.NZFieldValueString("ShipMethodDescription")
                        },
                        EIN = rs.NZFieldValueString("EIN"),
                        VendorAccountNumber = rs.NZFieldValueString("VendorAccountNumber"),
                        CreditLimit = (double)rs.NZFieldValueCurrency("CreditLimit"), 
                        Do1099 = rs.NZFieldValueBool("Do1099"),
                        Hold = rs.NZFieldValueBool("Hold"),
                        Remarks = rs.NZFieldValueString("Remarks"), 
                        NoteID = rs.NZFieldValueID("NoteID"), 
                        NoteCount = rs.NZFieldValueInt("NoteCount"),
                        DefaultAccount = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultAccountID"),
                            Code = rs.NZFieldValueString("DefaultAccountNumber"),
                            Description = rs.NZFieldValueString("DefaultAccountName")
                        }, 
                        DefaultDept = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultDeptID"),
                            Code = rs.NZFieldValueString("DefaultDeptNumber"),
                            Description = rs.NZFieldValueString("DefaultDeptName")
                        }, 
                        DefaultBranch = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultBranchID"),
                            Code = rs.NZFieldValueString("DefaultBranchNumber"),
                            Description = rs.NZFieldValueString("DefaultBranchName")
                        },
                        TrackingConfig = new RelatedEntity 
                        { 
                            id = rs.NZFieldValueID("ShTrackingConfigID"),
                            Code = rs.NZFieldValueString("ShTrackingConfig"),
                            Description = rs.NZFieldValueString("ShTrackingConfigDescription")
                        }, 
                        Contact = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("ContactID"),
                            Code = rs.NZFieldValueString("ContactNumber"),
                            Description = rs.NZFieldValueString("ContactDescription")
                        },
                        PurchaseContact = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("PurchaseContactID"),
                            Code = rs.NZFieldValueString("PurchaseContactNumber"),
                            Description = rs.NZFieldValueString("PurchaseContactDescription")
                        },
                        ReturnContact = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("ReturnContactID"),
                            Code = rs.NZFieldValueString("ReturnContactNumber"),
                            Description = rs.NZFieldValueString("ReturnContactDescription")
                        }, 
                        OrderMethod = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("OrderMethodID"),
                            Code = rs.NZFieldValueString("OrderMethod"),
                            Description = rs.NZFieldValueString("OrderMethodDescription")
                        },
                        ProcessorVendor = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("ProcessorVendorID"),
                            Code = rs.NZFieldValueString("ProcessorVendor"),
                            Description = rs.NZFieldValueString("ProcessorVendorDescription")
                        }, 
                        DefaultDistributionCode = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultDistributionCodeID"),
                            Code = rs.NZFieldValueString("DefaultDistributionCode"),
                            Description = rs.NZFieldValueString("DefaultDistributionCodeDescription")
                        }, 
                        DefaultDivision = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultDivisionID"),
                            Code = rs.NZFieldValueString("DefaultDivision"),
                            Description = rs.NZFieldValueString("DefaultDivisionDescription")
                        }, 

                        TaxCode = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("TaxCodeID"),
                            Code = rs.NZFieldValueString("TaxCode"),
                            Description = rs.NZFieldValueString("TaxCodeDescription")
                        }, 
                        TaxExemptCode = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("TaxExemptCodeID"),
                            Code = rs.NZFieldValueString("TaxExemptCode"),
                            Description = rs.NZFieldValueString("TaxExemptCodeDescription")
                        }, 
                        Taxable = rs.NZFieldValueBool("Taxable"), 
                        Active = rs.NZFieldValueBool("Active"),
                        CreateDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("CreateDate")),
                        LastUpdate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("LastUpdate")),
                        HasAttachments = rs.NZFieldValueBool("HasAttachments"), 
                        OnHoldCode = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("OnHoldCodeID"),
                            Code = rs.NZFieldValueString("OnHoldCode"),
                            Description = rs.NZFieldValueString("OnHoldCodeDescription")
                        },			


                        EFTEnabled = rs.NZFieldValueBool("EFTEnabled"),
                        EFTAccountType = new RelatedEntity
                        {
                            id = rs.NZFieldValueID("EFTAccountTypeID"),
                            Code = rs.NZFieldValueString("EFTAccountType"),
                            Description = rs.NZFieldValueString("EFTAccountTypeDescription")
                        },
                        EFTAccountNumber = rs.NZFieldValueString("EFTAccountNumber"),
                        EFTRoutingNumber = rs.NZFieldValueString("EFTRoutingNumber"),
                        EFTNotificationName = rs.NZFieldValueString("EFTNotificationName"),
                        EFTNotificationPhone = rs.NZFieldValueString("EFTNotificationPhone"),
                        EFTNotificationEmail = rs.NZFieldValueString("EFTNotificationEmail"),
                        EFTNotificationBcc = rs.NZFieldValueString("EFTNotificationBcc"),
                        EFTBankAccountName = rs.NZFieldValueString("EFTBankAccountName"),

                        PendingPrenote = rs.NZFieldValueBool("PendingPrenote"),
                        ActivePrenoteDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("ActivePrenoteDate")),

                       
                    };
                    vendors.Add(vendor);
                    // The only call in the loop that advances rs, which the HasMoreRecords test
                    // depends on.
                    rs.MoveNext();
                }
            }
            // Runs on both the success and failure paths, releasing the result set before the list
            // is returned.
            Connection.CloseResults(rs);
            return vendors;
        }
        #endregion

        #region VendorExists
        /// <summary>
        /// Counts APVendors rows whose VendorNumber equals the argument; a count of 0 gives false,
        /// while 1 or more gives true.
        /// </summary>
        public static bool VendorExists(string vendorNumber)
        {
            SQLString sql = new SQLString("SELECT COUNT(*) FROM APVendors WHERE VendorNumber=[@VendorNumber]");
            sql.addString("@VendorNumber", vendorNumber);
            Results rs;
            // Does not branch on the returned success flag; the count is read from column 0 of rs
            // directly.
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            bool exists = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);
            return exists;
        }
        #endregion
    }
}
