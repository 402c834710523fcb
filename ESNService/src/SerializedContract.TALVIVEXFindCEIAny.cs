/*
 * Implements two service operations. Each one authenticates the caller, checks rights, runs a
 * stored procedure and copies its result sets into response objects. The find operation turns four
 * search flags into a rights mask, then sends the filter, paging and flags to the procedure. It
 * reads the returned sets in a fixed order: on-contract, not-on-contract, items, contracts, with
 * each data set followed by a set holding a more-rows flag. The item operation reads an item's
 * details, its last call and its open calls from up to three sets. Both report outcomes through an
 * inner status record inside an outer collection, turn exceptions into a FAILURE status and close
 * the database connection in finally.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel;
using DG.DB;
using SolmeNo;
using log4net;
using log4net.Config;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        #region Service Methods

        /// <summary>
        /// Errors are reported through Status and StatusDescription rather than thrown. The cursor
        /// rs is shared by the four category blocks below, so each block must leave it on its own
        /// flag set, which is where the next block advances from.
        /// </summary>
        public TALVIVEXFindCEIAny TALVIVEXFindCEIAny(string pgmid, string userid, string password, string dataBaseInstance, string filter, string customerNumber, bool GetEquipmentAndItemsOnContract, bool GetEquipmentNotOnContract, bool GetItemsNotOnContract, bool GetContracts, int currentPage, int pageSize, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace instance falls back to the DefaultDataBaseInstance app
            // setting, so passing " " behaves like passing nothing.
            string sDataBaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The outer collection carries the inner record, which is added to it just before each
            // return, including the early failure returns and the catch.
            TALVIVEXFindCEIAny oTALVIVEXFindCEIAny = new TALVIVEXFindCEIAny();
            talviVexFindCEIAny oTALVIVEXFindCEIAnyInner = new talviVexFindCEIAny();
            try
            {
                // The credentials and the resolved instance go into AuthInfo for the rights check
                // below; the version string is a fixed literal.
                SolmeNo.AuthInfo oAuthInfo = new SolmeNo.AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sDataBaseInstance;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";

                // Each requested category ORs in its bits, so the mask is the union of what the
                // search needs. For example, GetItemsNotOnContract plus GetContracts gives 5 | 3 =
                // 7. GetEquipmentAndItemsOnContract alone already gives 15, which contains 9, 5
                // and 3, so the other flags add nothing after it.
                int iRights = 0;
                if (GetEquipmentAndItemsOnContract)
                    iRights = 1 + 2 + 4 + 8;    //Should be 15

                if (GetEquipmentNotOnContract)
                    iRights |= 1 + 8; //Should be 9

                if (GetItemsNotOnContract)
                    iRights |= 1 + 4; //Should be 5

                if (GetContracts)
                    iRights |= 1 + 2; //Should be 3

                // The rights check runs before parameter validation, and anything it throws ends
                // in the catch below as a FAILURE status.
                DBUtils.ValidateRights(oAuthInfo, System.Reflection.MethodInfo.GetCurrentMethod().Name, iRights, true);

                // Only null fails for filter; an empty string still reaches the procedure. Paging
                // starts at 1, so currentPage 0 or pageSize 0 fails here without touching the
                // database.
                if ((filter == null) || (currentPage < 1) || (pageSize < 1))
                {
                    oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_MISSING_PARAMETER;
                    oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                    return oTALVIVEXFindCEIAny;
                }
                // With all four flags false the mask stays 0 and no block below would read
                // anything, so the request is rejected.
                if (!(GetEquipmentAndItemsOnContract || GetEquipmentNotOnContract || GetItemsNotOnContract || GetContracts))
                {
                    oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.NO_SEARCH_REQUESTED;
                    oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                    return oTALVIVEXFindCEIAny;
                }

                Command oCom = new Command();
                oCom.SetProcedure("[DHD_FindCEIAny]");
                oCom.AddString("@sFilter", filter);
                // A blank customer number is left out of the call entirely rather than sent as an
                // empty string.
                if (!string.IsNullOrWhiteSpace(customerNumber))
                {
                    oCom.AddString("@CustomerNumber", customerNumber);
                }
                oCom.AddBool("@GetEquipmentAndItemsOnContract", GetEquipmentAndItemsOnContract);
                oCom.AddBool("@GetEquipmentNotOnContract", GetEquipmentNotOnContract);
                oCom.AddBool("@GetItemsNotOnContract", GetItemsNotOnContract);
                oCom.AddBool("@GetContracts", GetContracts);
                oCom.AddInt("@CurrentPage", currentPage);
                oCom.AddInt("@PageSize", pageSize);
                Results rs;
                if (Connection.ExecuteCommandWithRs(oCom, out rs))
                {
                    // When requested, this category's data set is the first set, so it is read
                    // without advancing.
                    if (GetEquipmentAndItemsOnContract)
                    {
                        TALVIVEXFindCEIAnyOnContractArray oTALVIVEXFindCEIAnyOnContractArray = new TALVIVEXFindCEIAnyOnContractArray();
                        bool bHasModel = false;
                        // Model is an optional column. One scan of the column names decides, for
                        // every row, whether Model and EquipmentDescription are copied into
                        // AdditionalParameters. The scan stops at the first match.
                        int iColumnCount = rs.ColumnCount();
                        for (int iColumn = 0; iColumn < iColumnCount && !bHasModel; iColumn++)
                        {
                            if (rs.FieldName(iColumn) == "Model")
                                bHasModel = true;
                        }
                        while (rs.HasMoreRecords())
                        {
                            talviVexFindCEIAnyOnContract oTALVIVEXFindCEIAnyOnContract = new talviVexFindCEIAnyOnContract();
                            oTALVIVEXFindCEIAnyOnContract.ContractDetailID = rs.NZFieldValueInt("ContractDetailID");
                            oTALVIVEXFindCEIAnyOnContract.ContractNumber = rs.NZFieldValueString("ContractNumber");
                            oTALVIVEXFindCEIAnyOnContract.Description = rs.NZFieldValueString("Description");
                            oTALVIVEXFindCEIAnyOnContract.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                            oTALVIVEXFindCEIAnyOnContract.SerialNumber = rs.NZFieldValueString("SerialNumber");
                            oTALVIVEXFindCEIAnyOnContract.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                            oTALVIVEXFindCEIAnyOnContract.CustomerName = rs.NZFieldValueString("CustomerName");
                            oTALVIVEXFindCEIAnyOnContract.CustomerAddress = rs.NZFieldValueString("CustomerAddress");
                            oTALVIVEXFindCEIAnyOnContract.IsItem = rs.NZFieldValueBool("IsItem");
                            oTALVIVEXFindCEIAnyOnContract.ItemNumber = rs.NZFieldValueString("ItemNumber");
                            oTALVIVEXFindCEIAnyOnContract.ItemDescription = rs.NZFieldValueString("ItemDescription");
                            // When the column is absent, AdditionalParameters is not assigned for
                            // the row.
                            if (bHasModel)
                            {
                                oTALVIVEXFindCEIAnyOnContract.AdditionalParameters = new List<KeyValuePair<string, string>>();
                                oTALVIVEXFindCEIAnyOnContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "Model", Value = rs.NZFieldValueString("Model") });
                                oTALVIVEXFindCEIAnyOnContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "EquipmentDescription", Value = rs.NZFieldValueString("EquipmentDescription") });
                            }

                            oTALVIVEXFindCEIAnyOnContractArray.Add(oTALVIVEXFindCEIAnyOnContract);
                            // Moves to the next row; HasMoreRecords ends the loop after the last
                            // one.
                            rs.MoveNext();
                        }
                        oTALVIVEXFindCEIAnyInner.EquipItemsOnContract = oTALVIVEXFindCEIAnyOnContractArray;
                        // The rows read so far are already stored in EquipItemsOnContract, so a
                        // missing flag set returns those rows with a FAILURE status.
                        if (!rs.HasMoreResults())
                        {
                            oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                            return oTALVIVEXFindCEIAny;
                        }
                        // Steps onto the flag set and reads its single value. rs stays there, so
                        // the next block's NextResults lands on that block's data set.
                        rs.NextResults();
                        oTALVIVEXFindCEIAnyInner.MoreEquipmentAndItemsOnContract = rs.FieldValueBool("MoreEquipmentAndItemsOnContract");
                    }

                    if (GetEquipmentNotOnContract)
                    {
                        // The check comes before any advance. If the on-contract block ran, rs
                        // sits on its flag set and a further set must exist. If it did not run, rs
                        // is still on the first set.
                        if (!rs.HasMoreResults())
                        {
                            oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                            return oTALVIVEXFindCEIAny;
                        }
                        TALVIVEXFindCEIAnyEquipNotOnContractArray oTALVIVEXFindCEIAnyEquipNotOnContractArray = new TALVIVEXFindCEIAnyEquipNotOnContractArray();
                        // Advances only when the previous block left rs on its flag set; otherwise
                        // the current first set is this category's data.
                        if (GetEquipmentAndItemsOnContract)
                            rs.NextResults();
                        // Same optional Model scan as above, repeated for this set's columns.
                        bool bHasModel = false;
                        int iColumnCount = rs.ColumnCount();
                        for (int iColumn = 0; iColumn < iColumnCount && !bHasModel; iColumn++)
                        {
                            if (rs.FieldName(iColumn) == "Model")
                                bHasModel = true;
                        }
                        while (rs.HasMoreRecords())
                        {
                            talviVexFindCEIAnyEquipNotOnContract oTALVIVEXFindCEIAnyEquipNotOnContract = new talviVexFindCEIAnyEquipNotOnContract();
                            oTALVIVEXFindCEIAnyEquipNotOnContract.ContractDetailID = rs.NZFieldValueInt("ContractDetailID");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.ContractNumber = rs.NZFieldValueString("ContractNumber");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.Description = rs.NZFieldValueString("Description");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.SerialNumber = rs.NZFieldValueString("SerialNumber");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.CustomerName = rs.NZFieldValueString("CustomerName");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.CustomerAddress = rs.NZFieldValueString("CustomerAddress");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.IsItem = rs.NZFieldValueBool("IsItem");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.ItemNumber = rs.NZFieldValueString("ItemNumber");
                            oTALVIVEXFindCEIAnyEquipNotOnContract.ItemDescription = rs.NZFieldValueString("ItemDescription");
                            if (bHasModel)
                            {
                                oTALVIVEXFindCEIAnyEquipNotOnContract.AdditionalParameters = new List<KeyValuePair<string, string>>();
                                oTALVIVEXFindCEIAnyEquipNotOnContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "Model", Value = rs.NZFieldValueString("Model") });
                                oTALVIVEXFindCEIAnyEquipNotOnContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "EquipmentDescription", Value = rs.NZFieldValueString("EquipmentDescription") });
                            }

                            oTALVIVEXFindCEIAnyEquipNotOnContractArray.Add(oTALVIVEXFindCEIAnyEquipNotOnContract);
                            rs.MoveNext();
                        }
                        oTALVIVEXFindCEIAnyInner.EquipNotOnContract = oTALVIVEXFindCEIAnyEquipNotOnContractArray;
                        // As above, the rows stay assigned to EquipNotOnContract even when the
                        // flag set is missing.
                        if (!rs.HasMoreResults())
                        {
                            oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                            return oTALVIVEXFindCEIAny;
                        }
                        // Leaves rs on this category's flag set for the items or contracts block
                        // to advance from.
                        rs.NextResults();
                        oTALVIVEXFindCEIAnyInner.MoreEquipmentNotOnContract = rs.FieldValueBool("MoreEquipmentNotOnContract");
                    }

                    // Set when the set reached by the items block turns out not to hold item data.
                    // That means rs already sits on the contracts data set, so the contracts block
                    // must not advance again.
                    bool bOnContractsResults = false;
                    if (GetItemsNotOnContract)
                    {
                        TALVIVEXFindCEIAnyItemsNotOnContractArray oTALVIVEXFindCEIAnyItemsNotOnContractArray = new TALVIVEXFindCEIAnyItemsNotOnContractArray();
                        // Unlike the other blocks, a missing set is not a failure here:
                        // ItemsNotOnContract is still assigned as an empty list. The contracts
                        // block then reports EXPECTED_MORE_RESULTS if GetContracts was set.
                        if (rs.HasMoreResults())
                        {
                            // Advances from the previous flag set only if an earlier block ran;
                            // otherwise rs is on the first set.
                            if (GetEquipmentAndItemsOnContract || GetEquipmentNotOnContract)
                                rs.NextResults();
                            // The item set is recognised by its first column. Any other first
                            // column is taken as the contracts data set. For example, with only
                            // items and contracts requested, rs is on the first set; if column 0
                            // is not ItemNumber, that set is read below as contracts with no
                            // NextResults.
                            if (rs.FieldName(0) == "ItemNumber")
                            {
                                bool bHasModel = false;
                                int iColumnCount = rs.ColumnCount();
                                for (int iColumn = 0; iColumn < iColumnCount && !bHasModel; iColumn++)
                                {
                                    if (rs.FieldName(iColumn) == "Model")
                                        bHasModel = true;
                                }
                                while (rs.HasMoreRecords())
                                {
                                    talviVexFindCEIAnyItemsNotOnContract oTALVIVEXFindCEIAnyItemsNotOnContract = new talviVexFindCEIAnyItemsNotOnContract();
                                    oTALVIVEXFindCEIAnyItemsNotOnContract.ItemNumber = rs.NZFieldValueString("ItemNumber");
                                    oTALVIVEXFindCEIAnyItemsNotOnContract.ItemDescription = rs.NZFieldValueString("ItemDescription");
                                    // Item rows carry only Model here, not EquipmentDescription.
                                    if (bHasModel)
                                    {
                                        oTALVIVEXFindCEIAnyItemsNotOnContract.AdditionalParameters = new List<KeyValuePair<string, string>>();
                                        oTALVIVEXFindCEIAnyItemsNotOnContract.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "Model", Value = rs.NZFieldValueString("Model") });
                                    }
                                    oTALVIVEXFindCEIAnyItemsNotOnContractArray.Add(oTALVIVEXFindCEIAnyItemsNotOnContract);
                                    rs.MoveNext();
                                }
                                if (!rs.HasMoreResults())
                                {
                                    oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                                    oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                                    oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                                    return oTALVIVEXFindCEIAny;
                                }
                                // Steps onto the items flag set, so a following contracts block
                                // advances from it.
                                rs.NextResults();
                                oTALVIVEXFindCEIAnyInner.MoreItems = rs.FieldValueBool("MoreItems");
                            }
                            else
                            {
                                bOnContractsResults = true;
                            }
                        }
                        oTALVIVEXFindCEIAnyInner.ItemsNotOnContract = oTALVIVEXFindCEIAnyItemsNotOnContractArray;
                    }
                    // Last category. Its rows have no Model scan and no AdditionalParameters.
                    if (GetContracts)
                    {
                        // Fails when nothing follows the current set. This also covers the case
                        // where the items block found no further set.
                        if (!rs.HasMoreResults())
                        {
                            oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                            return oTALVIVEXFindCEIAny;
                        }
                        TALVIVEXFindCEIAnyContractsArray oTALVIVEXFindCEIAnyContractsArray = new TALVIVEXFindCEIAnyContractsArray();
                        // Advances unless contracts is the first requested category or the items
                        // block already landed on the contracts set. For example, with only
                        // GetContracts the first set is read directly. With GetItemsNotOnContract
                        // and a non-item set, bOnContractsResults is true and rs is not moved.
                        if ((GetEquipmentAndItemsOnContract || GetEquipmentNotOnContract || GetItemsNotOnContract) && !bOnContractsResults)
                            rs.NextResults();
                        while (rs.HasMoreRecords())
                        {
                            talviVexFindCEIAnyContracts oTALVIVEXFindCEIAnyContracts = new talviVexFindCEIAnyContracts();
                            oTALVIVEXFindCEIAnyContracts.ContractDetailID = rs.NZFieldValueInt("ContractDetailID");
                            oTALVIVEXFindCEIAnyContracts.ContractNumber = rs.NZFieldValueString("ContractNumber");
                            oTALVIVEXFindCEIAnyContracts.Description = rs.NZFieldValueString("Description");
                            oTALVIVEXFindCEIAnyContracts.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                            oTALVIVEXFindCEIAnyContracts.SerialNumber = rs.NZFieldValueString("SerialNumber");
                            oTALVIVEXFindCEIAnyContracts.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                            oTALVIVEXFindCEIAnyContracts.CustomerName = rs.NZFieldValueString("CustomerName");
                            oTALVIVEXFindCEIAnyContracts.CustomerAddress = rs.NZFieldValueString("CustomerAddress");
                            oTALVIVEXFindCEIAnyContracts.IsItem = rs.NZFieldValueBool("IsItem");
                            oTALVIVEXFindCEIAnyContracts.ItemNumber = rs.NZFieldValueString("ItemNumber");
                            oTALVIVEXFindCEIAnyContracts.ItemDescription = rs.NZFieldValueString("ItemDescription");

                            oTALVIVEXFindCEIAnyContractsArray.Add(oTALVIVEXFindCEIAnyContracts);
                            rs.MoveNext();
                        }
                        oTALVIVEXFindCEIAnyInner.Contracts = oTALVIVEXFindCEIAnyContractsArray;
                        // Contract rows stay assigned even when the closing flag set is missing
                        // and the status is FAILURE.
                        if (!rs.HasMoreResults())
                        {
                            oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.EXPECTED_MORE_RESULTS;
                            oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                            return oTALVIVEXFindCEIAny;
                        }
                        // Moves onto the final flag set and copies its value into MoreContracts.
                        rs.NextResults();
                        oTALVIVEXFindCEIAnyInner.MoreContracts = rs.FieldValueBool("MoreContracts");
                    }
                }
                else
                {
                    // A false return from the execution is treated as an empty result, not an
                    // error: the status is SUCCESS, with NO_DATA_RETURNED as its description.
                    oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    oTALVIVEXFindCEIAnyInner.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
                    return oTALVIVEXFindCEIAny;
                }
                // Reached only after every requested block has read both of its sets without an
                // early return.
                Connection.CloseResults(rs);

                // On success StatusDescription is left unset.
                oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);

            }
            catch (Exception oEx)
            {
                // Any exception from the rights check, the database calls or the field reads
                // becomes a FAILURE whose description is the exception message; the partly filled
                // inner record is still returned.
                _oLog.Debug(oEx.Message);
                oTALVIVEXFindCEIAnyInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oTALVIVEXFindCEIAnyInner.StatusDescription = oEx.Message;
                oTALVIVEXFindCEIAny.Add(oTALVIVEXFindCEIAnyInner);
            }
            finally
            {
                // finally also runs for the early returns inside the try, so the connection is
                // closed on every exit from this method.
                DBUtils.CloseConnection();
            }
            return oTALVIVEXFindCEIAny;
        }

        /// <summary>
        /// Unlike the find operation, the inner record is preset to SUCCESS and added to the
        /// collection before the try. Each exit therefore returns that same record, and the code
        /// below only changes its fields.
        /// </summary>
        public TALVIVEXGetItem TALVIVEXGetItem(string pgmid, string userid, string password, string dataBaseInstance, string itemNumber, string ticketNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sDataBaseInstance = (string.IsNullOrWhiteSpace(dataBaseInstance)) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetItem oTALVIVEXGetItem = new TALVIVEXGetItem();
            talviVexGetItem oTALVIVEXGetItemInner = new talviVexGetItem();
            oTALVIVEXGetItemInner.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            oTALVIVEXGetItemInner.StatusDescription = string.Empty;
            oTALVIVEXGetItem.Add(oTALVIVEXGetItemInner);
            try
            {
                SolmeNo.AuthInfo oAuthInfo = new SolmeNo.AuthInfo();
                oAuthInfo.User = userid;
                oAuthInfo.CompanyID = sDataBaseInstance;
                oAuthInfo.Password = password;
                oAuthInfo.Version = "8.5.0";
                // A fixed mask, 1 + 2 = 3, is checked under this method's name before the item
                // number is validated.
                DBUtils.ValidateRights(oAuthInfo, System.Reflection.MethodInfo.GetCurrentMethod().Name, 1 + 2, true);

                // Required fields
                if (string.IsNullOrWhiteSpace(itemNumber))
                {
                    // A null, empty or whitespace item number ends the call here, before any
                    // database work.
                    oTALVIVEXGetItemInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    oTALVIVEXGetItemInner.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    return oTALVIVEXGetItem;
                }

                Command oCom = new Command();
                oCom.SetProcedure("[DHD_GetItem]");
                oCom.AddString("@ItemNumber", itemNumber);
                // The ticket number is optional and is left out of the call when blank.
                if (!string.IsNullOrWhiteSpace(ticketNumber))
                    oCom.AddString("@TicketNumber", ticketNumber);
                Results rs;
                if (Connection.ExecuteCommandWithRs(oCom, out rs))
                {
                    // Description, Model and Make are read from the current row of the first set
                    // without a HasMoreRecords check.
                    oTALVIVEXGetItemInner.Description = rs.NZFieldValueString("Description");
                    oTALVIVEXGetItemInner.Model = rs.NZFieldValueString("Model");
                    oTALVIVEXGetItemInner.Make = rs.NZFieldValueString("Make");
                    // LastCall is created before any check. So when the procedure runs, the
                    // response carries a non-null LastCall even if no call row exists; its fields
                    // then keep their defaults.
                    oTALVIVEXGetItemInner.LastCall = new talviVexGetItemLastCall();
                    if (rs.HasMoreResults())
                    {
                        rs.NextResults();
                        // Only the first row of the second set is used as the last call.
                        if (rs.HasMoreRecords())
                        {
                            oTALVIVEXGetItemInner.LastCall.CallNumber = rs.NZFieldValueString("CallNumber");
                            oTALVIVEXGetItemInner.LastCall.Date = rs.NZFieldValueDateTime("Date");
                            oTALVIVEXGetItemInner.LastCall.Status = rs.NZFieldValueString("Status");
                            oTALVIVEXGetItemInner.LastCall.CallType = rs.NZFieldValueString("CallType");
                            oTALVIVEXGetItemInner.LastCall.Description = rs.NZFieldValueString("Description");
                            oTALVIVEXGetItemInner.LastCall.AddressStreet = rs.NZFieldValueString("AddressStreet");
                            oTALVIVEXGetItemInner.LastCall.AddressCity = rs.NZFieldValueString("AddressCity");
                            oTALVIVEXGetItemInner.LastCall.AddressState = rs.NZFieldValueString("AddressState");
                            oTALVIVEXGetItemInner.LastCall.AddressZip = rs.NZFieldValueString("AddressZip");
                        }
                    }
                    // OpenCallList is likewise always created and stays empty when no third set
                    // follows. If the second set was already missing, HasMoreResults reports
                    // nothing here too.
                    oTALVIVEXGetItemInner.OpenCallList = new TALVIVEXGetItemOpenCalls();
                    if (rs.HasMoreResults())
                    {
                        rs.NextResults();
                        while (rs.HasMoreRecords())
                        {
                            talviVexGetItemOpenCall oTALVIVEXGetItemOpenCall = new talviVexGetItemOpenCall();
                            oTALVIVEXGetItemOpenCall.CallNumber = rs.NZFieldValueString("CallNumber");
                            oTALVIVEXGetItemOpenCall.Date = rs.NZFieldValueDateTime("Date");
                            oTALVIVEXGetItemOpenCall.Status = rs.NZFieldValueString("Status");
                            oTALVIVEXGetItemOpenCall.CallType = rs.NZFieldValueString("CallType");
                            oTALVIVEXGetItemOpenCall.Description = rs.NZFieldValueString("Description");
                            oTALVIVEXGetItemInner.OpenCallList.Add(oTALVIVEXGetItemOpenCall);
                            rs.MoveNext();
                        }
                    }
                }
                else
                {
                    // Status keeps the preset SUCCESS; only the description marks that no data
                    // came back. CloseResults below still runs on this path.
                    oTALVIVEXGetItemInner.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                }
                Connection.CloseResults(rs);
            }
            catch (Exception oEx)
            {
                // Exceptions overwrite the preset SUCCESS with FAILURE and the exception message;
                // any fields already copied stay on the record.
                _oLog.Debug(oEx.Message);
                oTALVIVEXGetItemInner.Status = SolmeNo.Resources.ResStrings.FAILURE;
                oTALVIVEXGetItemInner.StatusDescription = oEx.Message;
            }
            finally
            {
                // Runs for the early return after the item-number check as well, so the connection
                // is closed on every exit.
                DBUtils.CloseConnection();
            }
            return oTALVIVEXGetItem;
        }
        #endregion
    }
}
