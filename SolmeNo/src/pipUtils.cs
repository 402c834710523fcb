/*
 * Static helpers for a web-service API. They open a shared DG.DB connection to a company database,
 * which they locate through the CoSystem catalog. They check a caller's credentials and API
 * version, test bitmask rights on secured objects, and resolve entity references between numeric
 * IDs and codes by table lookup. The usual order is CreateConnection, Authorize, CheckRights, the
 * work itself, then CloseConnection. CallNamedVersionedFunction runs that whole sequence around a
 * method it finds and calls by reflection. Database credentials come from application settings or,
 * failing those, from registry values decoded by the nested Tools class.
 */
using System;
using System.Text;
using System.Collections;
using System.Reflection;
using System.Security.Cryptography;
using System.Data;
using DG.DB;
using DG.DB.Utils;
using System.Data.SqlClient;
using DG.Environment;


namespace SolmeNo {
    public class pipUtils {
        /// <summary>
        /// Reads one value from a subkey of HKEY_LOCAL_MACHINE. A missing subkey throws
        /// ApplicationException, while a missing value under an existing subkey returns an empty
        /// string.
        /// </summary>
        public static string GetRegistryOption(string sOptionName, string sParentKey) {
            string sOption = "";
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sParentKey);
            if (key == null)
                throw new ApplicationException("Configuration is incomplete, unable to get registry option.  Incorrect APPL_MD_PATH?  Contact your system administrator.");
            // The try/finally closes the registry key even when reading or converting the value
            // throws.
            try {
                object val = key.GetValue(sOptionName);
                if (val != null)
                    sOption = val.ToString();

            } finally {
                key.Close();
            }
            return sOption;
        }

        /// <summary>
        /// Shared by the ensure* field checks so that every missing-field error names the field
        /// with the same message text.
        /// </summary>
        private static void ThrowFieldException(string sFieldName) {
            throw new Exception("The required field '" + sFieldName + "' was not supplied.");
        }
        /// <summary>
        /// The ensure* field checks below only test the Valid flag, not the value. A field that is
        /// valid but holds zero or an empty string passes.
        /// </summary>
        public static void ensureDouble(string sFieldName, PIPTypes.Double_ex fld) {
            if (!fld.Valid)
                ThrowFieldException(sFieldName);
        }
        public static void ensureString(string sFieldName, PIPTypes.String_ex fld) {
            if (!fld.Valid)
                ThrowFieldException(sFieldName);
        }
        public static void ensureDateTime(string sFieldName, PIPTypes.DateTime_ex fld) {
            if (!fld.Valid)
                ThrowFieldException(sFieldName);
        }
        public static void ensureBool(string sFieldName, PIPTypes.Bool_ex fld) {
            if (!fld.Valid)
                ThrowFieldException(sFieldName);
        }
        public static void ensureInt(string sFieldName, PIPTypes.Int_ex fld) {
            if (!fld.Valid)
                ThrowFieldException(sFieldName);
        }

        /// <summary>
        /// Listed in ascending order with every part one digit long, in the "d.d.d" form.
        /// CallNamedVersionedFunction walks this array downward from the caller's version, and
        /// Authorize compares the first 3 and first 5 characters of each entry. Adding a version
        /// out of order or with two-digit parts would break both.
        /// </summary>
        public static string[] GetAPISupportedDBVersions() {
            return new string[] {  "8.1.0","8.5.0", "8.7.0" };
        }

        /// <summary>
        /// Same as the four-argument overload with the admin bypass turned off.
        /// </summary>
        public static void ValidateRights(AuthInfo Auth, string sSecuredObjectID, pipUtils.CO_RIGHTS_ENUM nRightsFlag) {
            ValidateRights(Auth,  sSecuredObjectID, nRightsFlag, false);
        }

        /// <summary>
        /// Opens the company connection and authorizes, but does not close the connection. The
        /// caller must call CloseConnection when its work is done. A null sSecuredObjectID skips
        /// the rights check entirely.
        /// </summary>
        public static void ValidateRights(AuthInfo Auth, string sSecuredObjectID,  pipUtils.CO_RIGHTS_ENUM nRightsFlag, bool bSkipRightsIfAdmin) {
            pipUtils.CreateConnection(Auth.CompanyID);
            pipUtils.Authorize(Auth);
            if (sSecuredObjectID != null) {
                // The bypass needs both the flag and a user name that equals "admin" after
                // trimming and lowercasing, so " Admin " also qualifies.
                if (bSkipRightsIfAdmin && Auth.User.ToLower().Trim() == "admin") {
                    // do nothing, rights are bypassed for admin
                } else {
                    pipUtils.CheckRights(sSecuredObjectID, nRightsFlag, Auth);
                } // skip
            }
        }

        /// <summary>
        /// Authorizes the caller, then finds and invokes the newest version of a method that does
        /// not exceed the caller's API version. The connection is closed in the finally block
        /// whether the call returns or throws. The arguments are passed to MethodInfo.Invoke
        /// unchanged, so their count and types must match the target method.
        /// </summary>
        public static object CallNamedVersionedFunction(string type, string function, string sSecuredObjectID,  pipUtils.CO_RIGHTS_ENUM nRightsFlag, AuthInfo Auth,object[] args) {
            object returnVal = null;
            try {
            CreateConnection(Auth.CompanyID);
                Authorize(Auth);
                if (sSecuredObjectID != null) {
                    CheckRights(sSecuredObjectID, nRightsFlag, Auth);
                }
            string typeName = "";
            string[] apiSupportedDBVersions = pipUtils.GetAPISupportedDBVersions();
            // vi is the caller's position in the supported-version list. It stays -1 when
            // Auth.Version is not listed, which makes the versioned search below try nothing;
            // Authorize has already rejected unlisted versions by this point.
            int vi = -1;
            for (int i = 0; i < apiSupportedDBVersions.Length && vi == -1; i++)
                if (apiSupportedDBVersions[i] == Auth.Version)
                    vi = i;
            bool foundMethod = false;
            // Bare type names are placed in the WSObjects namespace, so "Calls" and
            // "WSObjects.Calls" resolve the same way.
            if (!type.StartsWith("WSObjects."))
                type = "WSObjects." + type;
            // Searches from the caller's version downward, with the dots removed from each
            // version. Example: type "Calls" with version "8.7.0" tries WSObjects.Calls_870, then
            // WSObjects.Calls_850, then WSObjects.Calls_810, and stops at the first type that has
            // a public method with that name.
            for (int i = vi; i >= 0 && !foundMethod; i--) {
                typeName = type + "_" +
                apiSupportedDBVersions[i].Replace(".", "");
                // GetType with throwOnError false returns null for a missing class, so absent
                // version-specific classes are skipped instead of throwing.
                if (Assembly.GetExecutingAssembly().GetType(typeName, false) != null) {
                    object o = Assembly.GetExecutingAssembly().CreateInstance(typeName);
                    Type t = o.GetType();
                    // GetMethod(string) matches by name only. If a class overloads the name, it
                    // throws AmbiguousMatchException.
                    MethodInfo mi = t.GetMethod(function);
                    if (mi != null) {
                        foundMethod = true;
                        try {
                            // MethodInfo.Invoke wraps any exception thrown by the target method in
                            // a TargetInvocationException, which is what the catch receives and
                            // rethrows.
                            returnVal = mi.Invoke(o, args);
                        } catch (Exception e) {
                            //pass exception along with no context of lower level failure
                            throw e;
                        }
                    }
                }
            }
            // Falls back to the class without a version suffix only when no versioned class
            // supplied the method.
            if (!foundMethod && Assembly.GetExecutingAssembly().GetType(type, false) != null) {
                typeName = type;
                object o = Assembly.GetExecutingAssembly().CreateInstance(typeName);
                Type t = o.GetType();
                MethodInfo mi = t.GetMethod(function);
                if (mi != null) {
                    foundMethod = true;
                    try {
                        returnVal = mi.Invoke(o, args);
                    } catch (Exception e) {
                        //pass exception along with no context of lower level failure
                        throw e;
                    }
                }
            }
            if (!foundMethod) {
                throw new Exception(type + function + " does not exist in the context of version " + Auth.Version + ".");
            }
            return returnVal;
            } finally {
                pipUtils.CloseConnection();
            }
        }
        /// <summary>
        /// Calls the versioned function with no secured object, so only authorization runs and no
        /// rights are checked. The rSelect flag is never tested on this path.
        /// </summary>
        public static object CallNamedVersionedFunction(string type, string function, AuthInfo Auth,
                                                  object[] args) {
            return CallNamedVersionedFunction(type, function,null,pipUtils.CO_RIGHTS_ENUM.rSelect, Auth, args);
        }




        /// <summary>
        /// Fills a code pair from the current row of a result set. An ID at or below zero clears
        /// the whole value instead of storing a zero ID, and in that case the code column is not
        /// read.
        /// </summary>
        public static void FilleaCode(ref PIPTypes.eaCodeType input, Results rs, string IDField, string CodeField) {
            input.ID = Convert.ToInt32(rs.NZFieldValue(IDField));
            if (input.ID <= 0) {
                input.clearValue();
            } else {
                input.Code = (string)rs.NZFieldValue(CodeField);
            }
        }



        /// <summary>
        /// Replaces whatever the caller passed with a new pair holding these values. The ID and
        /// Code assignments go through the PIPTypes implicit conversions from int and string.
        /// </summary>
        public static void FilleaCode(ref PIPTypes.eaCodeType input, int ID, string Code) {
            input = new PIPTypes.eaCodeType();
            input.ID = new SolmeNo.PIPTypes.Int_ex();
            input.ID = ID;
            input.Code = new PIPTypes.String_ex();
            input.Code = Code;
        }

        /// <summary>
        /// A null argument leaves that half of the pair not valid, so callers can build a pair
        /// known only by ID or only by code. A non-null ID must be a boxed int; a boxed long or
        /// short fails the unboxing cast with InvalidCastException.
        /// </summary>
        public static PIPTypes.eaCodeType GetNewEaCode(object ID, string Code) {
            PIPTypes.eaCodeType result = new PIPTypes.eaCodeType();
            result.ID = new SolmeNo.PIPTypes.Int_ex();// it was not set, default would = 0 but not with valid flag set
            result.Code = new SolmeNo.PIPTypes.String_ex();
            if (ID != null) {
                result.ID.Value = (int)ID;
                result.ID.Valid = true;
            }
            if (Code != null) {
                result.Code.Value = Code;
                result.Code.Valid = true;
            }
            return result;
        }
        /// <summary>
        /// Resolves an item by ID or item code. If that fails, it retries the code as a part number
        /// through IdentifyPart, which may rewrite the code to the item's own code. When neither
        /// lookup succeeds, the original ensureID exception is rethrown.
        /// </summary>
        public static void ensureItemID(ref PIPTypes.eaCodeType Item) {
            try {
                ensureID(ref Item, "Item", "ICItems", "ItemID", "Item");
            } catch (Exception e) {
                // IdentifyPart is an instance method, so a throwaway instance is needed to call it
                // from this static method.
                pipUtils pipHelper = new pipUtils();
                // maybe this is a part number with mfr #.
                string PartNumber = Item.Code.Value;
                int ItemID;
                // On success both ID and Code are overwritten, so the caller's pair ends up
                // holding the resolved item code, not the part number it supplied.
                if (pipHelper.IdentifyPart(ref PartNumber, out ItemID)) {
                    Item.Code = PartNumber;
                    Item.ID = ItemID;
                } else {
                    throw e;
                }
            }
        }
        /// <summary>
        /// The ensure*ID wrappers call ensureID, which fills in a missing ID from the code. The
        /// ensure*Number and code wrappers call ensureCode, which fills in a missing code from the
        /// ID. Each wrapper names the entity used in error messages, its table, its ID column and
        /// its code column.
        /// </summary>
        public static void ensureARInvoiceID(ref PIPTypes.eaCodeType Invoice) {
            ensureID(ref Invoice, "Invoice", "ARInvoices", "InvoiceID", "InvoiceNumber");
        }

        public static void ensureARInvoiceNumber(ref PIPTypes.eaCodeType Invoice) {
            ensureCode(ref Invoice, "Invoice", "ARInvoices", "InvoiceID", "InvoiceNumber");
        }

        public static void ensureARReceiptID(ref PIPTypes.eaCodeType Receipt) {
            ensureID(ref Receipt, "Receipt", "ARReceipts", "ReceiptID", "ReceiptNumber");
        }

        public static void ensureARReceiptNumber(ref PIPTypes.eaCodeType Receipt) {
            ensureCode(ref Receipt, "Receipt", "ARReceipts", "ReceiptID", "ReceiptNumber");
        }

        /// <summary>
        /// Sales reps and technicians are both resolved against SHAgents by AgentID and
        /// AgentNumber.
        /// </summary>
        public static void ensureSalesRepID(ref PIPTypes.eaCodeType SalesRep) {
            ensureID(ref SalesRep, "SalesRep", "SHAgents", "AgentID", "AgentNumber");
        }
        public static void ensureSalesRep(ref PIPTypes.eaCodeType SalesRep) {
            ensureCode(ref SalesRep, "SalesRep", "SHAgents", "AgentID", "AgentNumber");
        }
        public static void ensureServiceCodeID(ref PIPTypes.eaCodeType ServiceCode) {
            ensureID(ref ServiceCode, "ServiceCode", "ICServiceCodes", "ServiceCodeID", "ServiceCode");
        }
        public static void ensureUnitID(ref PIPTypes.eaCodeType Unit) {
            ensureID(ref Unit, "Unit", "ICUnits", "ID", "TextID");
        }
        public static void ensureWarehouseID(ref PIPTypes.eaCodeType Warehouse) {
            ensureID(ref Warehouse, "Warehouse", "ICWarehouses", "WarehouseID", "Warehouse");
        }
        public static void ensureWarehouse(ref PIPTypes.eaCodeType Warehouse) {
            ensureCode(ref Warehouse, "Warehouse", "ICWarehouses", "WarehouseID", "Warehouse");
        }
        /// <summary>
        /// Resolves the warehouse, which is required, and the bin, which may be optional. It then
        /// confirms that the bin belongs to that warehouse when a bin ID is present.
        /// </summary>
        public static void ensureWarehouseBin(ref PIPTypes.eaCodeType Warehouse, ref PIPTypes.eaCodeType Bin, bool bOptional) {
            ensureID(ref Warehouse, "Warehouse", "ICWarehouses", "WarehouseID", "Warehouse");

            ensureID(ref Bin, "Bin", "ICBins", "BinID", "Bin", bOptional);
            // Any failure of the lookup, such as no matching row, is reported as an invalid
            // warehouse and bin pairing. The looked-up value itself is discarded.
            if (Bin.ID.Valid) {
                try {
                    Connection.GetSingleDBValueInt("BinID", "ICBins", "WarehouseID = " + Warehouse.ID.Value.ToString() + " AND BinID = " +
                         Bin.ID.Value.ToString());
                } catch (Exception) {
                    throw new Exception("The Warehouse (" + Warehouse.ID.Value.ToString() + ") and Bin (" +
                        Bin.ID.Value.ToString() + ") assigment is not valid");
                }
            }
        }
        public static void ensureWorkOrder(ref PIPTypes.eaCodeType WorkOrder) {
            ensureCode(ref WorkOrder, "WorkOrder", "SCWorkOrders", "WorkOrderID", "WorkOrderNumber");
        }
        public static void ensureWorkOrderID(ref PIPTypes.eaCodeType WorkOrder) {
            ensureID(ref WorkOrder, "WorkOrder", "SCWorkOrders", "WorkOrderID", "WorkOrderNumber");
        }
        public static void ensureCategoryID(ref PIPTypes.eaCodeType Category) {
            ensureID(ref Category, "Category", "ICCategories", "CategoryID", "Category");
        }
        public static void ensureCustomerID(ref PIPTypes.eaCodeType CustomerNumber) {
            ensureCustomerID(ref CustomerNumber, false);
        }
        public static void ensureCustomerID(ref PIPTypes.eaCodeType CustomerNumber, bool bOptional) {
            ensureID(ref CustomerNumber, "Customer", "ARCustomers", "CustomerID", "CustomerNumber", bOptional);
        }
        public static void ensureCustomerNumber(ref PIPTypes.eaCodeType CustomerNumber) {
            ensureCode(ref CustomerNumber, "Customer", "ARCustomers", "CustomerID", "CustomerNumber");
        }
        public static void ensureEquipmentID(ref PIPTypes.eaCodeType EquipmentNumber) {
            ensureID(ref EquipmentNumber, "Equipment", "SCEquipments", "EquipmentID", "EquipmentNumber");
        }
        public static void ensureEquipmentConfigID(ref PIPTypes.eaCodeType EquipmentConfig) {
            ensureID(ref EquipmentConfig, "Equipment Config", "ShTrackingConfigs", "ShTrackingConfigID", "TrackingConfigName");
        }


        public static void ensureInventoryID(ref PIPTypes.eaCodeType InventoryCode) {
            ensureID(ref InventoryCode, "Inventory Code", "ICInventoryCodes", "InventoryCodeID", "InventoryCode");
        }
        public static void ensureChargeAccountID(ref PIPTypes.eaCodeType ChargeAccount) {
            ensureID(ref ChargeAccount, "ChargeAccount", "ARChargeAccounts", "ChargeAccountID", "ChargeAccountInfo");
        }
        public static void ensureChargeAccountNumber(ref PIPTypes.eaCodeType ChargeAccount) {
            ensureCode(ref ChargeAccount, "ChargeAccount", "ARChargeAccounts", "ChargeAccountID", "ChargeAccountInfo");
        }
        public static void ensureChargeTypeID(ref PIPTypes.eaCodeType ChargeType) {
            // The code column is passed in square brackets, so the bracketed name reaches the
            // generated SQL as a quoted identifier.
            ensureID(ref ChargeType, "ChargeType", "ARChargeAccountTypes", "ChargeAccountTypeID", "[Type]");
        }
        public static void ensureChargeType(ref PIPTypes.eaCodeType ChargeType) {
            ensureCode(ref ChargeType, "ChargeType", "ARChargeAccountTypes", "ChargeAccountTypeID", "[Type]");
        }
        public static void ensureContractID(ref PIPTypes.eaCodeType ContractNumber) {
            ensureID(ref ContractNumber, "Contract", "SCContracts", "ContractID", "ContractNumber");
        }
        public static void ensureContractNumber(ref PIPTypes.eaCodeType ContractNumber) {
            ensureCode(ref ContractNumber, "Contract", "SCContracts", "ContractID", "ContractNumber");
        }
        public static void ensureContractLeaseID(ref PIPTypes.eaCodeType ContractLease) {
            ensureID(ref ContractLease, "ContractLease", "SCContractLeases", "ContractLeaseID", "LeaseNumber");
        }
        public static void ensureContractLease(ref PIPTypes.eaCodeType LeaseNumber) {
            ensureCode(ref LeaseNumber, "ContractLease", "SCContractLeases", "ContractLeaseID", "LeaseNumber");
        }
        public static void ensureCallID(ref PIPTypes.eaCodeType CallNumber) {
            ensureID(ref CallNumber, "Call", "SCCalls", "CallID", "CallNumber");
        }
        public static void ensureBillCodeID(ref PIPTypes.eaCodeType BillCode) {
            ensureID(ref BillCode, "Bill Code", "SCBillCodes", "BillCodeID", "BillCode");
        }
        public static void ensurePOID(ref PIPTypes.eaCodeType PONumber) {
            ensureID(ref PONumber, "Purchase Order", "POOrders", "POID", "PONumber");
        }
        public static void ensurePOReceiptID(ref PIPTypes.eaCodeType POReceiptNumber) {
            ensureID(ref POReceiptNumber, "Purchase Order Receipt", "POReceipts", "ReceiptID", "ReceiptNumber");
        }
        public static void ensurePOVoucherID(ref PIPTypes.eaCodeType POVoucherNumber) {
            ensureID(ref POVoucherNumber, "Purchase Order Voucher", "APVouchers", "VoucherID", "VoucherNumber");
        }
        public static void ensureSOID(ref PIPTypes.eaCodeType SONumber) {
            ensureID(ref SONumber, "Sales Order", "SOOrders", "SOID", "SONumber");
        }
        public static void ensureProblemCodeID(ref PIPTypes.eaCodeType ProblemCode) {
            ensureID(ref ProblemCode, "Problem Code", "SCProblemCodes", "ProblemCodeID", "ProblemCode");
        }
        public static void ensurePriorityCodeID(ref PIPTypes.eaCodeType PriorityCode) {
            ensureID(ref PriorityCode, "Priority Code", "SCPriorities", "PriorityID", "Priority");
        }
        public static void ensureTerritoryCodeID(ref PIPTypes.eaCodeType TerritoryCode) {
            ensureID(ref TerritoryCode, "Territory Code", "SCTerritories", "TerritoryID", "Territory");
        }
        public static void ensureRepairCodeID(ref PIPTypes.eaCodeType RepairCode) {
            ensureID(ref RepairCode, "Repair Code", "SCRepairCodes", "RepairCodeID", "RepairCode");
        }
        public static void ensureCancelCodeID(ref PIPTypes.eaCodeType CancelCode) {
            ensureID(ref CancelCode, "Cancel Code", "SCCancelCodes", "CancelCodeID", "CancelCode");
        }
        public static void ensureIncompleteCodeID(ref PIPTypes.eaCodeType IncompleteCode) {
            ensureID(ref IncompleteCode, "Incomplete Code", "SCIncompleteCodes", "IncompleteCodeID", "IncompleteCode");
        }
        public static void ensureJobID(ref PIPTypes.eaCodeType JobID) {
            ensureID(ref JobID, "Job", "ICJobs", "JobID", "JobNumber");
        }
        public static void ensureJobID(ref PIPTypes.eaCodeType JobID, bool optional) {
            ensureID(ref JobID, "Job", "ICJobs", "JobID", "JobNumber", optional);
        }
        public static void ensureHoldCodeID(ref PIPTypes.eaCodeType HoldCode) {
            ensureID(ref HoldCode, "Hold Code", "SHOnHoldCodes", "OnHoldCodeID", "OnHoldCode");
        }
        public static void ensureDeliveryMethodID(ref PIPTypes.eaCodeType DeliveryMethod) {
            ensureID(ref DeliveryMethod, "Delivery Method", "ICDeliveryMethods", "DeliveryMethodID", "DeliveryMethod");
        }
        public static void ensureContactID(ref PIPTypes.eaCodeType Contact) {
            ensureID(ref Contact, "Contact", "CMContacts", "ContactID", "ContactNumber");
        }
        public static void ensureContactNumber(ref PIPTypes.eaCodeType ContactNumber) {
            ensureCode(ref ContactNumber, "Contact", "CMContacts", "ContactID", "ContactNumber");
        }
        public static void ensureMakeID(ref PIPTypes.eaCodeType Make) {
            ensureID(ref Make, "Make", "ICMakes", "MakeID", "Make");
        }
        public static void ensureModelCategoryID(ref PIPTypes.eaCodeType ModelCategory) {
            ensureID(ref ModelCategory, "ModelCategory", "ICModelCategories", "ModelCategoryID", "ModelCategory");
        }
        public static void ensureModelID(ref PIPTypes.eaCodeType Model) {
            ensureID(ref Model, "Model", "ICModels", "ModelID", "Model");
        }

        public static void ensureTaxCodeID(ref PIPTypes.eaCodeType TaxCode) {
            ensureID(ref TaxCode, "TaxCode", "ShTaxCodes", "TaxCodeID", "TaxCode");
        }
        public static void ensureCallTypeID(ref PIPTypes.eaCodeType CallType) {
            ensureCallTypeID(ref CallType, false);
        }
        public static void ensureCallTypeID(ref PIPTypes.eaCodeType CallType, bool bOptional) {
            ensureID(ref CallType, "Call Type", "SCCallTypes", "CallTypeID", "CallType", bOptional);
        }

        public static void ensureEquipmentCodeID(ref PIPTypes.eaCodeType EquipmentCode) {
            ensureID(ref EquipmentCode, "Equipment Code", "ICEquipmentCodes", "EquipmentCodeID", "EquipmentCode");
        }
        public static void ensureOnHoldCodeID(ref PIPTypes.eaCodeType OnHold) {
            ensureID(ref OnHold, "OnHold Code", "ShOnHoldCodes", "OnHoldCodeID", "OnHoldCode");
        }
        public static void ensureSalesCodeID(ref PIPTypes.eaCodeType SalesCode) {
            ensureID(ref SalesCode, "Sales Code", "ICSalesCodes", "SalesCodeID", "SalesCode");
        }
        public static void ensureSalesOrderTypeID(ref PIPTypes.eaCodeType OrderType) {
            ensureID(ref OrderType, "Sales Order Type", "SOOrderTypes", "OrderTypeID", "OrderType");
        }
        public static void ensureSalesOrderStatusID(ref PIPTypes.eaCodeType OrderStatus) {
            ensureID(ref OrderStatus, "Sales Order Status", "SOStatuses", "StatusID", "Status");
        }
        public static void ensureShipCodeID(ref PIPTypes.eaCodeType ShipMethod) {
            ensureID(ref ShipMethod, "Ship Method", "ShShipMethods", "ShipMethodID", "ShipMethod");
        }
        public static void ensureShAttribute(ref PIPTypes.eaCodeType ShAttribute) {
            ensureID(ref ShAttribute, "Custom Attribute", "SHAttributes", "SHAttributeID", "AttributeName");
        }
        public static void ensureTechnicianID(ref PIPTypes.eaCodeType Technician) {
            ensureTechnicianID(ref Technician, false);
        }
        public static void ensureTechnicianID(ref PIPTypes.eaCodeType Technician, bool bOptional) {
            ensureID(ref Technician, "Technician", "SHAgents", "AgentID", "AgentNumber", bOptional);
        }
        public static void ensureTermID(ref PIPTypes.eaCodeType Term) {
            ensureID(ref Term, "Term", "ShTerms", "TermID", "Term");
        }
        public static void ensureTerm(ref PIPTypes.eaCodeType Term) {
            ensureCode(ref Term, "Term", "ShTerms", "TermID", "Term");
        }
        /// <summary>
        /// Resolves a missing call number from a known call ID, the reverse of ensureCallID.
        /// </summary>
        public static void ensureCallNumber(ref PIPTypes.eaCodeType CallNumber) {
            ensureCode(ref CallNumber, "Call", "SCCalls", "CallID", "CallNumber");
        }
        public static void ensureSONumber(ref PIPTypes.eaCodeType SONumber) {
            ensureCode(ref SONumber, "SalesOrder", "SOOrders", "SOID", "SONumber");
        }
        public static void ensureSQID(ref PIPTypes.eaCodeType SQNumber) {
            ensureID(ref SQNumber, "SalesQuote", "SOQuotes", "QuoteID", "QuoteNumber");
        }
        public static void ensureSQNumber(ref PIPTypes.eaCodeType SQNumber) {
            ensureCode(ref SQNumber, "SalesQuote", "SOQuotes", "QuoteID", "QuoteNumber");
        }

        public static void ensurePONumber(ref PIPTypes.eaCodeType PONumber) {
            ensureCode(ref PONumber, "PurchaseOrder", "POOrders", "POID", "PONumber");
        }
        public static void ensurePOReceiptNumber(ref PIPTypes.eaCodeType POReceiptNumber) {
            ensureCode(ref POReceiptNumber, "PurchaseOrderReceipt", "POReceipts", "ReceiptID", "ReceiptNumber");
        }
        public static void ensurePOVoucherNumber(ref PIPTypes.eaCodeType POVoucherNumber) {
            ensureCode(ref POVoucherNumber, "PurchaseOrderVoucher", "APVouchers", "VoucherID", "VoucherNumber");
        }
        public static void ensureStatusCode(ref PIPTypes.eaCodeType StatusCode) {
            ensureCode(ref StatusCode, "Call Status", "SCCallStatusTypes", "TypeID", "Type");
        }

        /// <summary>
        /// Resolves a transfer order's ID from its number when the ID is missing or not positive.
        /// </summary>
        public static void ensureTOID(ref PIPTypes.eaCodeType TONumber) {
            ensureID(ref TONumber, "TO", "ICTransferOrders", "TOID", "TONumber");
        }


        public static void ensureBinID(ref PIPTypes.eaCodeType Bin) {
            ensureBinID(ref Bin, false);
        }
        public static void ensureBinID(ref PIPTypes.eaCodeType Bin, bool bOptional) {
            ensureID(ref Bin, "Bin", "ICBins", "BinID", "Bin", bOptional);
        }
        public static void ensureBin(ref PIPTypes.eaCodeType Bin) {
            ensureCode(ref Bin, "Bin", "ICBins", "BinID", "Bin");
        }

        /// <summary>
        /// Returns 0 when no technician matches or the lookup fails, because getIDFromNumber
        /// absorbs every exception.
        /// </summary>
        public static int getTechnicianIDFromNumber(string TechnicianNumber) {
            return getIDFromNumber("SHAgents", "AgentID", "AgentNumber", TechnicianNumber);
        }

        public static void ensureExportModuleID(ref PIPTypes.eaCodeType ExportModule) {
            ensureID(ref ExportModule, "ExportModule", "SHExportModules", "SHExportModuleID", "ModuleName");
        }
        public static void ensureShipMethodID(ref PIPTypes.eaCodeType ShipMethod) {
            ensureID(ref ShipMethod, "ShipMethod", "SHShipMethods", "ShipMethodID", "ShipMethod");
        }
        public static void ensureVendorID(ref PIPTypes.eaCodeType VendorNumber) {
            ensureID(ref VendorNumber, "Vendor", "APVendors", "VendorID", "VendorNumber");
        }
        public static void ensureVendorNumber(ref PIPTypes.eaCodeType VendorNumber) {
            ensureCode(ref VendorNumber, "Vendor", "APVendors", "VendorID", "VendorNumber");
        }

        public static void ensureMeterSourceID(ref PIPTypes.eaCodeType MeterSource)
        {
            ensureID(ref MeterSource, "MeterSource", "MTMeterSources", "MeterSourceID", "MeterSource");
        }
        public static void ensureMeterTypeID(ref PIPTypes.eaCodeType MeterType)
        {
            ensureID(ref MeterType, "MeterType", "MTMeterTypes", "MeterTypeID", "MeterType");
        }
        public static void ensureGLAccount(ref PIPTypes.eaCodeType GLAccount)
        {
            ensureID(ref GLAccount, "GLAccount", "GLAccounts", "AccountID", "AccountNumber");
        }
        public static void ensureGLDept(ref PIPTypes.eaCodeType GLDept) {
            ensureID(ref GLDept, "GLDept", "GLDepts", "DeptId", "DeptNumber");
        }
        public static void ensureGLBranch(ref PIPTypes.eaCodeType GLBranch)
        {
            ensureID(ref GLBranch, "GLBranch", "GLBranches", "BranchID", "BranchNumber");
        }
        public static void ensureGLDivision(ref PIPTypes.eaCodeType GLDivision)
        {
            ensureID(ref GLDivision, "GLDivision", "GLDivisions", "DivisionID", "DivisionNumber");
        }
        

        // generic validation routines
        private static void ensureID(ref PIPTypes.eaCodeType eaCode, string EntityName, string EntityTable, string EntityID, string EntityCode) {
            // Shorthand for the required form: a pair without a usable ID or code always throws.
            ensureID(ref eaCode, EntityName, EntityTable, EntityID, EntityCode, false);
        }
        /// <summary>
        /// Leaves a valid positive ID untouched, even if it does not exist in the table. Only a
        /// missing or non-positive ID triggers a lookup by code. With bOptional set, a pair whose
        /// Valid flag is false is accepted as it is and not looked up.
        /// </summary>
        private static void ensureID(ref PIPTypes.eaCodeType eaCode, string EntityName, string EntityTable, string EntityID, string EntityCode, bool bOptional) {
            if (bOptional && !eaCode.Valid) return;
            if (!eaCode.ID.Valid || eaCode.ID <= 0) {
                // A missing ID must be backed by a non-empty code, otherwise no lookup is
                // attempted.
                if (eaCode.Code.Value.Length == 0) {
                    throw new Exception(EntityName + " not specified.  It must be specified by supplying the ID or Code value.");
                }
                // getIDFromNumber returns 0 on any failure, so an unmatched code appears here as
                // ID 0 and is reported as an invalid code.
                eaCode.ID = getIDFromNumber(EntityTable, EntityID, EntityCode, eaCode.Code.Value);
                if (!eaCode.ID.Valid || eaCode.ID <= 0) {
                    throw new Exception(EntityName + " not identified.  Invalid Code (" + eaCode.Code.Value + ") specified.");
                }
            }
        }
        /// <summary>
        /// Builds a single-value lookup. The table and column names go in through
        /// addPreparedString, and the code value goes in through addString. The match uses LIKE,
        /// not equality, and every error, including no row, becomes 0.
        /// </summary>
        private static int getIDFromNumber(string EntityTable, string EntityID, string EntityCode, string EntityCodeValue) {
            SQLString sqlText = new SQLString();
            sqlText.Append("SELECT [@EntityID] FROM [@EntityTable] WHERE [@EntityCode] LIKE [@EntityCodeValue]");
            sqlText.addPreparedString("@EntityID", EntityID);
            sqlText.addPreparedString("@EntityTable", EntityTable);
            sqlText.addPreparedString("@EntityCode", EntityCode);
            sqlText.addString("@EntityCodeValue", EntityCodeValue);
            try {
                return Connection.GetSingleDBValueInt(sqlText.getSQLString());
            } catch {
                return 0;
            }
        }
        /// <summary>
        /// Mirror of ensureID: leaves a non-empty valid code alone and looks up a missing code from
        /// a positive ID. There is no optional form, and an ID at or below zero always throws.
        /// </summary>
        private static void ensureCode(ref PIPTypes.eaCodeType eaCode, string EntityName, string EntityTable, string EntityID, string EntityCode) {
            if (!eaCode.Code.Valid || eaCode.Code.Value.Length <= 0) {
                if (eaCode.ID.Value <= 0) {
                    throw new Exception(EntityName + " not specified.  It must be specified by supplying the ID or Code value.");
                }
                // getNumberFromID returns an empty string on any failure, so an unmatched ID fails
                // the length test below and is reported as an invalid ID.
                eaCode.Code = getNumberFromID(EntityTable, EntityID, EntityCode, eaCode.ID.Value);
                if (!eaCode.Code.Valid || eaCode.Code.Value.Length <= 0) {
                    throw new Exception(EntityName + " not identified.  Invalid ID (" + eaCode.ID.Value.ToString() + ") specified.");
                }
            }
        }
        /// <summary>
        /// Reverse of getIDFromNumber: an exact-ID lookup of the code column, with every error,
        /// including no row, turned into an empty string.
        /// </summary>
        private static string getNumberFromID(string EntityTable, string EntityID, string EntityCode, int EntityIDValue) {
            SQLString sqlText = new SQLString();
            sqlText.Append("SELECT [@EntityCode] FROM [@EntityTable] WHERE [@EntityID] = [@EntityIDValue]");
            sqlText.addPreparedString("@EntityCode", EntityCode);
            sqlText.addPreparedString("@EntityTable", EntityTable);
            sqlText.addPreparedString("@EntityID", EntityID);
            sqlText.addInt("@EntityIDValue", EntityIDValue);
            try {
                return Connection.GetSingleDBValueString(sqlText.getSQLString());
            } catch {
                return "";
            }
        }
    

        /// <summary>
        /// An empty stamp maps to SQL Server's minimum datetime. Formatting and parsing both use
        /// the current culture, so a stamp made by StampFromTime round-trips only under the same
        /// culture settings. A null stamp reaches DateTime.Parse and throws ArgumentNullException.
        /// </summary>
        public static DateTime TimeFromStamp(string timeStamp) {
            if (timeStamp == "") {
                timeStamp = System.Data.SqlTypes.SqlDateTime.MinValue.Value.ToString();
            }
            return DateTime.Parse(timeStamp);
        }
        public static string StampFromTime(DateTime time) {
            return time.ToString();
        }

        /// <summary>
        /// Opens the shared connection on the CoSystem catalog, reads the company's database name
        /// from CoCompanies, then switches the same connection to that database. Every failure,
        /// including a null company, is rethrown as an ApplicationException prefixed with the
        /// executing application's name, with the original exception as the inner one.
        /// </summary>
        public static void CreateConnection(string CompanyID) {
            try {
                // logon to the coSystem database to find out the database to connect to
                if (CompanyID == null) {
                    throw new Exception("Company not specified.");
                }
                string strDBUserID;
                string strDBPassword;
                string strDBServer;
                GetDBAuthInfo(out strDBUserID, out strDBPassword, out strDBServer);
                string strDBName = "CoSystem";
                Connection.OpenConnection(strDBServer, strDBName, strDBUserID, strDBPassword, "DORRORELWebServices_PublicAPI", true);
                SQLString sqlText = new SQLString();
                sqlText.Append("SELECT DBName FROM CoCompanies WHERE CompanyID=[@CompanyID]");
                sqlText.addString("@CompanyID", CompanyID);
                try {
                    strDBName = Connection.GetSingleDBValueString(sqlText.getSQLString());
                    // An empty database name is treated the same as a failed query, so the
                    // connection is closed and the company is reported as missing.
                    if (strDBName == "") {
                        throw new Exception();
                    }
                } catch {
                    Connection.CloseConnection();
                    throw new Exception("Company " + CompanyID + " does not exist or is not accessible.");
                }
                Connection.ChangeDatabase(strDBName, false);
            } catch (Exception exc) {
                throw new ApplicationException(Common.ExecutingAppName + ":  " + exc.Message, exc);
            }
        }

        /// <summary>
        /// Runs a script file inside a named transaction on the company database. The transaction
        /// is committed only when RunScriptFromFile reports success. A false result or any
        /// exception rolls it back and rethrows. The connection stays open on return.
        /// </summary>
        public static bool runScriptFromFile(string Filename, string CompanyID) {
            CreateConnection(CompanyID);
            Connection.BeginTrans("ServerUpdate");
            try {
                string Error;
                if (Connection.RunScriptFromFile(Filename, out Error)) {
                    Connection.CommitTrans("ServerUpdate");
                } else {
                    throw new System.Exception(Error);
                }
            } catch (Exception exc) {
                Connection.RollbackTrans("ServerUpdate");
                throw (exc);
            }
            return true;
        }
        /// <summary>
        /// Runs caller-supplied SQL against the company database with implicit transactions
        /// switched on and a ROLLBACK after it. The result sets are returned, but changes made by
        /// the statement are undone before the batch ends. The connection stays open on return.
        /// </summary>
        public static DataSet GetDSfromQuery(string sql, string CompanyID, AuthInfo Auth) {
            CreateConnection(CompanyID);
            Authorize(Auth);
            try {
                // this will throw an exception if the query is invalid.
                sql = "SET IMPLICIT_TRANSACTIONS ON \n" +
                sql + " \n" +
                "ROLLBACK \n" +
                " SET IMPLICIT_TRANSACTIONS OFF\n";

                SqlConnection sqlConn = Connection.InternalConnection();
                return ExecuteSql(sql, sqlConn);

            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Authorizes against whatever database the shared connection currently points to. It does
        /// not open one itself, so a connection must already be open.
        /// </summary>
        public static DataSet GetSQLServerVersion(AuthInfo Auth) {
            Authorize(Auth);
            try {
                // this will throw an exception if the query is invalid.
                string sql = "SELECT SERVERPROPERTY('productversion') AS Version";
                SqlConnection sqlConn = Connection.InternalConnection();
                return ExecuteSql(sql, sqlConn);

            } catch (Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// Runs a text command and fills a new DataSet with every result set it produces. Returns
        /// that DataSet when at least one table came back, since each table's DataSet property is
        /// the set that owns it, and null when the command returned no rows-producing result.
        /// </summary>
        public static DataSet ExecuteSql(string cmd, SqlConnection sqlConn) {
            SqlCommand sqlSelect = new SqlCommand();
            sqlSelect.Connection = sqlConn;
            sqlSelect.CommandType = CommandType.Text;
            sqlSelect.CommandText = cmd;

            SqlDataAdapter daBuilder = new SqlDataAdapter();
            daBuilder.SelectCommand = sqlSelect;

            // - Create a DataSet object to hold the result set
            DataSet SchemaDataSet = new DataSet();
            // - Call the SqlDataAdapter.Fill method, passing your DataSet object
            daBuilder.Fill(SchemaDataSet);
            int count = SchemaDataSet.Tables.Count;
            if (count > 0) {
                return SchemaDataSet.Tables[count - 1].DataSet;

            }
            return null;
        }

        /// <summary>
        /// Opens the company connection, authorizes, and returns the first column of the first row.
        /// The finally block closes and disposes the connection object returned by
        /// InternalConnection on both success and failure.
        /// </summary>
        public static object ExecuteSqlScalar(AuthInfo auth, string sql) {
            object returnVal = null;
            CreateConnection(auth.CompanyID);
            Authorize(auth);
            SqlCommand sqlCmd = new SqlCommand(sql);
            SqlConnection sqlConn = Connection.InternalConnection();
            try {
                sqlCmd.Connection = sqlConn;
                returnVal = sqlCmd.ExecuteScalar();
                return returnVal;
            } catch (Exception e) {
                throw e;
            } finally {
                sqlConn.Close();
                sqlConn.Dispose();
                sqlCmd = null;
                sqlConn = null;
            }
        }
        /// <summary>
        /// Runs a non-query statement on the company database. It returns true or throws, never
        /// false, and closes and disposes the connection object in the finally block.
        /// </summary>
        public static bool ExecuteSql(AuthInfo auth, string sql) {

            CreateConnection(auth.CompanyID);
            Authorize(auth);
            SqlCommand sqlCmd = new SqlCommand(sql);
            SqlConnection sqlConn = Connection.InternalConnection();
            try {
                sqlCmd.Connection = sqlConn;
                sqlCmd.ExecuteNonQuery();
                return true;
            } catch (Exception e) {
                throw e;
            } finally {
                sqlConn.Close();
                sqlConn.Dispose();
                sqlCmd = null;
                sqlConn = null;
            }
        }

        /// <summary>
        /// Reports whether any of the three connection settings can be found. A failure to read
        /// them returns false instead of throwing, and one non-empty value is enough to return
        /// true.
        /// </summary>
        public static bool isDBAuthInfoSet() {
            string strDBUserID;
            string strDBPassword;
            string strDBServer;
            try {
                GetDBAuthInfo(out strDBUserID, out strDBPassword, out strDBServer);
            } catch {
                return false;
            }
            if (!String.IsNullOrEmpty(strDBUserID) || !String.IsNullOrEmpty(strDBPassword) || !String.IsNullOrEmpty(strDBServer)) {
                return true;
            } else {
                return false;
            }

        }

        /// <summary>
        /// Opens a separate, non-pooled connection straight to the CoSystem catalog, without using
        /// the shared Connection. It returns the database server's current time. Failures propagate
        /// to the caller, and the connection is closed and disposed in all cases.
        /// </summary>
        public static DateTime testConnection() {
            SqlConnection sqlConn = null;
            try {
                string strDBUserID;
                string strDBPassword;
                string strDBServer;
                string strDBName = "cosystem";

                GetDBAuthInfo(out strDBUserID, out strDBPassword, out strDBServer);
                sqlConn = new SqlConnection(String.Format(
                    "Pooling=false;Application Name=DG_PIP;User ID={0};Password={1};Initial Catalog={2};Data Source={3};",
                    strDBUserID, strDBPassword, strDBName, strDBServer));
                sqlConn.Open();
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand() { CommandText = "SELECT GETDATE()", CommandType = System.Data.CommandType.Text, Connection = sqlConn };
                // GETDATE returns a datetime, so the unboxing cast to DateTime matches what
                // ExecuteScalar returns.
                DateTime d = (DateTime)cmd.ExecuteScalar();
                cmd.Dispose();
                return d;
            } finally {
                if (sqlConn != null) {
                    if (sqlConn.State == ConnectionState.Open) sqlConn.Close();
                    sqlConn.Dispose();
                }
                sqlConn = null;
            }
        }


        /// <summary>
        /// Needs a live HTTP request. Outside one, HttpContext.Current is null and reading this
        /// property throws NullReferenceException.
        /// </summary>
        public static string ApplMDPath {
            get {
                return System.Web.HttpContext.Current.Request.ServerVariables["APPL_MD_PATH"];

            }
        }



        /// <summary>
        /// Tries application settings first and returns them when both server and password are
        /// non-empty. If they are incomplete or reading them throws, it falls through to the
        /// registry. The out values are assigned on every path that does not throw.
        /// </summary>
        static void GetDBAuthInfo(out string sUserID, out string sPassword, out string sServer) {
            try {
                // First check and see if the web.config stuff is in there
                DG.Common.Utils.Encryption.RijndaelHelper helper = new DG.Common.Utils.Encryption.RijndaelHelper("enmParameterType.passwordenc");
                sUserID = System.Configuration.ConfigurationManager.AppSettings["DatabaseUser"];
                sPassword = helper.Decrypt(System.Configuration.ConfigurationManager.AppSettings["DatabasePassword"]);
                sServer = System.Configuration.ConfigurationManager.AppSettings["DatabaseServer"];

                if (!String.IsNullOrEmpty(sServer) && !String.IsNullOrEmpty(sPassword))
                    return;

            } catch { }

            // Registry lookup order: the per-application subkey, built from the request's
            // APPL_MD_PATH, through the WOW helper and then through a plain OpenSubKey. After that
            // comes the shared subkey in the same two ways. The first key found wins.
            try {
                string subKeyPath = @"Software\FenraRa Inc\Shared\Web\" + ApplMDPath;
                string altSubKeyPath = @"Software\FenraRa Inc\Shared";
                Microsoft.Win32.RegistryKey key = DG.Utils.Registry.WOWRegistryHelper.openSubKey(Microsoft.Win32.Registry.LocalMachine, subKeyPath);
                if (key == null) key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKeyPath);
                if (key == null) key = DG.Utils.Registry.WOWRegistryHelper.openSubKey(Microsoft.Win32.Registry.LocalMachine, altSubKeyPath);
                if (key == null) key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(altSubKeyPath);
                if (key != null) {
                    // The value names "1", "2" and "3" hold the server, user and password. A
                    // missing value makes ToString throw, which the catch below turns into a
                    // configuration error.
                    sServer = key.GetValue("1").ToString();
                    sUserID = key.GetValue("2").ToString();
                    sPassword = key.GetValue("3").ToString();
                    // Each stored value is decoded with SimpleCrypt in decrypt mode under the
                    // current encryption type. The key is the UnMangle form of Tools.TOOL.
                    sPassword = Tools.SimpleCrypt(Tools.CurrentEncType, sPassword, Tools.UnMangle(Tools.TOOL), false);
                    sUserID = Tools.SimpleCrypt(Tools.CurrentEncType, sUserID, Tools.UnMangle(Tools.TOOL), false);
                    sServer = Tools.SimpleCrypt(Tools.CurrentEncType, sServer, Tools.UnMangle(Tools.TOOL), false);
                } else {
                    throw new ApplicationException(Common.ExecutingAppName + "Application registry config key not found.");
                }
            } catch (Exception exc) {
                throw new ApplicationException(Common.ExecutingAppName + "Application is not properly configured.  Unable to obtain database connection information.", exc);
            }
        }
        public static void CloseConnection() {
            Connection.CloseConnection();
        }

        /// <summary>
        /// Authorizes without a license check. The bCheckLicense flag is not read by the
        /// two-argument overload.
        /// </summary>
        public static void Authorize(AuthInfo auth) {
            Authorize(auth, false);
        }

        /// <summary>
        /// Checks that the caller's API version and the database version are both supported, then
        /// verifies the user's password. Success returns silently, and every failure throws.
        /// Common.AppUserName and Common.Company are set as side effects, so later database work
        /// runs under this user.
        /// </summary>
        public static void Authorize(AuthInfo auth, bool bCheckLicense) {
            Common.AppUserName = auth.User.Trim();
            // A version shorter than five characters is rejected here, before any Substring(0, 5)
            // call below can run on it.
            if (auth.CompanyID.Length <= 0 || auth.User.Length <= 0 || auth.Version.Length < 5) {
                throw new Exception("Authorization parameters not properly supplied.  Some values are missing.");
            }
            string[] apiSupportedDBVersions = pipUtils.GetAPISupportedDBVersions();
            // make sure the API version passed in is supported by the database
            string s = "";
            try {
                // Reads the database version from the company database, so the shared connection
                // must already point at that database through CreateConnection.
                s = DG.DB.Connection.GetSingleDBValueString("SELECT Value FROM CoRegValues WHERE KeyID = 1 AND Name = 'version'");
                if (auth.Version == "")
                    auth.Version = s.Trim().Substring(0, 5);
            } catch {
                throw new Exception("Incompatible API version.  Can't determine the database version.");
            }
            if (s.Length < 5) {
                throw new Exception("Incompatible API version.  Invalid database version.");
            }
            //verify at least major and minor versions are supported
            bool found = false;
            // The database only has to match a supported version in major and minor parts,
            // comparing the first three characters. Example: database "8.5.3" matches "8.5.0".
            for (int i = 0; i < apiSupportedDBVersions.Length && !found; i++) {
                if (s.Trim().Substring(0, 3) == apiSupportedDBVersions[i].Substring(0, 3))
                    found = true;
            }
            if (!found) {
                throw new Exception("Incompatible API version.  API version doesn't support the database version " + s + " .  The DORROREL Web services need to be upgraded.");
            }

            found = false;
            // The caller's version, unlike the database's, must equal a supported entry exactly in
            // its first five characters. Example: "8.5.3" is rejected even though "8.5.0" is
            // supported.
            for (int i = 0; i < apiSupportedDBVersions.Length && !found; i++) {
                if (auth.Version.Trim().Substring(0, 5) == apiSupportedDBVersions[i])
                    found = true;
            }
            if (!found) {
                Exception e2 = new Exception("Incompatible API version.  The API only supports the following versions: " +
                    string.Join(", ", apiSupportedDBVersions));
                throw e2;
            }
            if (auth.User.Length > 0) {
                // Major and minor are read as single characters at positions 0 and 2, which relies
                // on the one-digit "d.d.d" format. Example: "8.7.0" gives major 8 and minor 7.
                int majorVersion = Int32.Parse(auth.Version.Substring(0, 1));
                int minorVersion = Int32.Parse(auth.Version.Substring(2, 1));
                Common.AppUserName = auth.User.Trim();
                Common.Company = auth.CompanyID.Trim();
                // Versions below 8.1 compare a SimpleCrypt encryption of the supplied password,
                // keyed by the upper-cased user ID, with the stored CoUsers password for an active
                // user. If there is no active row, the stored password stays empty. Later versions
                // check the password through DGProtectedData.
                if (majorVersion < 8 || (majorVersion == 8 && minorVersion < 1)) {
                    string encryptedPassword = "";
                    string existingEPassword = "";
                    int protectionTypeID = 0;
                    SQLString sql = new SQLString();
                    try {
                        sql.Append("SELECT ");
                        sql.Append(" Password, ");
                        sql.Append(" EncType ");
                        sql.Append(" FROM CoUsers ");
                        sql.Append(" WHERE Active = 1 AND UserID = [@UserID]");
                        sql.addString("@UserID", auth.User);
                        Results rs;
                        if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                            existingEPassword = rs.FieldValueString("Password");
                            protectionTypeID = rs.FieldValueInt("EncType");
                        }
                        Connection.CloseResults(rs);
                        encryptedPassword = Tools.SimpleCrypt(protectionTypeID, auth.Password, auth.User.Trim().ToUpper(), true);
                    } catch (Exception) {
                        throw new Exception("Not authorized.  Web service refused authentication.");
                    }
                    Common.AppUserName = auth.User.Trim();
                    if (encryptedPassword != existingEPassword) {
                        throw new Exception("Not authorized.  Incorrect user or password.");
                    } else {
                        AuthorizedUserList.AddAuthorizedUser(auth.User, auth.Password);
                    }
                } else {
                    // Tests the supplied password against the protected CoUserPassword value
                    // stored for this user.
                    if (!DGProtectedData.Instance.TestValue(DGProtectedData.RequestContext.CoUserPassword, auth.User.Trim(), DGProtectedDataValue.enmCategory.CoUserPassword,
                               auth.User.Trim(), auth.Password)) {
                        throw new Exception("Not authorized.  Incorrect user or password.");
                    }
                    Common.AppUserName = auth.User.Trim();
                }
            } else {
                throw new Exception("Not authorized.  Web service refused authentication.  Invalid or incomplete information was given.");
            }
        }
        /// <summary>
        /// Takes a message and does nothing with it.
        /// </summary>
        static void LMHLogHandler(string sMsg) {
        }

        /// <summary>
        /// Asks the WS_IsInHostedMode procedure for its flag. A missing row or any exception gives
        /// false, and the result set is closed in finally whichever way the method exits.
        /// </summary>
        public static bool IsInHostedMode() {
            Results rs = null;
            try {
                DG.DB.Command cmd = new Command();
                cmd.SetProcedure("WS_IsInHostedMode");
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs)) {
                    return rs.NZFieldValueBool("InHostedMode");
                }

            } catch (Exception) {


            } finally {
                DG.DB.Connection.CloseResults(rs);
            }



            return false;
        }

        /// <summary>
        /// Resolves a part number through WS_SCResolvePartNumber with technician 0. A row with a
        /// positive ItemID replaces PartNumber with the item's code and returns true. A row with
        /// ItemID at or below zero blanks PartNumber. No row leaves PartNumber as it was; both of
        /// these last cases return false.
        /// </summary>
        public bool IdentifyPart(ref string PartNumber, out int ItemID) {
            bool found = false;
            ItemID = 0;
            Command cmd = new Command();
            Results rs = null;
            cmd.SetProcedure("WS_SCResolvePartNumber");
            cmd.AddInt("@TechnicianID", 0);
            cmd.AddString("@PartNumber", PartNumber);
            if (Connection.ExecuteCommandWithRs(cmd, out rs)) {
                ItemID = rs.NZFieldValueInt("ItemID");
                if (ItemID > 0) {
                    PartNumber = rs.FieldValueString("Item");
                    found = true;
                } else {
                    PartNumber = "";
                    found = false;
                }
            }
            Connection.CloseResults(rs);
            return found;
        }
        /// <summary>
        /// Collects the first column of every row that WS_ConfigCheck returns into a string array.
        /// No rows gives an empty array.
        /// </summary>
        public static string[] CheckConfig() {
            Command cmd = new Command();
            Results rs;
            cmd.SetProcedure("WS_ConfigCheck");
            ArrayList rList = new ArrayList();
            if (Connection.ExecuteCommandWithRs(cmd, out rs)) {
                while (rs.HasMoreRecords()) {
                    rList.Add(rs.NZFieldValue(0));
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return (string[])rList.ToArray(typeof(string));
        }
        /// <summary>
        /// Resolves the technician and then asks WS_FindTechBin for that technician's warehouse and
        /// bin. Both outputs start at ID 0. The result is true only when the row gives both a
        /// warehouse ID and a bin ID above zero.
        /// </summary>
        public bool GetTechBin(PIPTypes.eaCodeType TechNumber, out PIPTypes.eaCodeType Warehouse, out PIPTypes.eaCodeType Bin) {
            ensureTechnicianID(ref TechNumber);
            Warehouse = new PIPTypes.eaCodeType();
            Bin = new PIPTypes.eaCodeType();
            bool found = false;
            Warehouse.ID = 0;
            Bin.ID = 0;

            Command cmd = new Command();
            cmd.SetProcedure("WS_FindTechBin");
            cmd.AddInt("@TechnicianID", TechNumber.ID.Value);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs)) {
                FilleaCode(ref Warehouse, rs, "WareHouseID", "Warehouse");
                FilleaCode(ref Bin, rs, "BinID", "Bin");
                // A zero or negative ID from the row clears that pair through FilleaCode, so the
                // found test fails whenever either part is missing.
                if (Warehouse.ID > 0 && Bin.ID > 0) found = true;
            }
            Connection.CloseResults(rs);
            return found;
        }
        /// <summary>
        /// Like GetTechBin, but it also resolves the item and asks WS_FindTechBranchWarehouseBin
        /// for the stocking warehouse and bin of that item for the technician.
        /// </summary>
        public bool GetTechBranchWhsBin(PIPTypes.eaCodeType TechNumber, PIPTypes.eaCodeType Item, out PIPTypes.eaCodeType Warehouse, out PIPTypes.eaCodeType Bin) {
            ensureTechnicianID(ref TechNumber);
            ensureItemID(ref Item);
            Warehouse = new PIPTypes.eaCodeType();
            Bin = new PIPTypes.eaCodeType();
            bool found = false;
            Warehouse.ID = 0;
            Bin.ID = 0;

            Command cmd = new Command();
            cmd.SetProcedure("WS_FindTechBranchWarehouseBin");
            cmd.AddInt("@TechnicianID", TechNumber.ID.Value);
            cmd.AddInt("@ItemID", Item.ID.Value);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs)) {
                FilleaCode(ref Warehouse, rs, "WarehouseID", "Warehouse");
                FilleaCode(ref Bin, rs, "BinID", "Bin");
                if (Warehouse.ID > 0 && Bin.ID > 0) found = true;
            }
            Connection.CloseResults(rs);
            return found;
        }
        /// <summary>
        /// Moves stock from one technician's warehouse and bin to another's. Both locations come
        /// from GetTechBin, and a missing location for either technician throws before any transfer
        /// runs.
        /// </summary>
        public void TechToTechItemTransfer(PIPTypes.eaCodeType Item, PIPTypes.String_ex optSerialNumber, PIPTypes.Double_ex Quantity,
                        PIPTypes.eaCodeType FromTechnicianNumber, PIPTypes.eaCodeType ToTechnicianNumber) {
            pipUtils pipHelper = new pipUtils();
            PIPTypes.eaCodeType FromWarehouse;
            PIPTypes.eaCodeType FromBin;
            if (!pipHelper.GetTechBin(FromTechnicianNumber, out FromWarehouse, out FromBin)) {
                throw new Exception("Can't find Warehouse and Bin for Source Technician.");
            }
            PIPTypes.eaCodeType ToWarehouse;
            PIPTypes.eaCodeType ToBin;
            if (!pipHelper.GetTechBin(ToTechnicianNumber, out ToWarehouse, out ToBin)) {
                throw new Exception("Can't find Warehouse and Bin for Destination Technician.");
            }
            TransferItem(Item, optSerialNumber, Quantity, FromWarehouse, FromBin,
                    ToWarehouse, ToBin, "Web Service Tech to Tech Part Transfer.");
        }
        /// <summary>
        /// Moves stock into the technician's own bin. The source location is found per item by
        /// GetTechBranchWhsBin, and the destination by GetTechBin.
        /// </summary>
        public void WhsToTechItemTransfer(PIPTypes.eaCodeType Item, PIPTypes.String_ex optSerialNumber, PIPTypes.Double_ex Quantity,
                        PIPTypes.eaCodeType ToTechnicianNumber) {
            // given an item and a tech give me the Warehouse and Bin using
            // 1 - Tec Home bin, 2 Branch Home Bin, 3 Default's Bin
            ensureItemID(ref Item);
            pipUtils pipHelper = new pipUtils();
            PIPTypes.eaCodeType FromWarehouse;
            PIPTypes.eaCodeType FromBin;
            if (!pipHelper.GetTechBranchWhsBin(ToTechnicianNumber, Item, out FromWarehouse, out FromBin)) {
                throw new Exception("Can't find Source Warehouse and Bin.  This comes from the item's default bin in the default warehouse for the technician's branch.");
            }
            PIPTypes.eaCodeType ToWarehouse;
            PIPTypes.eaCodeType ToBin;
            if (!pipHelper.GetTechBin(ToTechnicianNumber, out ToWarehouse, out ToBin)) {
                throw new Exception("Can't find Warehouse and Bin for Destination Technician.");
            }
            pipHelper.TransferItem(Item, optSerialNumber, Quantity, FromWarehouse, FromBin,
                    ToWarehouse, ToBin, "Web Service Warehouse to Tech Transfer.");
        }
        /// <summary>
        /// Resolves or validates every reference before building the command, so a bad item,
        /// warehouse, bin, description or quantity throws before WS_ICTransfer runs. The serial
        /// number is passed without being checked and may be left invalid. The procedure always
        /// receives "admin" as its user.
        /// </summary>
        public void TransferItem(PIPTypes.eaCodeType Item, PIPTypes.String_ex optSerialNumber, PIPTypes.Double_ex Quantity,
        PIPTypes.eaCodeType SrcWhs, PIPTypes.eaCodeType SrcBin, PIPTypes.eaCodeType DestWhs, PIPTypes.eaCodeType DestBin, PIPTypes.String_ex Description) {
            ensureItemID(ref Item);
            ensureWarehouseID(ref SrcWhs);
            ensureWarehouseID(ref DestWhs);
            ensureBinID(ref SrcBin);
            ensureBinID(ref DestBin);
            ensureString("Description", Description);
            ensureDouble("Quantity", Quantity);
            Command cmd = new Command();
            cmd.SetProcedure("WS_ICTransfer");
            cmd.AddInt("@ItemID", Item.ID);
            cmd.AddString("@SerialNumber", optSerialNumber);
            cmd.AddDouble("@Quantity", Quantity);

            cmd.AddInt("@SrcWarehouseID", SrcWhs.ID);
            cmd.AddInt("@SrcBinID", SrcBin.ID);
            cmd.AddInt("@DestWarehouseID", DestWhs.ID);
            cmd.AddInt("@DestBinID", DestBin.ID);
            cmd.AddString("@Description", Description);
            cmd.AddString("@UserID", "admin");
            Connection.ExecuteCommand(cmd);
        }

        // rights constants, sync these with C++ code
        public enum CO_RIGHTS_ENUM : int {
            rSelect = 1,
            rInsert = 2,
            rUpdate = 4,
            rDelete = 8
        }
        /// <summary>
        /// Throws unless the user's rights mask shares at least one bit with the requested flags.
        /// Example: a request of 6 (create and edit) against rights of 4 (edit) passes. With rights
        /// of 1 (view only), it fails with the message "you need create, edit rights".
        /// </summary>
        public static void CheckRights(string sSecuredObjectID, CO_RIGHTS_ENUM nRightsFlag, AuthInfo auth) {
            int nRights = GetRights(auth.User, auth.CompanyID, sSecuredObjectID);
            if ((nRights & Convert.ToInt32(nRightsFlag)) == 0) {
                string operation = "";
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rDelete)) > 0) {
                    operation += "delete, ";
                }
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rInsert)) > 0) {
                    operation += "create, ";
                }
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rUpdate)) > 0) {
                    operation += "edit, ";
                }
                if ((Convert.ToInt32(nRightsFlag) & Convert.ToInt32(CO_RIGHTS_ENUM.rSelect)) > 0) {
                    operation += "view, ";
                }
                // Removes the trailing ", " left by the last appended operation name. An empty
                // operation string would make Substring throw, so the flag passed in must contain
                // at least one of the four bits.
                operation = operation.Substring(0, operation.Length - 2);
                string objDescription = DG.DB.Connection.GetSingleDBValueString("SELECT Description FROM CoSecuredObjects WHERE SecuredObjectID = " +
                    DG.DB.Utils.Basic.SQLQuotedString(sSecuredObjectID));
                throw new Exception("Insufficient rights for requested action.  (note: you need " + operation + " rights to " + objDescription + " to perform the requested action.)");
            }

        }
        /// <summary>
        /// Calls Co_GetRights and returns its input/output rights mask, which starts at 0 and is
        /// filled in by the procedure.
        /// </summary>
        static int GetRights(string sUserID, string sCompanyID, string sSecuredObjectID) {
            Command cmd = new Command();
            cmd.SetProcedure("Co_GetRights");
            cmd.AddString("@vs_UserID", sUserID);
            cmd.AddString("@vs_CompanyID", sCompanyID);
            cmd.AddString("@vs_SecuredObjectID", sSecuredObjectID);
            cmd.AddInt("@ri_Rights", 0, Command.ParameterDirection.compdInputOutput);
            Connection.ExecuteCommand(cmd);
            return cmd.ParameterInt("@ri_Rights");
        }

        /// <summary>
        /// Looks up an active checkout of a record: a checkout whose lease has not expired, for the
        /// module, record and company. If one is found, it fills in the holder's name (falling back
        /// to the lease's user ID when no CoUsers row matches), the checkout date, and iLocked = 1.
        /// Otherwise it sets iLocked to 0.
        /// </summary>
        public void CheckLock(ref LockInfo oLockInfo) {
            Results rs = null;
            SQLString sql = new SQLString();
            sql.Append("SELECT ");
            sql.Append("ISNULL(u.UserName, l.UserID) [UserName], ");
            sql.Append("c.CreateDate ");
            sql.Append("FROM CoSystem..CoCheckOuts c ");
            sql.Append("INNER JOIN CoSystem..LMLS l ON c.LeaseID = l.LeaseID ");
            sql.Append("LEFT JOIN CoUsers u ON l.UserID = u.UserID ");
            sql.Append("WHERE l.ExpireTime >= GetDate() ");
            sql.Append("AND Module = [@Module] ");
            sql.Append("AND RecordID = [@RecordID] ");
            sql.Append("AND l.CompanyID = [@CompanyID] ");
            sql.addInt("@Module", oLockInfo.Module);
            sql.addInt("@RecordID", oLockInfo.RecordID);
            sql.addString("@CompanyID", oLockInfo.CompanyID);
            if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                oLockInfo.UserName = rs.FieldValueString("UserName");
                oLockInfo.CheckOutDate = rs.FieldValueDateTime("CreateDate");
                oLockInfo.iLocked = 1;
                oLockInfo.UpdateLockMessage();
            } else {
                oLockInfo.iLocked = 0;
            }
        }


        /// <summary>
        /// Returns the ID of the active, base-type 1 sales order type whose name equals OrderType
        /// exactly. If no row is found, it returns Basic.IDNull.
        /// </summary>
        public int GetActiveSalesOrderTypeIDForCode(string OrderType) {

            Results rs = null;
            SQLString sql = new SQLString();

            int returnVal = Basic.IDNull;


            if (!String.IsNullOrWhiteSpace(OrderType)) {
                sql.Append("SELECT o.OrderTypeID ");
                sql.Append("FROM SOOrderTypes o ");
                sql.Append("WHERE o.OrderType = [@OrderType] and o.BaseTypeID = 1 ");
                sql.Append("and o.Active = 1");

                sql.addString("@OrderType", OrderType);
            }

            if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                returnVal = rs.FieldValueInt("OrderTypeID");
            }

            return returnVal;
        }

        /// <summary>
        /// Returns the lowest ID among active sales order types with base type 1, or Basic.IDNull
        /// when there are none.
        /// </summary>
        public int GetDefaultActiveSalesOrderTypeID() {

            Results rs = null;
            SQLString sql = new SQLString();
            int returnVal = Basic.IDNull;

            sql.Append("SELECT top 1 o.OrderTypeID ");
            sql.Append("FROM SOOrderTypes o ");
            sql.Append("WHERE o.BaseTypeID = 1 ");
            sql.Append("and o.Active = 1");
            // so if INV is active, get it... otherwise SA
            sql.Append("ORDER BY o.OrderTypeID ");

            if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                returnVal = rs.FieldValueInt("OrderTypeID");
            }

            return returnVal;
        }

        /// <summary>
        /// Sets only the ID, never the code. A non-blank code looks up the exact active type, and a
        /// blank code takes the default lowest-ID active type. If neither finds a row, the ID is 0.
        /// </summary>
        public void CheckOrderType(ref PIPTypes.eaCodeType OrderType) {
            Results rs = null;
            SQLString sql = new SQLString();
            if (!String.IsNullOrWhiteSpace(OrderType.Code.Value)) {
                sql.Append("SELECT o.OrderTypeID ");
                sql.Append("FROM SOOrderTypes o ");
                sql.Append("WHERE o.OrderType = [@OrderType] and o.BaseTypeID = 1 ");
                sql.Append("and o.Active = 1");

                sql.addString("@OrderType", OrderType.Code.Value);
            } else {
                
                sql.Append("SELECT top 1 o.OrderTypeID ");
                sql.Append("FROM SOOrderTypes o ");
                sql.Append("WHERE o.BaseTypeID = 1 ");
                sql.Append("and o.Active = 1");
                // so if INV is active, get it... otherwise SA
                sql.Append("ORDER BY o.OrderTypeID ");
             
            }
          
            if (Connection.ExecuteSQLStringWithRs(sql, out rs)) {
                OrderType.ID = rs.FieldValueInt("OrderTypeID");
            } else {
                OrderType.ID = 0;
            }

        }
        /// <summary>
        /// Asks Co_GetCounter for the counter of this table and column through an input/output
        /// parameter. The int result is widened to long.
        /// </summary>
        public static long GetCounter(string sTable, string sColumn) {
            Command cmd = new Command();
            cmd.SetProcedure("Co_GetCounter");
            cmd.AddString("@vs_TableName", sTable);
            cmd.AddString("@vs_ColumnName", sColumn);
            cmd.AddInt("@ri_Counter", 0, Command.ParameterDirection.compdInputOutput);
            Connection.ExecuteCommand(cmd);
            return cmd.ParameterInt("@ri_Counter");
        }

        /// <summary>
        /// Looks up the company that owns a database name in the CoSystem catalog. It opens its own
        /// connection for this and closes it in finally, so no connection is left open when it
        /// returns or throws.
        /// </summary>
        public static string GetCompanyIDByDBName(string DBName) {

            string returnVal = string.Empty;

            if (DBName == null) {
                throw new Exception("Database name not specified.");
            }

            string strDBUserID;
            string strDBPassword;
            string strDBServer;
            GetDBAuthInfo(out strDBUserID, out strDBPassword, out strDBServer);
            string strDBName = "CoSystem";
            Connection.OpenConnection(strDBServer, strDBName, strDBUserID, strDBPassword, "DORRORELWebServices_PublicAPI");
            SQLString sqlText = new SQLString();
            sqlText.Append("SELECT CompanyID FROM CoCompanies WHERE DBName=[@DBName]");
            sqlText.addString("@DBName", DBName);
            try {
                returnVal = Connection.GetSingleDBValueString(sqlText.getSQLString());
            } catch {
                throw new Exception("Cannot retrieve company name for the db name: " + DBName);
            } finally {
                Connection.CloseConnection();
            }

            return returnVal;
        }

        /// <summary>
        /// Reads ServerVersion from the CoSystem registry values and then closes the shared
        /// connection, even if the read throws.
        /// </summary>
        public static string GetServerVersion() {
            try {
                string returnString = DG.DB.Utils.Core.GetCoSystemRegValueString("ServerVersion");
                return returnString;
            } finally {
                DG.DB.Connection.CloseConnection();
            }

        }

        internal class Tools {
            public const string EXECPWDKY = "executivepwd";
            public const string RDPWDKY = "readonlypwd";
            /// <summary>
            /// Passed through UnMangle to form the SimpleCrypt key used for registry credentials.
            /// </summary>
            public const string TOOL = "ÅäòÞòt\u00A0ÆáÜ§è\u00A0ÞðÊî@ôÐå@óàåÆéÌéÊä@æÒìÊ.";
            public const string COEXECUSER = "coexecutive";
            public const int CurrentEncType = 1;

            /// <summary>
            /// Turns each character into a 7-bit character, with '.' kept as it is. Characters at
            /// even positions keep their low 7 bits, and characters at odd positions are shifted
            /// right one bit and then masked. Example: code 200 becomes 72 at index 0 and 100 at
            /// index 1. The mask keeps the result within ASCII, which is why Encoding.ASCII in
            /// SimpleCrypt sees no characters it would replace.
            /// </summary>
            public static string UnMangle(string sMangled) {
                int length = sMangled.Length;
                char[] source = sMangled.ToCharArray();
                char[] result = new char[length];
                for (int i = 0; i < length; i++) {
                    if (source[i] == '.') {
                        result[i] = source[i];
                    } else if (i % 2 == 0) {
                        result[i] = (char)(source[i] & 0x7F);
                    } else {
                        result[i] = (char)((source[i] >> 1) & 0x7F);
                    }
                }
                return new string(result);
            }

            /// <summary>
            /// A symmetric byte XOR scheme: the same routine encrypts and decrypts, with
            /// bEncrypting choosing the direction. For a nonzero iEncType, ciphertext is Base64.
            /// For type 0, both sides stay ASCII strings. Each byte is XORed with the next key byte
            /// (cycling through the key), with the previous plaintext byte (42 for the first byte)
            /// and with a position term.
            /// </summary>
            public static string SimpleCrypt(int iEncType, string sTextValue, string sKeyValue, bool bEncrypting) {
                byte[] keyBytes = Encoding.ASCII.GetBytes(sKeyValue);
                byte[] input;
                // Sized from the input text's length. When decoding Base64 the decoded bytes are
                // fewer than that, so the unused zero bytes at the end are removed by the "\0"
                // replace below.
                byte[] output = new byte[sTextValue.Length];
                if (iEncType != 0 && !bEncrypting) {
                    input = Convert.FromBase64String(sTextValue);
                } else {
                    input = Encoding.ASCII.GetBytes(sTextValue);
                }
                short previous = 42;
                short keyIndex = 0;
                short keyLength = (short)sKeyValue.Length;
                for (int i = 0; i < input.Length; i++) {
                    short current = input[i];
                    short keyChar = keyBytes[keyIndex];
                    float position = i + 1;
                    // The position term is Math.Round((i + 1) / 3) modulo 255. Example: i = 0
                    // gives 0, i = 1 and i = 2 give 1, and i = 4 gives 2. Quotients of whole
                    // numbers by 3 are never exactly .5, so the rounding mode does not matter.
                    short value = (short)(current ^ keyChar ^ previous ^ (short)(Math.Round((double)(position / 3f)) % 255d));
                    output[i] = (byte)value;
                    // The chain always feeds back the plaintext byte. When encrypting that is the
                    // input byte, and when decrypting it is the output byte, which is why one
                    // routine can reverse itself.
                    previous = bEncrypting ? current : value;
                    keyIndex++;
                    if (keyIndex == keyLength) {
                        keyIndex = 0;
                    }
                }
                string result;
                if (iEncType != 0 && bEncrypting) {
                    result = Convert.ToBase64String(output);
                } else {
                    result = Encoding.ASCII.GetString(output);
                    // Removing NUL characters also removes any zero byte that was part of a real
                    // decoded value.
                    result = result.Replace("\0", "");
                }
                return result;
            }
        }
    }
}
