/*
 * Serves a ticket's details, the on-hold code types, a customer list and a customer's equipment
 * list as service calls on SerializedContract, each building a response collection that callers
 * read through a Status and StatusDescription pair. Every method resolves a company ID, checks the
 * caller's rights through ValidateRights, queries the database, and maps the rows into response
 * records. The ticket method reads several result sets from one stored procedure in order: header,
 * labor lines, holds. The list methods rely on CustomerUtils and pipEquipmentUtils for their data.
 * Errors are caught and turned into a FAILURE record, and each method closes the database
 * connection in its finally block.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Web;
using QuaroVik;

// COSH Utils
using DUT = SolmeNo.DBUtils;
using ES = SolmeNo;
using PT = SolmeNo.PIPTypes;
using pipUtils = SolmeNo.pipUtils;
using pipEquipmentUtils = SolmeNo.pipEquipmentUtils;
using log4net;
using log4net.Config;

namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
	{
		
        /// <summary>
        /// Returns a collection holding exactly one record. It is either the filled ticket with
        /// SUCCESS or a bare record with FAILURE and a reason: a blank ticket number, a ticket not
        /// on file, a failed command or an exception's message. The ticket header, labor lines and
        /// holds come from successive result sets of DHD_GetTicket, so the reads below must keep
        /// that order.
        /// </summary>
        public TALVIVEXTicketDetails2 TALVIVEXTicketDetails2(string pgmid, string userid, string password, string dataBaseInstance,  string ticketNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only dataBaseInstance falls back to the
            // DefaultDataBaseInstance app setting. The result is used only as the CompanyID for
            // the rights check.
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXTicketDetails2 response = new TALVIVEXTicketDetails2();
            try
            {
                // The rights check runs before any query. If it throws, the catch below returns a
                // FAILURE record carrying the exception's message, and no ticket data is read.
                DUT.ValidateRights(new ES.AuthInfo()
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXTicketDetails", 1, true);       
         
                DG.DB.Command oCmd;
                DG.DB.Results oRs;

				// This return happens inside the try block, so the finally block still closes the
				// connection even though no command was run.
				if (string.IsNullOrWhiteSpace(ticketNumber))
				{
					talviVexTicketDetails2 single = new talviVexTicketDetails2();
					single.Status = ES.Resources.ResStrings.FAILURE;
					single.StatusDescription = ES.Resources.ResErrors.TICKET_NUMBER_IS_REQUIRED;
					response.Add(single);
					return response;
				}

                oCmd = new DG.DB.Command();
                // DHD_GetTicket is called with only the call number. Its first result set is the
                // ticket header, followed by the labor lines and, optionally, the holds.
                oCmd.SetProcedure("[DHD_GetTicket]");
                oCmd.AddString("@CallNumber", ticketNumber);
                talviVexTicketDetails2 _theRecord = new talviVexTicketDetails2();
                // If the command fails, the else branch below reports TICKET_NUMBER_NOT_ON_FILE,
                // the same description as a ticket that returns no rows.
                if (DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    if (oRs.HasMoreRecords())
                    {
                        // These flags record whether the header result set contains each optional
                        // column, so that a missing column is skipped instead of being read by
                        // name.
                        bool hasBillCode = false;
                        bool hasQueueNumber = false;
                        bool hasEquipmentDescription = false;
                        bool hasItemNumber = false;
                        bool hasItemDescription = false;
                        bool hasNotes = false;
                        // i holds the column count and ix walks the columns, and the scan stops
                        // once all six flags are set. For example, with BillCode and Notes present
                        // but QueueNumber absent, every column is visited and hasQueueNumber stays
                        // false.
                        for (int i = oRs.ColumnCount(), ix = 0; (!hasBillCode || !hasQueueNumber || !hasEquipmentDescription || !hasItemNumber || !hasItemDescription || !hasNotes) && ix < i; ++ix)
                        {
                            if (oRs.FieldName(ix) == "BillCode") hasBillCode = true;
                            if (oRs.FieldName(ix) == "QueueNumber") hasQueueNumber = true;
                            if (oRs.FieldName(ix) == "EquipDescription") hasEquipmentDescription = true;
                            if (oRs.FieldName(ix) == "ItemNumber") hasItemNumber = true;
                            if (oRs.FieldName(ix) == "ItemDescription") hasItemDescription = true;
                            if (oRs.FieldName(ix) == "Notes") hasNotes= true;
                        }
                        // Every header field is read from the current first row and the cursor is
                        // never advanced, so the HasMoreRecords check further down still sees that
                        // row when the ticket exists.
                        _theRecord.Problems = oRs.NZFieldValueString("Problems");
                        _theRecord.Repairs = oRs.NZFieldValueString("Repairs");
                        _theRecord.TicketDescription = oRs.NZFieldValueString("TicketDescription");
                        _theRecord.CustomerNumber = oRs.NZFieldValueString("CustomerNumber");
                        _theRecord.CustomerName = oRs.NZFieldValueString("CustomerName");
                        _theRecord.CustomerAddress = oRs.NZFieldValueString("CustomerAddress");
                        _theRecord.CustomerCity = oRs.NZFieldValueString("CustomerCity");
                        _theRecord.CustomerState = oRs.NZFieldValueString("CustomerState");
                        _theRecord.CustomerZip = oRs.NZFieldValueString("CustomerZip");
                        _theRecord.BillToCustomerNumber = oRs.NZFieldValueString("BillToCustomerNumber");
                        _theRecord.BillToName = oRs.NZFieldValueString("BillToName");
                        _theRecord.BillToAddress = oRs.NZFieldValueString("BillToAddress");
                        _theRecord.BillToCity = oRs.NZFieldValueString("BillToCity");
                        _theRecord.BillToState = oRs.NZFieldValueString("BillToState");
                        _theRecord.BillToZip = oRs.NZFieldValueString("BillToZip");
                        _theRecord.ContactNumber = oRs.NZFieldValueString("ContactNumber");
                        _theRecord.ContactEmail = oRs.NZFieldValueString("ContactEmail");
                        _theRecord.ContactAddress = oRs.NZFieldValueString("ContactAddress");
                        _theRecord.ContactCity = oRs.NZFieldValueString("ContactCity");
                        _theRecord.ContactState = oRs.NZFieldValueString("ContactState");
                        _theRecord.ContactZip = oRs.NZFieldValueString("ContactZip");
                        _theRecord.ContactMethod = oRs.NZFieldValueString("ContactMethod");
                        _theRecord.ContactPhone1 = oRs.NZFieldValueString("ContactPhone1");
                        _theRecord.ContactPhone2 = oRs.NZFieldValueString("ContactPhone2");
                        _theRecord.ContactFirstName = oRs.NZFieldValueString("ContactFirstName");
                        _theRecord.ContactLastName = oRs.NZFieldValueString("ContactLastName");
                        _theRecord.ContactPrefFullName = oRs.NZFieldValueString("ContactPrefFullName");
                        _theRecord.ContactFax = oRs.NZFieldValueString("ContactFax");
                        // The NZ readers are used for columns that may hold NULL. The plain
                        // FieldValueDateTime reads below are guarded by a FieldValueIsNull check,
                        // so a NULL date leaves that property at its default.
                        _theRecord.ContactEmailType = oRs.NZFieldValueBool("ContactEmailType");
                        _theRecord.EquipmentNumber = oRs.NZFieldValueString("EquipmentNumber");
                        _theRecord.ContractNumber = oRs.NZFieldValueString("ContractNumber");
                        _theRecord.ContractDetailID = oRs.NZFieldValueInt("ContractDetailID");
                        _theRecord.TechnicianNumber = oRs.NZFieldValueString("TechnicianNumber");
                        _theRecord.CallType = oRs.NZFieldValueString("CallType");
                        _theRecord.CallTypeDescription = oRs.NZFieldValueString("CallTypeDescription");
                        _theRecord.Priority = oRs.NZFieldValueString("Priority");
                        _theRecord.CallStatus = oRs.NZFieldValueString("Status");
                        if (!oRs.FieldValueIsNull("Date"))
                        {
                            _theRecord.Date = oRs.FieldValueDateTime("Date");
                        }
                        _theRecord.OnHoldDescription = oRs.NZFieldValueString("OnHoldDescription");
                        _theRecord.OnHoldCode = oRs.NZFieldValueString("OnHoldCode");
                        if (!oRs.FieldValueIsNull("EstStartDate"))
                        {
                            _theRecord.EstStartDate = oRs.FieldValueDateTime("EstStartDate");
                        }
                        _theRecord.AddressStreet = oRs.NZFieldValueString("AddressStreet");
                        _theRecord.AddressCity = oRs.NZFieldValueString("AddressCity");
                        _theRecord.AddressState = oRs.NZFieldValueString("AddressState");
                        _theRecord.AddressZip = oRs.NZFieldValueString("AddressZip");
                        _theRecord.DBFileHeaderID = oRs.NZFieldValueInt("DBFileHeaderID");
                        _theRecord.WorkOrderNumber = oRs.NZFieldValueString("WorkOrderNumber");
                        if (!oRs.FieldValueIsNull("ReqDate"))
                        {
                            _theRecord.ReqDate = oRs.FieldValueDateTime("ReqDate");
                        }
                        _theRecord.EquipAddress = oRs.NZFieldValueString("EquipAddress");
                        _theRecord.EquipCity = oRs.NZFieldValueString("EquipCity");
                        _theRecord.EquipState = oRs.NZFieldValueString("EquipState");
                        _theRecord.EquipZip = oRs.NZFieldValueString("EquipZip");
                        _theRecord.EquipCountry = oRs.NZFieldValueString("EquipCountry");
                        if (!oRs.FieldValueIsNull("EquipOfficeOpen"))
                        {
                            // The office hours are returned as text in yyyy-MM-dd HH:mm:ss form,
                            // with a 24-hour clock, rather than as DateTime values like the other
                            // dates.
                            _theRecord.EquipOfficeOpen = oRs.FieldValueDateTime("EquipOfficeOpen").ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        if (!oRs.FieldValueIsNull("EquipOfficeClose"))
                        {
                            _theRecord.EquipOfficeClose = oRs.FieldValueDateTime("EquipOfficeClose").ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        _theRecord.EquipContact = oRs.NZFieldValueString("EquipContact");
                        _theRecord.EquipContactPhone = oRs.NZFieldValueString("EquipContactPhone");
                        _theRecord.EquipContactFax = oRs.NZFieldValueString("EquipContactFax");
                        _theRecord.EquipLocation = oRs.NZFieldValueString("EquipLocation");
                        _theRecord.EquipPrimaryNote = oRs.NZFieldValueString("EquipPrimaryNote");
                        _theRecord.IsTicket = oRs.NZFieldValueBool("IsTicket");
                        _theRecord.CancelCode = oRs.NZFieldValueString("CancelCode");
                        _theRecord.CancelCodeDescription = oRs.NZFieldValueString("CancelCodeDescription");
                        _theRecord.CancelDescription = oRs.NZFieldValueString("CancelDescription");
                        if (!oRs.FieldValueIsNull("CloseDate"))
                        {
                            _theRecord.CloseDate = oRs.FieldValueDateTime("CloseDate");
                        }
                        // BillCode is assigned only when the column exists and is not NULL. In
                        // every other case it keeps its default, unlike the next four fields,
                        // which are set to an empty string.
                        if (hasBillCode && !oRs.FieldValueIsNull("BillCode"))
                        {
                            _theRecord.BillCode = oRs.NZFieldValueString("BillCode");
                        }
                        // A missing column or a NULL value both produce an empty string. The
                        // column-presence flag is tested first, so FieldValueIsNull is never
                        // called for a column that is absent.
                        _theRecord.QueueNumber = hasQueueNumber && !oRs.FieldValueIsNull("QueueNumber") ? oRs.NZFieldValueString("QueueNumber") : "";
                        _theRecord.EquipDescription = hasEquipmentDescription && !oRs.FieldValueIsNull("EquipDescription") ? oRs.NZFieldValueString("EquipDescription") : "";
                        _theRecord.ItemNumber = hasItemNumber && !oRs.FieldValueIsNull("ItemNumber") ? oRs.NZFieldValueString("ItemNumber") : "";
                        _theRecord.ItemDescription = hasItemDescription && !oRs.FieldValueIsNull("ItemDescription") ? oRs.NZFieldValueString("ItemDescription") : "";
                        // Notes has no property of its own on the record. It is passed back as a
                        // key named Notes in AdditionalParameters, and the list is created on
                        // first use.
                        if (hasNotes && !oRs.FieldValueIsNull("Notes"))
                        {
                            if (_theRecord.AdditionalParameters == null)
                            {
                                _theRecord.AdditionalParameters = new List<KeyValuePair<string, string>>();
                            }
                            _theRecord.AdditionalParameters.Add(new KeyValuePair<string, string>() { Key = "Notes", Value = oRs.NZFieldValueString("Notes") });
                        }
                    }
                    // True when the header result set had no rows. The record built so far is
                    // returned with FAILURE, and the labor and hold result sets are not read.
                    if (!oRs.HasMoreRecords())
                    {
                        _theRecord.Status = ES.Resources.ResStrings.FAILURE;
                        _theRecord.StatusDescription = ES.Resources.ResErrors.TICKET_NUMBER_NOT_ON_FILE;
                        response.Add(_theRecord);
                        return response;
                    }
                    // Moves to the second result set, the labor lines. A ticket that is not found
                    // has already returned a FAILURE record above.
                    oRs.NextResults();

                    // When the labor result set is empty, LaborArray is not assigned.
                    if (oRs.HasMoreRecords())
                    {
                        TALVIVEXTicketDetails2Labor Labor = new TALVIVEXTicketDetails2Labor();
                        while (oRs.HasMoreRecords())
                        {
                            talviVexTicketDetails2Labor line = new talviVexTicketDetails2Labor();
                            // LaborDetailID is read without a NULL check. Every other labor column
                            // is copied only when it is not NULL and otherwise keeps its default.
                            line.LaborDetailID = oRs.FieldValueInt("LaborDetailID");
                            if (!oRs.FieldValueIsNull("TechnicianNumber"))
                            {
                                line.TechnicianNumber = oRs.FieldValueString("TechnicianNumber");
                            }
                            if (!oRs.FieldValueIsNull("Technician"))
                            {
                                line.Technician = oRs.FieldValueString("Technician");
                            }
                            if (!oRs.FieldValueIsNull("ActivityCode"))
                            {
                                line.ActivityCode = oRs.FieldValueString("ActivityCode");
                            }
                            if (!oRs.FieldValueIsNull("ActivityCodeDescription"))
                            {
                                line.ActivityCodeDescription = oRs.FieldValueString("ActivityCodeDescription");
                            }
                            if (!oRs.FieldValueIsNull("StartDatetime"))
                            {
                                line.StartDatetime= oRs.FieldValueDateTime("StartDatetime");
                            }
                            if (!oRs.FieldValueIsNull("EndDatetime"))
                            {
                                line.EndDatetime = oRs.FieldValueDateTime("EndDatetime");
                            }
                            if (!oRs.FieldValueIsNull("Remarks"))
                            {
                                line.Remarks = oRs.FieldValueString("Remarks");
                            }
                            if (!oRs.FieldValueIsNull("Notes"))
                            {
                                line.Notes = oRs.FieldValueString("Notes");
                            }

                            Labor.Add(line);

                            // Advancing the cursor is what ends this loop; without it the same row
                            // would be added again and again.
                            oRs.MoveNext();
                        }
                        _theRecord.LaborArray = Labor;
                    }

                    // The holds result set is optional, so the code moves to it only if another
                    // result set exists. In that case HoldsArray is assigned even if the set holds
                    // no rows.
                    if (oRs.HasMoreResults())
                    {
                        oRs.NextResults();

                        TALVIVEXTicketDetails2HoldsArray Holds = new TALVIVEXTicketDetails2HoldsArray();

                        while (oRs.HasMoreRecords())
                        {
                            privilixTicketDetails2Holds newHoldEntry = new privilixTicketDetails2Holds();
                            newHoldEntry.OnHoldCode = oRs.NZFieldValueString("OnHoldCode");
                            newHoldEntry.OnHoldDescription = oRs.NZFieldValueString("OnHoldCodeDescription");
                            // SetTime and ReleaseTime use the NZ reader, so a hold that has not
                            // yet been released still produces an entry instead of being skipped.
                            newHoldEntry.SetTime = oRs.NZFieldValueDateTime("SetTime");
                            newHoldEntry.ReleaseTime = oRs.NZFieldValueDateTime("ReleaseTime");
                            newHoldEntry.ExcludeFromResponseTime = oRs.NZFieldValueBool("ExcludeFromResponseTime");
                            newHoldEntry.ExcludeFromResolutionTime = oRs.NZFieldValueBool("ExcludeFromResolutionTime");

                            Holds.Add(newHoldEntry);

                            oRs.MoveNext();
                        }

                        _theRecord.HoldsArray = Holds;
                    }                    
                    // SUCCESS is set only after all the result sets have been read, so any
                    // exception thrown during the reads discards this record.
                    _theRecord.Status = ES.Resources.ResStrings.SUCCESS;
                    _theRecord.StatusDescription = string.Empty;

                    response.Add(_theRecord);
                }
                else
                {
					// The command failed to run. This builds a fresh record rather than reusing
					// _theRecord.
					talviVexTicketDetails2 single = new talviVexTicketDetails2();
					single.Status = ES.Resources.ResStrings.FAILURE;
					single.StatusDescription = ES.Resources.ResErrors.TICKET_NUMBER_NOT_ON_FILE;
					response.Add(single);
				}
            }
            catch (Exception ex)
            {
				// A new record is built here, so nothing partly read from the ticket is returned
				// with the FAILURE.
				talviVexTicketDetails2 single = new talviVexTicketDetails2();
                single.Status = ES.Resources.ResStrings.FAILURE;
                single.StatusDescription = ex.Message;
                response.Add(single);
            }
            finally
            {
                // Runs on every path, including the early returns above, so the connection is
                // closed exactly once per call from this method.
                DUT.CloseConnection();
            }
            return response;
        }		
		/// <summary>
		/// Returns a collection holding one record with every on-hold code and its two exclusion
		/// flags from DHD_GetOnHoldCodeTypes, or that same record marked FAILURE when an exception
		/// occurs.
		/// </summary>
		public TALVIVEXGetOnHoldCodeTypes TALVIVEXGetOnHoldCodeTypes(string pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            TALVIVEXGetOnHoldCodeTypes response = new TALVIVEXGetOnHoldCodeTypes();
            // The record is added to the response and marked SUCCESS before the try block, so
            // every later path changes this same object instead of adding another one.
            talviVexGetOnHoldCodeTypes _theRecord = new talviVexGetOnHoldCodeTypes();

            _theRecord.Status = ES.Resources.ResStrings.SUCCESS;
            _theRecord.StatusDescription = string.Empty;
            response.Add(_theRecord);
            try
            {
                DUT.ValidateRights(new ES.AuthInfo
                {
                    User = userid,
                    CompanyID = companyId,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXGetOnHoldCodeTypes", 1, true);       
                
                // The procedure takes no parameters and returns every on-hold code type.
                DG.DB.Command oCmd = new DG.DB.Command();
                oCmd.SetProcedure("[DHD_GetOnHoldCodeTypes]");

                DG.DB.Results oRs;
                // OnHoldCodeTypes is created only when the command runs, so a command that runs
                // but returns no rows yields an empty array, not a missing one.
                if (DG.DB.Connection.ExecuteCommandWithRs(oCmd, out oRs))
                {
                    _theRecord.OnHoldCodeTypes = new TALVIVEXGetOnHoldCodeTypeArray();
                    while (oRs.HasMoreRecords())
                    {
                        talviVexGetOnHoldCodeType Entry = new talviVexGetOnHoldCodeType();
                        Entry.OnHoldCode = oRs.NZFieldValueString("OnHoldCode");
                        Entry.OnHoldDescription = oRs.NZFieldValueString("Description");
                        Entry.ExcludeFromResponseTime = oRs.NZFieldValueBool("ExcludeFromResponseTime");
                        Entry.ExcludeFromResolutionTime = oRs.NZFieldValueBool("ExcludeFromResolutionTime");

                        _theRecord.OnHoldCodeTypes.Add(Entry);
                        oRs.MoveNext();
                    }
                    // The results are closed here only on the success path; the finally block
                    // closes the connection on every path.
                    DG.DB.Connection.CloseResults(oRs);
                }
                else
                {
                    // On this path Status stays SUCCESS; only the description changes to
                    // NO_DATA_RETURNED, and OnHoldCodeTypes is left unassigned.
                    _theRecord.StatusDescription = ES.Resources.ResErrors.NO_DATA_RETURNED;
                }
            }
            catch (Exception ex)
            {
                // The message is logged at Debug level through _oLog and then copied into the
                // record, so the caller also receives it.
                _oLog.Debug(ex.Message);
                _theRecord.Status = ES.Resources.ResStrings.FAILURE;
                _theRecord.StatusDescription = ex.Message;
            }
            finally
            {
                DUT.CloseConnection();
            }
            return response;
        }
		/// <summary>
		/// Returns one record holding customer names, numbers and active flags. onlyWithMetersDue
		/// and includeNewEquipment choose which customer source, or union of sources, is used.
		/// </summary>
		public DRABENEXCustomerList DRABENEXCustomerList(string pgmid, string userid, string password, string dataBaseInstance, bool onlyWithMetersDue, bool includeNewEquipment, List<KeyValuePair<string, string>> additionalParameters)
		{
			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			DRABENEXCustomerList response = new DRABENEXCustomerList();
			drabeNexCustomerList _theResponse = new drabeNexCustomerList();
			// The record is added to the response and marked SUCCESS before any work, and later
			// code changes this same object.
			_theResponse._Status = ES.Resources.ResStrings.SUCCESS;
			_theResponse._StatusDescription = string.Empty;
			response.Add(_theResponse);
			try
			{
				// Unlike the ticket methods, the rights level is passed as the named ViewRights
				// code.
				ES.DBUtils.ValidateRights(new ES.AuthInfo
				{
					User = userid,
					CompanyID = companyId,
					Password = password,
					Version = "8.5.0"
				}, "DRABENEXCustomerList", (int)ES.DBUtils.RightsCode.ViewRights, true);

				List<ES.ESN_DRABENEXCustomerList> custList;
				// includeNewEquipment is looked at only inside this branch. For example, with
				// onlyWithMetersDue false and includeNewEquipment true, the full customer list is
				// returned and the second flag has no effect.
				if (onlyWithMetersDue)
				{
					// The argument is always true at this point, because this branch runs only
					// when onlyWithMetersDue is set.
					var meterCustList = ES.CustomerUtils.GetMeterDueCustomerList(onlyWithMetersDue);

					if (includeNewEquipment)
					{
						var newEquipCustList = ES.CustomerUtils.GetNewEquipmentCustomerList();

						// Union drops duplicates using the element type's equality. Whether a
						// customer who is both meter-due and new-equipment appears once depends on
						// how ESN_DRABENEXCustomerList defines equality.
						custList = meterCustList.Union(newEquipCustList).ToList();
					}
					else
					{
						custList = meterCustList;
					}
				}
				else
				{
					// When meter filtering is off, the list comes from GetCustomerList.
					custList = ES.CustomerUtils.GetCustomerList();
				}

				// Select is lazy, so this mapping runs during AddRange, inside the try block; an
				// exception thrown while mapping therefore ends up in the catch below.
				var outputCustomerList = custList.Select(c => new drabeNexCustomerArray() { _CustomerName = c.CustomerName,
																						  _CustomerNumber = c.CustomerNumber,
																						  _IsActive = c.IsActive
				});

				// This relies on _CustomerArray already being created by the drabeNexCustomerList
				// constructor, since it is never assigned here.
				_theResponse._CustomerArray.AddRange(outputCustomerList);

				// These repeat the values set before the try block, so a successful pass always
				// ends with SUCCESS and an empty description.
				_theResponse._Status = ES.Resources.ResStrings.SUCCESS;
				_theResponse._StatusDescription = string.Empty;
			}
			catch (Exception ex)
			{
				// On an exception the connection is closed here and then again in the finally
				// block.
				ES.DBUtils.CloseConnection();
				_theResponse._Status = ES.Resources.ResStrings.FAILURE;
				_theResponse._StatusDescription = ex.Message;
			}
			finally
			{
				ES.DBUtils.CloseConnection();
			}
			return response;
		}		
		/// <summary>
		/// Returns one record holding the equipment list for a customer from
		/// pipGetFMAEquipmentList, along with the Status and StatusDescription that the lookup
		/// itself reports.
		/// </summary>
		public DRABENEXEquipmentList DRABENEXEquipmentList(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, bool onlyWithMetersDue, DateTime modifiedDate, List<KeyValuePair<string, string>> additionalParameters)
		{
			string companyId = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			DRABENEXEquipmentList response = new DRABENEXEquipmentList();
			drabeNexEquipmentList _theResponse = new drabeNexEquipmentList();
			// The equipment array is created up front, so the response always has an array object,
			// even on failure.
			_theResponse.EquipmentArray = new drabeNexEquipmentArray();
			_theResponse.Status = ES.Resources.ResStrings.SUCCESS;
			_theResponse.StatusDescription = string.Empty;
			try
			{
				ES.DBUtils.ValidateRights(new ES.AuthInfo
				{
					User = userid,
					CompanyID = companyId,
					Password = password,
					Version = "8.5.0"
				}, "DRABENEXEquipmentList", (int)ES.DBUtils.RightsCode.ViewRights, true);
				
				// The raw customer number is wrapped in the code type that the pip utilities take.
				// ensureCustomerID receives it by ref and may change it before it is used as the
				// Account.
				ES.PIPTypes.eaCodeType _CustomerNumber = default(ES.PIPTypes.eaCodeType);
				_CustomerNumber.Code = default(ES.PIPTypes.String_ex);
				_CustomerNumber.Code.setValue(customerNumber);
				pipUtils.ensureCustomerID(ref _CustomerNumber);
				
				SolmeNo.pipFMAEquipmentList Response = new SolmeNo.pipFMAEquipmentList();
                
				// The lookup uses an Account taken from _CustomerNumber, so any change
				// ensureCustomerID makes to it is used by the query.
				ES.PIPTypes.eaCodeType Account = default(ES.PIPTypes.eaCodeType);
				Account = _CustomerNumber;

				// The bool is cast to the library's Bool_ex type, and only the account and the
				// meters-due flag are passed to the lookup.
				Response = pipEquipmentUtils.pipGetFMAEquipmentList(Account, (ES.PIPTypes.Bool_ex)onlyWithMetersDue);

				// Each source row becomes one output record. Code fields are read through
				// .Code.Value, and the other fields go through explicit casts to string, DateTime
				// and bool.
				foreach (ES.pipFMAEquipmentListData record in Response.EquipmentList)
				{
					drabeNexEquipmentRecord data = new drabeNexEquipmentRecord();                    
					data.AssetID = record.AssetID.Code.Value;                    
					data.EquipmentNumber = record.EquipmentNumber.Code.Value;
                    data.CustomerNumber = record.CustomerNumber.Code.Value;
					data.MakeDescription = (string)record.MakeDescription;
					data.ModelDescription = (string)record.ModelDescription;
					data.SerialNumber = (string)record.SerialNumber;
					data.MACAddress = (string)record.MACAddress;
					data.IPAddress = (string)record.IPAddress;
					// If any cast or field read throws partway through, the catch marks the
					// response FAILURE, but records already added to EquipmentArray stay in it and
					// are still returned.
					data.MeterDueDate = ((DateTime)record.MeterDueDate);
					data.InstallDate = ((DateTime)record.InstallDate);
					data.ContractType = record.ContractType.Code.Value;
					data.IsContractActive = ((bool)record.IsContractActive);
					data.ContractExpiration = ((DateTime)record.ContractExpiration);
					data.BillCode = record.BillCode.Code.Value;
					data.BillCodeDescription = (string)record.BillCodeDescription;
					data.Location = (string)record.Location;
					data.Contact = (string)record.Contact;
					data.ContactPhone = (string)record.ContactPhone;
					data.ContactEmail = (string)record.ContactEMail;
					data.Address = (string)record.Address;
					data.City = (string)record.City;
					data.State = (string)record.State;
					data.ZIP = (string)record.Zip;
					data.IsActive = ((bool)record.IsActive);
					_theResponse.EquipmentArray.Add(data);
				}
				// Status and description are taken from the lookup's own result, so the lookup can
				// report FAILURE even when no exception is thrown here.
				_theResponse.Status = Response.Status;
				_theResponse.StatusDescription = Response.StatusDescription;
			}
			catch (Exception ex)
			{
				// Items added before the exception are kept; only the status and description
				// change.
				_theResponse.Status = ES.Resources.ResStrings.FAILURE;
				_theResponse.StatusDescription = ex.Message;
			}
			finally
			{
				ES.DBUtils.CloseConnection();
			}
			// The record is added after the try, catch and finally blocks, so the response holds
			// exactly one record on both the success and the failure path.
			response.Add(_theResponse);
			return response;
		}
	}
}
