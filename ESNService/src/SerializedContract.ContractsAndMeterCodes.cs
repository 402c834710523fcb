/*
 * Implements three service operations: a contract's detail, a list of contracts, and the meter
 * types changed since a given time. Each one resolves the database instance, falling back to the
 * DefaultDataBaseInstance app setting. It then builds an AuthInfo and checks view rights with
 * DBUtils.ValidateRights before querying through ContractUtils or a direct SQL statement. The
 * outcome goes into the Status and StatusDescription fields of one response object, which is added
 * to the returned container. Most exceptions are caught and reported there rather than thrown, so
 * callers must inspect Status instead of relying on exceptions.
 */
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;
using log4net;
using log4net.Config;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {

        /// <summary>
        /// Runs its checks in order: rights, a non-blank contract number, then the contract's
        /// existence. Only after all three pass does ContractUtils fill the response.
        /// </summary>
        public GetContractDetail GetContractDetail(string pgmid, string userid, string password, string dataBaseInstance, string contractNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace instance name falls back to the configured default,
            // which is null if that app setting is absent.
            string _sDB = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            GetContractDetailResponse getResponse = new GetContractDetailResponse();
            GetContractDetail getContract = new GetContractDetail();
            getContract.Add(getResponse);

            try
            {
                AuthInfo ai = new AuthInfo();
                ai.User = userid;
                ai.CompanyID = _sDB;
                ai.Password = password;
                ai.Version = "8.5.0";

                try
                {
                    // The inner catch turns a rights failure into a FAILURE status carrying the
                    // exception message, and returns before any contract lookup.
                    DBUtils.ValidateRights(ai, "GetContractDetail", (int)DBUtils.RightsCode.ViewRights, true);
                }
                catch (Exception ex)
                {
                    getResponse.Status = ResStrings.FAILURE;
                    getResponse.StatusDescription = ex.Message;
                   
                    return getContract;
                }

                if (string.IsNullOrWhiteSpace(contractNumber))
                {
                    getResponse.Status = ResStrings.FAILURE;
                    getResponse.StatusDescription = ResErrors.CONTACT_NUMBER_IS_REQUIRED;
                    DBUtils.CloseConnection();
                    return getContract;
                }

                // The existence check comes first so that an unknown number reports
                // CONTRACT_NOT_FOUND rather than returning an empty detail marked SUCCESS.
                if (!ContractUtils.ContractExists(contractNumber))
                {
                    getResponse.Status = ResStrings.FAILURE;
                    getResponse.StatusDescription = ResErrors.CONTRACT_NOT_FOUND;
                    DBUtils.CloseConnection();
                    return getContract;
                }

                // The response is passed by ref, so ContractUtils can fill its fields in place or
                // replace it. Status is set only after that call returns without throwing.
                ContractUtils.GetContractDetail(contractNumber, ref getResponse);
                getResponse.Status = ResStrings.SUCCESS;
                getResponse.StatusDescription = string.Empty;
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // Any other failure is logged at debug level, the connection is closed, and the
                // message is returned as a FAILURE status.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                getResponse.Status = ResStrings.FAILURE;
                getResponse.StatusDescription = ex.Message;
                return getContract;
            }

            return getContract;
        }

        /// <summary>
        /// Selects contracts by bill-to customer or by bill group, optionally overridden by extra
        /// parameters. CONTRACTCUSTOMERNUMBER switches the lookup to a contract customer number,
        /// and the delta date is passed through to whichever query runs.
        /// </summary>
        public GetContractList GetContractList(string pgmid, string userid, string password, string dataBaseInstance, string billToCustomerNumber, string billGroup, DateTime delta, List<KeyValuePair<string, string>> additionalParameters)
        {
            string _sDB = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            GetContractList getContract = new GetContractList();

            getContractList getResponse = new getContractList();
            getResponse.Status = ResStrings.SUCCESS;
            getResponse.StatusDescription = string.Empty;

            getContract.Add(getResponse);

            try
            {
                AuthInfo ai = new AuthInfo();
                ai.User = userid;
                ai.CompanyID = _sDB;
                ai.Password = password;
                ai.Version = "8.5.0";
                bool isContractCustomerNumber = false;
                string contractCustomerNumber = string.Empty;

                DBUtils.ValidateRights(ai, "GetContractList", (int)DBUtils.RightsCode.ViewRights, true);

                // parse out populate additionalParameters
                if (additionalParameters != null && additionalParameters.Count > 0)
                {
                    for (int i = 0; i < additionalParameters.Count; i++)
                    {
                        // Keys are matched case-insensitively and unknown keys are ignored. A
                        // repeated key overwrites the earlier value, because the entries are
                        // applied in list order.
                        switch (additionalParameters[i].Key.ToUpper())
                        {
                            case "LEGACYCONTRACTFILTER":
                                string getListValues = additionalParameters[i].Value;
                                // A value starting with "$" is a bill group with the prefix
                                // stripped, so "$G7" sets billGroup to "G7". Any other non-blank
                                // value, for example "C100", sets billToCustomerNumber. A blank
                                // value changes neither.
                                if (getListValues.StartsWith("$"))
                                {
                                    billGroup = getListValues.Substring(1);
                                }
                                else if (!string.IsNullOrWhiteSpace(getListValues))
                                {
                                    billToCustomerNumber = getListValues;
                                }
                                break;
                            case "CONTRACTCUSTOMERNUMBER":
                                contractCustomerNumber = additionalParameters[i].Value;
                                isContractCustomerNumber = true;
                                break;
                            default:
                                break;
                        }
                        
                    }
                }

                // Exactly one of the two filters must remain after the parameters are applied. If
                // billGroup "G1" is passed and the legacy filter supplies "C100", both are set and
                // this check fails.
                if (!string.IsNullOrWhiteSpace(billToCustomerNumber) && !string.IsNullOrWhiteSpace(billGroup))
                {
                    getResponse.Status = ResStrings.FAILURE;
                    getResponse.StatusDescription = ResErrors.SPECIFY_BILL_TO_CUSTOMER_OR_BILL_GROUP;
                    return getContract;
                }

                // This check runs even when CONTRACTCUSTOMERNUMBER was supplied. That lookup
                // therefore still needs either a bill-to customer number or a bill group to be
                // present.
                if (string.IsNullOrWhiteSpace(billToCustomerNumber) && string.IsNullOrEmpty(billGroup))
                {
                    getResponse.Status = ResStrings.FAILURE;
                    getResponse.StatusDescription = ResErrors.GETCONTRACTLIST_REQUIRED_INPUT;
                    return getContract;
                }

                List<ESN_Contract> contracts = new List<ESN_Contract>();

                // When a contract customer number was given, it takes precedence: the bill-to and
                // bill group values are validated but not used for the query.
                if (isContractCustomerNumber)
                {
                    contracts = ContractUtils.GetContractListByContractCustomerNumber(contractCustomerNumber, delta);
                }
                else
                {
                    contracts = ContractUtils.GetContractList(billToCustomerNumber, billGroup, delta);
                }

                // Only the contract customer number and the contract number of each ESN_Contract
                // are copied into the response.
                getResponse.ContractArray.AddRange(contracts.Select(c => new Contract() { ContractCustomerNumber = c.ContractCustomerNumber, ContractNumber = c.ContractNumber}));

                getResponse.Status = ResStrings.SUCCESS;
                getResponse.StatusDescription = string.Empty;
            }
            catch (Exception ex)
            {
                DBUtils.CloseConnection();
                getResponse.Status = ResStrings.FAILURE;
                getResponse.StatusDescription = ex.Message;
                return getContract;
            }
            finally
            {
                // The finally block closes the connection on every exit from the try, including
                // the early validation returns. On an exception the catch has already called
                // CloseConnection, so it runs twice on that path.
                DBUtils.CloseConnection();
            }

            return getContract;
        }

        /// <summary>
        /// Returns the meter types whose UpdateDate falls between updatesSince and the current
        /// local time. The date is validated and clamped before the query runs.
        /// </summary>
        public GetMeterCodeList GetMeterCodeList(string pgmid, string userid, string password, string dataBaseInstance, DateTime updatesSince, List<KeyValuePair<string, string>> additionalParameters)
        {
            string _sDB = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            GetMeterCodeList getMeterCodes = new GetMeterCodeList();
            getMeterCodeList getMeterCodeResponse = new getMeterCodeList();
            // Capturing the current time once means the past-date check and the query's upper
            // bound use the same instant.
            DateTime latestDate = DateTime.Now;
            DateTime minimumDate = new DateTime(1970, 1, 1);

            getMeterCodeResponse.Status = ResStrings.SUCCESS;
            getMeterCodeResponse.StatusDescription = string.Empty;
            getMeterCodes.Add(getMeterCodeResponse);

            try
            {
                AuthInfo ai = new AuthInfo();
                ai.User = userid;
                ai.CompanyID = _sDB;
                ai.Password = password;
                ai.Version = "8.5.0";

                DBUtils.ValidateRights(ai, "GetMeterCodeList", (int)DBUtils.RightsCode.ViewRights, true);

                // DateTime.MinValue and DateTime.MaxValue are treated as no date supplied, so a
                // default-initialized value is rejected.
                if (updatesSince == DateTime.MinValue || updatesSince == DateTime.MaxValue)
                {
                    getMeterCodeResponse.Status = ResStrings.FAILURE;
                    getMeterCodeResponse.StatusDescription = ResErrors.DATE_TIME_IS_REQUIRED;
                    return getMeterCodes;
                }

                if (updatesSince >= latestDate)
                {
                    getMeterCodeResponse.Status = ResStrings.FAILURE;
                    getMeterCodeResponse.StatusDescription = ResErrors.DATE_TIME_MUST_BE_IN_PAST;
                    return getMeterCodes;
                }

                // Dates earlier than minimumDate are raised to it instead of being rejected.
                if (updatesSince < minimumDate)
                {
                    updatesSince = minimumDate;
                }

                // BETWEEN includes both endpoints. MeterTypeID is selected but never copied into
                // the response.
                DG.DB.SQLString qryGetMeterCodeChanges = new DG.DB.SQLString("SELECT MeterTypeID, MeterType, Description, Active FROM   MTMeterTypes WHERE UpdateDate BETWEEN [@OldestDate] AND [@LatestDate]");
                qryGetMeterCodeChanges.addDateTime("@OldestDate", updatesSince);
                qryGetMeterCodeChanges.addDateTime("@LatestDate", latestDate);

                Results rResults;
                // When the query does not succeed, DetailList is left unassigned and Status stays
                // SUCCESS, with only the description set to NO_DATA_RETURNED.
                if (DG.DB.Connection.ExecuteSQLStringWithRs(qryGetMeterCodeChanges, out rResults))
                {
                    getMeterCodeResponse.DetailList = new MeterCodeDetailList();
                    // Each pass reads the current row into a new meterCodeDetail and then advances
                    // with MoveNext. Without MoveNext the loop would never end.
                    while (rResults.HasMoreRecords())
                    {
                        meterCodeDetail meterCode = new meterCodeDetail();
                        meterCode.MeterType = rResults.NZFieldValueString("MeterType");
                        meterCode.Description = rResults.NZFieldValueString("Description");
                        meterCode.Active = rResults.NZFieldValueBool("Active");

                        getMeterCodeResponse.DetailList.Add(meterCode);
                        rResults.MoveNext();
                    }

                    Connection.CloseResults(rResults);
                }
                else
                {
                    getMeterCodeResponse.StatusDescription = ResErrors.NO_DATA_RETURNED;
                }

                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // Failures here are logged and closed the same way as in GetContractDetail, with
                // the exception message returned as a FAILURE status.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                getMeterCodeResponse.Status = ResStrings.FAILURE;
                getMeterCodeResponse.StatusDescription = ex.Message;
                return getMeterCodes;
            }

            return getMeterCodes;
        }
    }
}
