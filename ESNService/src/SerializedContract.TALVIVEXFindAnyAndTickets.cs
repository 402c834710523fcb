/*
 * Exposes three service operations that check a caller's rights against a database instance and
 * run stored procedures: one searches customers, contacts, equipment contracts and items not on
 * contract, one updates a ticket, and one inserts a ticket. Each builds an AuthInfo from the
 * caller's credentials, calls ValidateRights, and checks its inputs, returning early with a
 * FAILURE status on the first problem. It then calls its procedure and reports SUCCESS. Every
 * operation returns a collection holding one status object. Exceptions are logged through _oLog
 * and returned as FAILURE with the exception message, and a finally block closes the database
 * connection on every exit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Configuration;
using System.ServiceModel.Web;
using log4net;
using log4net.Config;

namespace PriviLix.GARBERO.ESNService
{
    [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "This is just a service REST interface, no point adding extra authentication.")]
    public partial class SerializedContract : ISerializedContract
    {

        #region "PRIVILIX DHD Specific Data Calls"
        
        /// <summary>
        /// Searches on one filter string and returns one page of results for each requested
        /// category. Paging is passed to DHD_FindAny, and each category brings back its own "more"
        /// flag. The procedure's result sets are read in a fixed order: customers, contacts,
        /// equipment contracts, then items not on contract. The returned collection holds a single
        /// talviVexFindAny carrying the category lists, the flags and the status.
        /// </summary>
        public TALVIVEXFindAny TALVIVEXFindAny(string pgmid, string userid, string password, string dataBaseInstance, string filter, bool getCustomers, bool getContacts, bool getEquipmentContracts, int currentPage, int pageSize, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only dataBaseInstance falls back to the
            // DefaultDataBaseInstance app setting, so "  " selects the configured instance.
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The outer collection is what callers receive. The single inner object is filled in
            // and added on whichever path exits the method.
            TALVIVEXFindAny oReturnFindAny = new TALVIVEXFindAny();
            talviVexFindAny oDefaultReturnFindAny = new talviVexFindAny();

            try
            {
                //Validate Authentication
                SolmeNo.AuthInfo oAuthInfo = new SolmeNo.AuthInfo();
                // The same credential shape, with the fixed version string "8.5.0", is built by
                // all three operations in this file before ValidateRights.
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sCompanyID;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";

                // The rights code comes from the first true flag in this order. getCustomers uses
                // RightsCode.ViewRights, otherwise getContacts uses 2, and anything else uses 12.
                // For example, getCustomers=false and getContacts=true checks code 2, while a
                // request for equipment contracts only checks 12.
                if (getCustomers)
                    SolmeNo.DBUtils.ValidateRights(oAuthInfo, "TALVIVEXFindAny", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);
                else if (getContacts)
                    SolmeNo.DBUtils.ValidateRights(oAuthInfo, "TALVIVEXFindAny", 2, true);
                else
                    SolmeNo.DBUtils.ValidateRights(oAuthInfo, "TALVIVEXFindAny", 12, true);

                //Get Additional Settings
                bool bGetItemsNotOnContract = false;
                // Only the GETITEMSNOTONCONTRACT key is recognised. The key is upper-cased before
                // comparing, so any casing matches, and the value must lower-case to "true".
                // Because the loop never stops early, the last matching entry wins. A null Key or
                // Value throws, which the catch block reports as FAILURE.
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        if (additionalParameters[i].Key.ToUpper() == "GETITEMSNOTONCONTRACT")
                            bGetItemsNotOnContract = additionalParameters[i].Value.ToLower() == "true";
                    }
                }

                //Validate Parameters
                if (string.IsNullOrWhiteSpace(filter) || currentPage < 1 || pageSize < 1)
                {  //Status Description
                    // This check runs after the rights check. A blank filter, currentPage 0 or
                    // pageSize 0 all give AT_LEAST_ONE_MISSING_PARAMETER.
                    oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oReturnFindAny.Add(oDefaultReturnFindAny);
                    return oReturnFindAny;
                }

                // At least one category must be requested. The items category can only be
                // requested through additionalParameters, not through a method argument.
                if (!getCustomers && !getContacts && !getEquipmentContracts && !bGetItemsNotOnContract)
                {  //Status Description
                    oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.NO_SEARCH_REQUESTED;
                    oReturnFindAny.Add(oDefaultReturnFindAny);
                    return oReturnFindAny;
                }

                //Call the Procedure
                bool bGetItemsNotOnContractParamFound = 0 < DG.DB.Connection.GetSingleDBValueInt("SELECT COUNT(*) FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_NAME='DHD_FindAny' AND PARAMETER_NAME='@GetItemsNotOnContract'");

                // DHD_FindAny receives the filter, the category flags and the paging values. The
                // rows it returns carry their own RowNum, which is read back below.
                DG.DB.Command oDefaultGetFindAny = new DG.DB.Command();
                oDefaultGetFindAny.SetProcedure("[DHD_FindAny]");
                oDefaultGetFindAny.AddString("@sFilter", filter);
                oDefaultGetFindAny.AddBool("@GetCustomers", getCustomers);
                oDefaultGetFindAny.AddBool("@GetContacts", getContacts);
                oDefaultGetFindAny.AddBool("@GetEquipmentContracts", getEquipmentContracts);
                // The INFORMATION_SCHEMA query above counts whether DHD_FindAny declares
                // @GetItemsNotOnContract. The parameter is added only when that count is above
                // zero, so the call still matches a procedure that lacks it. The items block
                // further down is still entered whenever bGetItemsNotOnContract is true.
                if (bGetItemsNotOnContractParamFound)
                {
                    oDefaultGetFindAny.AddBool("@GetItemsNotOnContract", bGetItemsNotOnContract);
                }
                oDefaultGetFindAny.AddInt("@CurrentPage", currentPage);
                oDefaultGetFindAny.AddInt("@PageSize", pageSize);

                DG.DB.Results oDefaultGetFindAnyResults;
                // When ExecuteCommandWithRs returns false, the else branch reports SUCCESS with
                // NO_DATA_RETURNED rather than a failure.
                if (DG.DB.Connection.ExecuteCommandWithRs(oDefaultGetFindAny, out oDefaultGetFindAnyResults))
                {
                    // Each requested category takes up a row set, then a one-row set holding its
                    // "more" flag, and then the reader moves on. The blocks must stay in the order
                    // the procedure emits its sets. A category that was not requested consumes no
                    // sets here.
                    if (getCustomers)
                    {
                        TALVIVEXFindAnyCustomerArray oCustomerArray = new TALVIVEXFindAnyCustomerArray();
                        // Rows are read from the current position and advanced with MoveNext. The
                        // NZ accessors are used for the text columns, while RowNum uses the plain
                        // FieldValueInt.
                        while (oDefaultGetFindAnyResults.HasMoreRecords())
                        {
                            talviVexFindAnyCustomer oCustomer = new talviVexFindAnyCustomer();
                            oCustomer.RowNumber = oDefaultGetFindAnyResults.FieldValueInt("RowNum"); ;
                            oCustomer.CustomerNumber = oDefaultGetFindAnyResults.NZFieldValueString("CustomerNumber");
                            oCustomer.CustomerName = oDefaultGetFindAnyResults.NZFieldValueString("Name");
                            oCustomer.FullAddress = oDefaultGetFindAnyResults.NZFieldValueString("FullAddress");
                            oCustomer.Address = oDefaultGetFindAnyResults.NZFieldValueString("Address");
                            oCustomer.City = oDefaultGetFindAnyResults.NZFieldValueString("City");
                            oCustomer.State = oDefaultGetFindAnyResults.NZFieldValueString("State");
                            oCustomer.Zip = oDefaultGetFindAnyResults.NZFieldValueString("Zip");
                            oCustomer.Phone1 = oDefaultGetFindAnyResults.NZFieldValueString("Phone1");
                            oCustomerArray.Add(oCustomer);
                            oDefaultGetFindAnyResults.MoveNext();
                        }
                        oDefaultReturnFindAny.Customers = oCustomerArray;

                        // When no further result set follows the rows, the method returns FAILURE
                        // with EXPECTED_MORE_RESULTS. The customer list already read stays
                        // attached to the returned object.
                        if (!oDefaultGetFindAnyResults.HasMoreResults())
                        {  //Status Description
                            oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oReturnFindAny.Add(oDefaultReturnFindAny);
                            return oReturnFindAny;
                        }

                        // The first NextResults moves to the flag set, and MoreCustomers is read
                        // from its current row. The second NextResults moves past that set to the
                        // next category's rows.
                        oDefaultGetFindAnyResults.NextResults();
                        oDefaultReturnFindAny.MoreCustomers = oDefaultGetFindAnyResults.FieldValueBool("MoreCustomers");
                        oDefaultGetFindAnyResults.NextResults();
                    }

                    // Contacts follow the same rows, flag set, advance protocol as customers, so
                    // this block assumes any customer sets were consumed above.
                    if (getContacts)
                    {
                        TALVIVEXFindAnyContactArray oContactArray = new TALVIVEXFindAnyContactArray();
                        while (oDefaultGetFindAnyResults.HasMoreRecords())
                        {
                            talviVexFindAnyContact oContact = new talviVexFindAnyContact();
                            oContact.RowNumber = oDefaultGetFindAnyResults.FieldValueInt("RowNum"); ;
                            oContact.ContactNumber = oDefaultGetFindAnyResults.NZFieldValueString("ContactNumber");
                            oContact.FirstName = oDefaultGetFindAnyResults.NZFieldValueString("FirstName");
                            oContact.LastName = oDefaultGetFindAnyResults.NZFieldValueString("LastName");
                            oContact.Email = oDefaultGetFindAnyResults.NZFieldValueString("Email");
                            oContact.Phone1 = oDefaultGetFindAnyResults.NZFieldValueString("Phone1");
                            oContact.CustomerNumber = oDefaultGetFindAnyResults.NZFieldValueString("CustomerNumber");
                            oContact.CustomerName = oDefaultGetFindAnyResults.NZFieldValueString("CustomerName");
                            oContact.Address = oDefaultGetFindAnyResults.NZFieldValueString("Address");
                            oContact.City = oDefaultGetFindAnyResults.NZFieldValueString("City");
                            oContact.State = oDefaultGetFindAnyResults.NZFieldValueString("State");
                            oContactArray.Add(oContact);
                            oDefaultGetFindAnyResults.MoveNext();
                        }
                        oDefaultReturnFindAny.Contacts = oContactArray;

                        // A missing flag set after the contact rows ends the call with
                        // EXPECTED_MORE_RESULTS, with Contacts already filled in.
                        if (!oDefaultGetFindAnyResults.HasMoreResults())
                        {  //Status Description
                            oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oReturnFindAny.Add(oDefaultReturnFindAny);
                            return oReturnFindAny;
                        }

                        // Reads MoreContacts from the flag set, then advances to the next
                        // category.
                        oDefaultGetFindAnyResults.NextResults();
                        oDefaultReturnFindAny.MoreContacts = oDefaultGetFindAnyResults.FieldValueBool("MoreContacts");
                        oDefaultGetFindAnyResults.NextResults();
                    }

                    // The equipment contract set may or may not include item columns and a Model
                    // column. Its column names are scanned once, before any row is read, to decide
                    // which optional fields to fill.
                    if (getEquipmentContracts)
                    {
                        TALVIVEXFindAnyEquipmentContractArray oEquipmentContractArray = new TALVIVEXFindAnyEquipmentContractArray();

                        bool bHasItemData = false;
                        bool bHasExtraData = false;
                        // ColumnCount and FieldName describe the current result set, so this scan
                        // must happen before MoveNext or NextResults moves past it.
                        int iColumnCount = oDefaultGetFindAnyResults.ColumnCount();
                        for (int i = 0; i < iColumnCount; i++)
                        {
                            string strName = oDefaultGetFindAnyResults.FieldName(i);

                            // Either IsItem or ItemNumber alone is enough to set bHasItemData.
                            if (strName == "IsItem" || strName == "ItemNumber")
                                bHasItemData = true;

                            if (strName == "Model")
                                bHasExtraData = true;

                            // The scan stops as soon as both kinds of optional column have been
                            // seen.
                            if (bHasItemData && bHasExtraData)
                                break;
                        }

                        while (oDefaultGetFindAnyResults.HasMoreRecords())
                        {
                            talviVexFindAnyEquipmentContract oContract = new talviVexFindAnyEquipmentContract();
                            // ContractDetailID uses the NZ integer accessor, unlike RowNum in the
                            // other categories.
                            oContract.ContractDetailID = oDefaultGetFindAnyResults.NZFieldValueInt("ContractDetailID");
                            oContract.ContractNumber = oDefaultGetFindAnyResults.NZFieldValueString("ContractNumber");
                            oContract.Description = oDefaultGetFindAnyResults.NZFieldValueString("Description");
                            oContract.EquipmentNumber = oDefaultGetFindAnyResults.NZFieldValueString("EquipmentNumber");
                            oContract.SerialNumber = oDefaultGetFindAnyResults.NZFieldValueString("SerialNumber");
                            oContract.CustomerNumber = oDefaultGetFindAnyResults.NZFieldValueString("CustomerNumber");
                            oContract.CustomerName = oDefaultGetFindAnyResults.NZFieldValueString("CustomerName");
                            oContract.CustomerAddress = oDefaultGetFindAnyResults.NZFieldValueString("CustomerAddress");

                            // When bHasItemData is set, all three item columns (IsItem, ItemNumber
                            // and ItemDescription) are read, even if only one of the two marker
                            // names was found.
                            if (bHasItemData)
                            {
                                oContract.IsItem = oDefaultGetFindAnyResults.NZFieldValueBool("IsItem");
                                oContract.ItemNumber = oDefaultGetFindAnyResults.NZFieldValueString("ItemNumber");
                                oContract.ItemDescription = oDefaultGetFindAnyResults.NZFieldValueString("ItemDescription");
                            }

                            // Only the presence of Model is tested, yet both Model and
                            // EquipmentDescription go into the AdditionalParameters list. When
                            // Model is absent, AdditionalParameters is not assigned.
                            if (bHasExtraData)
                            {
                                oContract.AdditionalParameters = new List<KeyValuePair<string, string>>();
                                oContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "Model", Value = oDefaultGetFindAnyResults.NZFieldValueString("Model") });
                                oContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "EquipmentDescription", Value = oDefaultGetFindAnyResults.NZFieldValueString("EquipmentDescription") });
                            }

                            oEquipmentContractArray.Add(oContract);
                            oDefaultGetFindAnyResults.MoveNext();
                        }
                        oDefaultReturnFindAny.EquipmentContracts = oEquipmentContractArray;

                        // Same protocol as the earlier categories: a missing flag set ends the
                        // call with EXPECTED_MORE_RESULTS, with EquipmentContracts already set.
                        if (!oDefaultGetFindAnyResults.HasMoreResults())
                        {  //Status Description
                            oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oReturnFindAny.Add(oDefaultReturnFindAny);
                            return oReturnFindAny;
                        }

                        // Reads MoreEquipmentContracts from the flag set, then advances past it.
                        oDefaultGetFindAnyResults.NextResults();
                        oDefaultReturnFindAny.MoreEquipmentContracts = oDefaultGetFindAnyResults.FieldValueBool("MoreEquipmentContracts");
                        oDefaultGetFindAnyResults.NextResults();
                    }

                    // This block runs on the flag parsed from additionalParameters, whether or not
                    // the procedure parameter was found and passed.
                    if (bGetItemsNotOnContract)
                    {
                        TALVIVEXFindAnyItemsNotOnContractArray oItemsNotOnContractArray = new TALVIVEXFindAnyItemsNotOnContractArray();

                        // Only the Model column is optional here, so the scan breaks on the first
                        // column named Model.
                        bool bHasExtraData = false;
                        int iColumnCount = oDefaultGetFindAnyResults.ColumnCount();
                        for (int i = 0; i < iColumnCount; i++)
                        {
                            string strName = oDefaultGetFindAnyResults.FieldName(i);
                            if (strName == "Model")
                                bHasExtraData = true;

                            if (bHasExtraData)
                                break;
                        }

                        while (oDefaultGetFindAnyResults.HasMoreRecords())
                        {
                            // Each item row gives an ItemNumber and an ItemDescription. Model is
                            // added to AdditionalParameters only when the scan found that column.
                            talviVexFindAnyItemsNotOnContract oContract = new talviVexFindAnyItemsNotOnContract();
                            oContract.ItemNumber = oDefaultGetFindAnyResults.NZFieldValueString("ItemNumber");
                            oContract.ItemDescription = oDefaultGetFindAnyResults.NZFieldValueString("ItemDescription");

                            if (bHasExtraData)
                            {
                                oContract.AdditionalParameters = new List<KeyValuePair<string, string>>();
                                oContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "Model", Value = oDefaultGetFindAnyResults.NZFieldValueString("Model") });
                            }

                            oItemsNotOnContractArray.Add(oContract);
                            oDefaultGetFindAnyResults.MoveNext();
                        }
                        oDefaultReturnFindAny.ItemsNotOnContract = oItemsNotOnContractArray;

                        // A missing flag set after the item rows ends the call with
                        // EXPECTED_MORE_RESULTS, with ItemsNotOnContract already set.
                        if (!oDefaultGetFindAnyResults.HasMoreResults())
                        {  //Status Description
                            oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oReturnFindAny.Add(oDefaultReturnFindAny);
                            return oReturnFindAny;
                        }

                        // Reads MoreItems and advances. The last category leaves the reader past
                        // every set it reads.
                        oDefaultGetFindAnyResults.NextResults();
                        oDefaultReturnFindAny.MoreItems = oDefaultGetFindAnyResults.FieldValueBool("MoreItems");
                        oDefaultGetFindAnyResults.NextResults();
                    }
                }
                else
                {  //no data
                    // No data from the procedure call is reported as SUCCESS, with
                    // NO_DATA_RETURNED as the description.
                    oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oDefaultReturnFindAny.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oReturnFindAny.Add(oDefaultReturnFindAny);
                    return oReturnFindAny;
                }
                // Only the path that has read every requested category reaches this close. The
                // early returns above skip it, while the finally block still runs for them.
                DG.DB.Connection.CloseResults(oDefaultGetFindAnyResults);

                //Set Remaining Status Fields
                oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                // On this success path no StatusDescription is assigned, only Status.
                oReturnFindAny.Add(oDefaultReturnFindAny);

            }
            catch (Exception ex)
            {
                // Only the exception message is logged, at Debug level, and the same message is
                // returned to the caller as the status description.
                _oLog.Debug(ex.Message);

                //Status Description
                oDefaultReturnFindAny.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDefaultReturnFindAny.StatusDescription = ex.Message;
                oReturnFindAny.Add(oDefaultReturnFindAny);
            }
            finally
            {
                // This runs after every return in the try block, including the early validation
                // returns.
                SolmeNo.DBUtils.CloseConnection();
            }

            return oReturnFindAny;
        }

        /// <summary>
        /// Updates an existing ticket identified by callNumber through DHD_EditTicket. The call
        /// number and required fields are checked first, then each referenced code or record is
        /// checked for existence, stopping at the first failure. A status longer than three
        /// characters is cut to three, and a note about this is returned in StatusDescription,
        /// still with SUCCESS. The pgmid and additionalParameters arguments are not read here.
        /// </summary>
        public TALVIVEXEditTicket TALVIVEXEditTicket(string pgmid, string userid, string password, string dataBaseInstance, string callNumber, string problemCodes, string resolutionCodes, string technicianNumber, string equipmentNumber
                                                    , string customerNumber, string billToNumber, string contractNumber, string contactNumber, string caller, DateTime date, string description, string callType, string priority, string status
                                                    , string onHoldCode, DateTime estStartDate, bool isTicket, int DBFileHeaderID, string cancelCode, DateTime closeDate, string cancellationDescription, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Blank dataBaseInstance selects the configured default, as in TALVIVEXFindAny.
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXEditTicket oReturnEditTicket = new TALVIVEXEditTicket();
            talviVexEditTicket oDefaultReturnEditTicket = new talviVexEditTicket();
            // This collects non-fatal notes returned on success. Notes are joined with a newline
            // when more than one is appended.
            StringBuilder sbStatusInfo = new StringBuilder();

            try
            {
                //Validate Authentication
                SolmeNo.AuthInfo oAuthInfo = new SolmeNo.AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sCompanyID;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";
                // A fixed rights code of 1 is checked, the same value TALVIVEXInsertTicket uses.
                SolmeNo.DBUtils.ValidateRights(oAuthInfo, "TALVIVEXEditTicket", 1, true);

                //Validate Input Data
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    // A blank call number gets its own message, ahead of the general
                    // missing-parameter check.
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_IS_REQUIRED;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // Required inputs are checked here. A date equal to DateTime.MinValue (the default
                // DateTime) counts as missing. DBFileHeaderID 0 passes while -1 fails.
                // estStartDate, closeDate and the optional codes are not required.
                if (string.IsNullOrWhiteSpace(technicianNumber) || string.IsNullOrWhiteSpace(customerNumber) || string.IsNullOrWhiteSpace(billToNumber) || string.IsNullOrWhiteSpace(contactNumber)
                    || string.IsNullOrWhiteSpace(caller) || string.IsNullOrWhiteSpace(callType) || string.IsNullOrWhiteSpace(priority) || string.IsNullOrWhiteSpace(status)
                    || date == DateTime.MinValue || DBFileHeaderID < 0)
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // Problem codes are optional and are validated only when given. The whole string
                // is passed to ProblemCodesExist as a single argument.
                if (!string.IsNullOrWhiteSpace(problemCodes) && !SolmeNo.ServiceUtils.ProblemCodesExist(problemCodes))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.PROBLEM_CODE_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // Resolution codes follow the same optional-then-validate rule as problem codes.
                if (!string.IsNullOrWhiteSpace(resolutionCodes) && !SolmeNo.ServiceUtils.ResolutionCodesExist(resolutionCodes))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.RESOLUTION_CODE_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // The technician is required above, so its existence is always checked.
                if (!SolmeNo.ServiceUtils.TechnicianExists(technicianNumber))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.TECHNICIAN_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // An equipment number is optional and checked only when non-blank.
                if (!string.IsNullOrWhiteSpace(equipmentNumber) && !SolmeNo.EquipmentUtils.EquipmentExists(equipmentNumber))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.EQUIPMENT_NUMBER_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // A customer exists when GetCustomer returns non-null. The customer and bill-to
                // are looked up separately, so both may name the same customer.
                if(SolmeNo.CustomerUtils.GetCustomer(customerNumber) == null)
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                if(SolmeNo.CustomerUtils.GetCustomer(billToNumber)== null)
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.BILLTO_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // A contract number is optional and checked only when non-blank.
                if (!string.IsNullOrWhiteSpace(contractNumber) && !SolmeNo.ServiceUtils.ContractExists(contractNumber))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.CONTRACT_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // The contact, call type and priority were required above, so their existence
                // checks below always run.
                if (!SolmeNo.CustomerUtils.ContactExists(contactNumber))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.CONTACT_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                if (!SolmeNo.ServiceUtils.CallTypeExists(callType))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.CALL_TYPE_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                if (!SolmeNo.ServiceUtils.PriorityExists(priority))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.PRIORITY_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // On-hold and cancel codes are optional and are validated only when given.
                if (!string.IsNullOrWhiteSpace(onHoldCode) && !SolmeNo.ServiceUtils.OnHoldCodeExists(onHoldCode))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.ONHOLD_CODE_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                if (!string.IsNullOrWhiteSpace(cancelCode) && !SolmeNo.ServiceUtils.CancelCodeExists(cancelCode))
                {
                    oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnEditTicket.StatusDescription = SolmeNo.Resources.ResErrors.CANCEL_CODE_NOT_FOUND;
                    oReturnEditTicket.Add(oDefaultReturnEditTicket);
                    return oReturnEditTicket;
                }

                // A status that is too long is shortened rather than rejected. For example,
                // "OPEN1" (length 5) becomes "OPE", and the note reports length 5.
                if (status.Length> 3)
                {
                    // The [LENGTH] placeholder in the resource text is replaced with the original
                    // length formatted with "N0", which groups digits by the current culture.
                    sbStatusInfo.Append((sbStatusInfo.Length > 0 ? Environment.NewLine : "") + SolmeNo.Resources.ResErrors.STATUS_WAS_TRUNCATED.Replace("[LENGTH]", status.Length.ToString("N0")));
                    status = status.Substring(0, 3);
                }

                //Call the Procedure
                DG.DB.Command oDefaultUpdateTicket = new DG.DB.Command();
                // Optional values that are blank are left out of the parameter list entirely
                // rather than passed as empty strings.
                oDefaultUpdateTicket.SetProcedure("[DHD_EditTicket]");
                oDefaultUpdateTicket.AddString("@CallNumber", callNumber);
                oDefaultUpdateTicket.AddString("@UserID", userid);
                // Problem and resolution codes are passed unconditionally, even when blank or
                // null.
                oDefaultUpdateTicket.AddString("@ProblemCodes", problemCodes);
                oDefaultUpdateTicket.AddString("@ResolutionCodes", resolutionCodes);
                oDefaultUpdateTicket.AddString("@TechnicianNumber", technicianNumber);
                if (!string.IsNullOrWhiteSpace(equipmentNumber))
                    oDefaultUpdateTicket.AddString("@EquipmentNumber", equipmentNumber);
                oDefaultUpdateTicket.AddString("@CustomerNumber", customerNumber);
                oDefaultUpdateTicket.AddString("@BillToNumber", billToNumber);
                if (!string.IsNullOrWhiteSpace(contractNumber))
                    oDefaultUpdateTicket.AddString("@ContractNumber", contractNumber);
                oDefaultUpdateTicket.AddString("@ContactNumber", contactNumber);
                oDefaultUpdateTicket.AddString("@Caller", caller);
                oDefaultUpdateTicket.AddDateTime("@Date", date);
                if (!string.IsNullOrWhiteSpace(description))
                    oDefaultUpdateTicket.AddString("@Description", description);
                oDefaultUpdateTicket.AddString("@CallType", callType);
                oDefaultUpdateTicket.AddString("@Priority", priority);
                oDefaultUpdateTicket.AddString("@Status", status);
                if (!string.IsNullOrWhiteSpace(onHoldCode))
                    oDefaultUpdateTicket.AddString("@OnHoldCode", onHoldCode);
                // estStartDate is always passed, even when it is DateTime.MinValue. closeDate,
                // below, is passed only when it is set.
                oDefaultUpdateTicket.AddDateTime("@EstStartDate", estStartDate);
                oDefaultUpdateTicket.AddBool("@IsTicket", isTicket);
                // DBFileHeaderID is always passed here, including 0, unlike in
                // TALVIVEXInsertTicket.
                oDefaultUpdateTicket.AddInt("@DBFileHeaderID", DBFileHeaderID);
                if (!string.IsNullOrWhiteSpace(cancelCode))
                    oDefaultUpdateTicket.AddString("@CancelCode", cancelCode);

                if (!string.IsNullOrWhiteSpace(cancellationDescription))
                    oDefaultUpdateTicket.AddString("@CancelDescription", cancellationDescription);

                // closeDate is added with AddDate rather than AddDateTime, and only when it
                // differs from DateTime.MinValue.
                if (closeDate != DateTime.MinValue)
                    oDefaultUpdateTicket.AddDate("@CloseDate", closeDate);


                // Success is reported once ExecuteCommand returns without throwing. Any exception
                // goes to the catch block.
                DG.DB.Connection.ExecuteCommand(oDefaultUpdateTicket);

                oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                // StatusDescription carries the truncation note when one was recorded, otherwise
                // an empty string.
                oDefaultReturnEditTicket.StatusDescription = sbStatusInfo.Length>0? sbStatusInfo.ToString() : "";
                oReturnEditTicket.Add(oDefaultReturnEditTicket);

            }
            catch (Exception ex)
            {
                // Logs and returns the exception message, as TALVIVEXFindAny does.
                _oLog.Debug(ex.Message);

                //Status Description
                oDefaultReturnEditTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDefaultReturnEditTicket.StatusDescription = ex.Message;
                oReturnEditTicket.Add(oDefaultReturnEditTicket);
            }
            finally
            {
                // The connection is closed on every exit, including the validation returns.
                SolmeNo.DBUtils.CloseConnection();
            }

            return oReturnEditTicket;
        }

        /// <summary>
        /// Creates a ticket through DHD_InsertTicket and returns the call number that the procedure
        /// writes to an output parameter. Required fields and referenced records are checked first,
        /// stopping at the first failure. The equipment must either exist by number, or be
        /// described by an existing equipment customer plus a description. The pgmid and
        /// additionalParameters arguments are not read here.
        /// </summary>
        public TALVIVEXInsertTicket TALVIVEXInsertTicket(string pgmid, string userid, string password, string dataBaseInstance, DateTime CallDate, string EquipmentNumber, string Caller, string Description, string BillToNumber, string EQCustNumber, string EquipDesc, string EquipModel, string EquipSN, int EquipCreate, string CallType, string TechnicianNumber, string ContactNumber, string AddressStreet, string AddressCity, string AddressState, string AddressZip, string ProblemCodes, string ResolutionCodes, string Priority, string Status, string OnHoldCode, DateTime EstStartDate, bool IsTicket, int DBFileHeaderID, List<KeyValuePair<string, string>> additionalParameters)
        {
            // Blank dataBaseInstance selects the configured default, as in the other operations.
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXInsertTicket oReturnInsertTicket = new TALVIVEXInsertTicket();
            talviVexInsertTicket oDefaultReturnInsertTicket = new talviVexInsertTicket();

            try
            {
                //Validate Authentication
                SolmeNo.AuthInfo oAuthInfo = new SolmeNo.AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sCompanyID;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";
                // A fixed rights code of 1 is checked, the same as TALVIVEXEditTicket.
                SolmeNo.DBUtils.ValidateRights(oAuthInfo, "TALVIVEXInsertTicket", 1, true);

                #region "Validate Input Data"
                // Unlike TALVIVEXEditTicket, a status longer than three characters is rejected
                // here rather than truncated. The blank check on Status comes before
                // Status.Length, so a null status is reported as missing instead of throwing.
                if(CallDate == DateTime.MinValue || string.IsNullOrWhiteSpace(Caller) || string.IsNullOrWhiteSpace(BillToNumber) 
                    || string.IsNullOrWhiteSpace(CallType) || string.IsNullOrWhiteSpace(TechnicianNumber) || string.IsNullOrWhiteSpace(ContactNumber)
                    || string.IsNullOrWhiteSpace(AddressStreet) || string.IsNullOrWhiteSpace(AddressCity)|| string.IsNullOrWhiteSpace(AddressState)
                    ||string.IsNullOrWhiteSpace(AddressZip) || string.IsNullOrWhiteSpace(Priority) || string.IsNullOrWhiteSpace(Status) || Status.Length>3)
                {
                    //Status Description
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    return oReturnInsertTicket;
                }

                // The bill-to customer must resolve through GetCustomer.
                if (SolmeNo.CustomerUtils.GetCustomer(BillToNumber) == null)
                {   //Status Description
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.BILLTO_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    return oReturnInsertTicket;
                }

                // The call type is checked with a direct count on SCCallTypes. The value is bound
                // through addString rather than joined into the SQL text.
                DG.DB.SQLString oSQL = new DG.DB.SQLString("SELECT COUNT(*) FROM SCCallTypes WHERE CallType=[@CallType]");
                oSQL.addString("@CallType", CallType);
                DG.DB.Results oResults;
                DG.DB.Connection.ExecuteSQLStringWithRs(oSQL, out oResults);
                // FieldValueInt(0) reads the count from the first column of the current row. A
                // count of 0 means the call type is unknown, and the results are closed before
                // returning.
                if (oResults.FieldValueInt(0) == 0)
                {
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.CALL_TYPE_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    DG.DB.Connection.CloseResults(oResults);
                    return oReturnInsertTicket;
                }

                // The technician number is matched against AgentNumber in SHAgents, using the same
                // count pattern.
                DG.DB.SQLString oSQL2 = new DG.DB.SQLString("SELECT COUNT(*) FROM SHAgents WHERE AgentNumber=[@AgentNumber]");
                oSQL2.addString("@AgentNumber", TechnicianNumber);
                DG.DB.Results oResults2;
                DG.DB.Connection.ExecuteSQLStringWithRs(oSQL2, out oResults2);
                if (oResults2.FieldValueInt(0) == 0)
                {
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.TECHNICIAN_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    DG.DB.Connection.CloseResults(oResults2);
                    return oReturnInsertTicket;
                }

                // Problem and resolution codes are optional and validated only when non-blank.
                if (!string.IsNullOrWhiteSpace(ProblemCodes) && !SolmeNo.ServiceUtils.ProblemCodesExist(ProblemCodes))
                {
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.PROBLEM_CODE_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    return oReturnInsertTicket;
                }

                if (!string.IsNullOrWhiteSpace(ResolutionCodes) && !SolmeNo.ServiceUtils.ResolutionCodesExist(ResolutionCodes))
                {
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.RESOLUTION_CODE_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    return oReturnInsertTicket;
                }

                // The contact and priority were required above, so these existence checks always
                // run.
                if (!SolmeNo.CustomerUtils.ContactExists(ContactNumber))
                {
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.CONTACT_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    return oReturnInsertTicket;
                }

                
                if (!SolmeNo.ServiceUtils.PriorityExists(Priority))
                {
                    oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.PRIORITY_NOT_FOUND;
                    oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                    return oReturnInsertTicket;
                }

                //Equipment Validation
                SolmeNo.ESN_Equipment oEquipment = null;
                SolmeNo.ESN_Customer oEquipmentCustomer = null;
                // An equipment number that is given must resolve to existing equipment. Otherwise
                // the call fails with EQUIPMENT_NUMBER_NOT_FOUND.
                if (!string.IsNullOrWhiteSpace(EquipmentNumber))
                {
                    oEquipment = SolmeNo.EquipmentUtils.GetEquipment(EquipmentNumber);
                    if (oEquipment == null)
                    {
                        oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.EQUIPMENT_NUMBER_NOT_FOUND;
                        oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                        return oReturnInsertTicket;
                    }
                }

                // An unknown EQCustNumber does not fail at this point. It just leaves
                // oEquipmentCustomer null for the check below.
                if (!string.IsNullOrWhiteSpace(EQCustNumber))
                    oEquipmentCustomer = SolmeNo.CustomerUtils.GetCustomer(EQCustNumber);

                // Without existing equipment, both an existing equipment customer and a
                // description are needed. For example, an empty EquipmentNumber, a resolvable
                // EQCustNumber and EquipDesc "Pump" pass, while the same call with a blank
                // EquipDesc fails. When the equipment exists, EQCustNumber is not validated but is
                // still passed on if given.
                if (oEquipment == null)
                {
                    //Unknown Equipment
                    if (oEquipmentCustomer == null || string.IsNullOrWhiteSpace(EquipDesc))
                    {
                        oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        oDefaultReturnInsertTicket.StatusDescription = SolmeNo.Resources.ResErrors.NO_MISSING_EQUIPMENT_REFERENCE;
                        oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
                        return oReturnInsertTicket;
                    }
                }

                #endregion

                //Call the Procedure
                DG.DB.Command oDefaultInsertTicket = new DG.DB.Command();
                // Blank optional strings are omitted from the call, as in TALVIVEXEditTicket.
                oDefaultInsertTicket.SetProcedure("[DHD_InsertTicket]");
                oDefaultInsertTicket.AddDateTime("@CallDate",CallDate);
                if (!string.IsNullOrWhiteSpace(EquipmentNumber))
                    oDefaultInsertTicket.AddString("@EquipmentNumber", EquipmentNumber);
                oDefaultInsertTicket.AddString("@Caller", Caller);
                if (!string.IsNullOrWhiteSpace(Description))
                    oDefaultInsertTicket.AddString("@Description", Description);
                oDefaultInsertTicket.AddString("@BillToNumber", BillToNumber);
                if (!string.IsNullOrWhiteSpace(EQCustNumber))
                    oDefaultInsertTicket.AddString("@EQCustNumber", EQCustNumber);
                if (!string.IsNullOrWhiteSpace(EquipDesc))
                    oDefaultInsertTicket.AddString("@EquipDesc", EquipDesc);
                if (!string.IsNullOrWhiteSpace(EquipModel))
                    oDefaultInsertTicket.AddString("@EquipModel", EquipModel);
                if (!string.IsNullOrWhiteSpace(EquipSN))
                    oDefaultInsertTicket.AddString("@EquipSN", EquipSN);
                // EquipCreate is always passed as given, with no validation of its value.
                oDefaultInsertTicket.AddInt("@EquipCreate", EquipCreate);
                oDefaultInsertTicket.AddString("@CallType", CallType);
                oDefaultInsertTicket.AddString("@TechnicianNumber", TechnicianNumber);
                oDefaultInsertTicket.AddString("@UserID", userid);
                oDefaultInsertTicket.AddString("@ContactNumber", ContactNumber);
                oDefaultInsertTicket.AddString("@AddressStreet", AddressStreet);
                oDefaultInsertTicket.AddString("@AddressCity", AddressCity);
                oDefaultInsertTicket.AddString("@AddressState", AddressState);
                oDefaultInsertTicket.AddString("@AddressZip", AddressZip);
                // Problem and resolution codes are passed even when blank or null.
                oDefaultInsertTicket.AddString("@ProblemCodes", ProblemCodes);
                oDefaultInsertTicket.AddString("@ResolutionCodes", ResolutionCodes);
                oDefaultInsertTicket.AddString("@Priority", Priority);
                oDefaultInsertTicket.AddString("@Status", Status);
                if (!string.IsNullOrWhiteSpace(OnHoldCode))
                    oDefaultInsertTicket.AddString("@OnHoldCode", OnHoldCode);
                // EstStartDate is passed only when set, unlike in TALVIVEXEditTicket, where it is
                // always passed.
                if (EstStartDate != DateTime.MinValue)
                    oDefaultInsertTicket.AddDateTime("@EstStartDate", EstStartDate);
                oDefaultInsertTicket.AddBool("@IsTicket", IsTicket);
                // DBFileHeaderID is passed only when it is positive, so 0 and negative values are
                // omitted here.
                if (DBFileHeaderID > 0)
                    oDefaultInsertTicket.AddInt("@DBFileHeaderID", DBFileHeaderID);

                // The call number is declared as an output parameter of size 255 with an empty
                // initial value. It is filled by the procedure.
                oDefaultInsertTicket.AddString("@CallNumber", "", 255, DG.DB.Command.ParameterDirection.Output);

                DG.DB.Connection.ExecuteCommand(oDefaultInsertTicket);
                // The output value can only be read after ExecuteCommand has run.
                oDefaultReturnInsertTicket.CallNumber = oDefaultInsertTicket.ParameterString("@CallNumber");

                oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                // A successful insert returns an empty description alongside the new call number.
                oDefaultReturnInsertTicket.StatusDescription = string.Empty;
                oReturnInsertTicket.Add(oDefaultReturnInsertTicket);

            }
            catch (Exception ex)
            {
                // Logs and returns the exception message. CallNumber is not set on this path.
                _oLog.Debug(ex.Message);

                //Status Description
                oDefaultReturnInsertTicket.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oDefaultReturnInsertTicket.StatusDescription = ex.Message;
                oReturnInsertTicket.Add(oDefaultReturnInsertTicket);
            }
            finally
            {
                // The connection is closed on every exit, including the validation returns.
                SolmeNo.DBUtils.CloseConnection();
            }

            return oReturnInsertTicket;
        }

        #endregion
    }
}
