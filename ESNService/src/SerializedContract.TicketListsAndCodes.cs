/*
 * Serves a set of service calls that return ticket queues, employees, inventory reference codes,
 * order status, customer equipment and a machine-performance request handed to EquipmentUtils,
 * each as a collection of result items. Every method resolves a company ID from an argument or the
 * DefaultDataBaseInstance app setting and calls DBUtils.ValidateRights before looking at its other
 * inputs. It then runs a stored procedure or a parameterized SQLString through Connection and
 * copies the current row of Results into an item, advancing with HasMoreRecords and MoveNext.
 * DBUtils.CloseConnection is called on each method's exit paths, and failures are logged through
 * the shared _oLog. The ticket, queue, machine-performance, order-status and customer-equipment
 * calls report errors as a FAILURE item, while the employee and code lookups log and rethrow.
 */
using DG.DB;
using SolmeNo;
using SolmeNo.Resources;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;

namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {
        /// <summary>
        /// The returned collection always holds exactly one talviVexTicketList. It is a FAILURE
        /// item when the technician number is blank or an exception escapes. Otherwise it is a
        /// SUCCESS item whose TicketList holds the rows that converted.
        /// </summary>
        public TALVIVEXTicketList TALVIVEXTicketList(string pgmid, string userid, string password, string dataBaseInstance, string technicianNumber, string queueNames, DateTime updatesSince, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A blank or whitespace dataBaseInstance falls back to the DefaultDataBaseInstance app
            // setting, and the resolved value becomes the CompanyID for the rights check.
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXTicketList hdTicketLists = new TALVIVEXTicketList();
            talviVexTicketList hdTicketList;
            try
            {
                // Rights are checked before the technician number, and anything the check throws
                // ends in the outer catch's FAILURE item carrying the exception message.
                DBUtils.ValidateRights(new SolmeNo.AuthInfo() { CompanyID = compid, Password = password, User = userid, Version = "8.5.0" }, "TALVIVEXTicketList", (int)DBUtils.RightsCode.ViewRights, true);

                // Returning from inside the try still runs the finally, so the connection is
                // closed on this early exit too.
                if (string.IsNullOrWhiteSpace(technicianNumber))
                {
                    hdTicketList = new talviVexTicketList()
                    {
                        Status = ResStrings.FAILURE,
                        StatusDescription = ResErrors.TECHNICIAN_NUMBER_IS_REQUIRED
                    };
                    hdTicketLists.Add(hdTicketList);
                    return hdTicketLists;
                }

                Command command = new Command();
                command.SetProcedure("[DHD_GetTicketQueue]");
                command.AddString("@AgentNumber", technicianNumber);

                // Without a queue filter the procedure is called with no @QueueNames argument at
                // all; a given filter string is passed through unchanged.
                if (!string.IsNullOrWhiteSpace(queueNames))
                {
                    command.AddString("@QueueNames", queueNames);
                }

                // Only the date part is compared. Any updatesSince on DateTime.MinValue's day,
                // whatever its time, counts as not supplied, and @UpdatesSince is left off.
                if (updatesSince.Date != DateTime.MinValue.Date)
                {
                    command.AddDateTime("@UpdatesSince", updatesSince);
                }

                // The item is created before the execute, so an execute that returns false still
                // yields an item marked SUCCESS with no TicketList.
                hdTicketList = new talviVexTicketList();
                Results results;

                if (Connection.ExecuteCommandWithRs(command, out results))
                {
                    TALVIVEXTicketListArray ticketListArray = new TALVIVEXTicketListArray();

                    // HasMoreRecords and MoveNext form the cursor: each pass reads the current
                    // row's fields by column name and then advances.
                    while (results.HasMoreRecords())
                    {
                        talviVexTicketListArray arrayItem = new talviVexTicketListArray();
                        // A row that fails to convert is logged and skipped; the rows before and
                        // after it are returned with a SUCCESS status.
                        try
                        {
                            // The rank is fetched as a raw field value, so the Convert call below,
                            // not the reader, decides what an unusual value does.
                            var priorityRank = results.FieldValue("PriorityRank");

                            arrayItem.Priority = results.FieldValueString("Priority");
                            // A DBNull rank or a value that cannot be converted makes
                            // Convert.ToInt32 throw, and the catch below skips that row.
                            arrayItem.PriorityRank = Convert.ToInt32(priorityRank);
                            arrayItem.DateEntered = results.FieldValueDateTime("DateEntered");
                            arrayItem.TicketDescription = results.FieldValueString("TicketDescription");
                            arrayItem.CustomerName = results.FieldValueString("CustomerName");
                            arrayItem.CustomerNumber = results.FieldValueString("CustomerNumber");
                            arrayItem.CallerName = results.FieldValueString("CallerName");
                            arrayItem.Location = results.FieldValueString("Location");
                            arrayItem.TicketNumber = results.FieldValueString("TicketNumber");
                            arrayItem.TicketStatus = results.FieldValueString("TicketStatus");
                            arrayItem.StatusType = results.FieldValueString("StatusType");
                            arrayItem.CallType = results.FieldValueString("CallType");
                            arrayItem.BillCode = results.NZFieldValueString("BillCode");
                            arrayItem.AssignedTo = results.FieldValueString("AssignedTo");
                            arrayItem.RequiredDate = results.FieldValueDateTime("RequiredDate");
                            arrayItem.WorkOrderNumber = results.FieldValueString("WorkOrderNumber");
                            arrayItem.HCDescription = results.NZFieldValueString("HCDescription");
                            arrayItem.QueueName = results.FieldValueString("QueueName");
                            arrayItem.CallerPhone = results.FieldValueString("CallerPhone");
                            arrayItem.HasUnreadMessages = results.FieldValueBool("HasUnreadMessages");
                            arrayItem.DateTime = results.FieldValueDateTime("Datetime");

                            ticketListArray.Add(arrayItem);

                            // MoveNext sits inside the try; a failing row is logged and skipped by
                            // the catch, which moves on to the next row.
                            results.MoveNext();
                        }
                        catch (Exception rowEx)
                        {
                            // Only the message is logged, at debug level; the caller's result
                            // carries no sign that the row was dropped.
                            _oLog.Debug(rowEx.Message);
                            results.MoveNext();
                        }
                    }

                    // An empty result leaves TicketList at whatever a new talviVexTicketList holds
                    // by default, rather than an empty array.
                    if (ticketListArray.Count > 0)
                    {
                        hdTicketList.TicketList = ticketListArray;
                    }
                }

                // SUCCESS is set whether or not the execute reported success or returned rows;
                // row-level failures are only logged.
                hdTicketList.Status = ResStrings.SUCCESS;
            }
            catch (Exception ex)
            {
                // The item built so far is replaced, so rows read before the exception are not
                // returned.
                hdTicketList = new talviVexTicketList()
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _oLog.Debug(ex.Message);
            }
            finally
            {
                // The finally closes the connection on every exit from the try, including the
                // blank-technician return.
                DBUtils.CloseConnection();
            }
            hdTicketLists.Add(hdTicketList);
            return hdTicketLists;
        }

        /// <summary>
        /// Returns a collection with one talviVexTicketQueueList: SUCCESS with its GroupArray, or
        /// FAILURE with the exception message.
        /// </summary>
        public TALVIVEXTicketQueueList TALVIVEXTicketQueueList(string pgmid, string userid, string password, string dataBaseInstance, string technicianNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;

            TALVIVEXTicketQueueList hdTicketQueueLists = new TALVIVEXTicketQueueList();

            try
            {
                DBUtils.ValidateRights(new SolmeNo.AuthInfo() { CompanyID = compid, Password = password, User = userid, Version = "8.5.0" }, "TALVIVEXTicketQueueList", (int)DBUtils.RightsCode.ViewRights, true);

                Command command = new Command();
                command.SetProcedure("DHD_GetGroups");

                // With no technician number, DHD_GetGroups is called without @AgentNumber, and the
                // procedure decides which groups come back.
                if (!string.IsNullOrWhiteSpace(technicianNumber))
                {
                    command.AddString("@AgentNumber", technicianNumber);
                }

                Results results;
                talviVexTicketQueueList hdTicketQueueList = new talviVexTicketQueueList();

                if (Connection.ExecuteCommandWithRs(command, out results))
                {
                    TALVIVEXTicketQueueListArray ticketQueueListArray = new TALVIVEXTicketQueueListArray();

                    // This loop has no per-row try, unlike the ticket list loop. A field error
                    // here escapes the loop and turns the whole response into the FAILURE item.
                    while (results.HasMoreRecords())
                    {
                        talviVexTicketQueueListArray arrayItem = new talviVexTicketQueueListArray();
                        arrayItem.GroupName = results.FieldValueString("GroupName");
                        arrayItem.GroupDesc = results.FieldValueString("GroupDesc");

                        ticketQueueListArray.Add(arrayItem);
                        results.MoveNext();
                    }

                    // An empty result leaves GroupArray at its default rather than an empty array.
                    if (ticketQueueListArray.Count > 0)
                    {
                        hdTicketQueueList.GroupArray = ticketQueueListArray;
                    }
                }

                // CloseResults runs whatever the execute returned, since results is always
                // assigned as an out argument.
                DG.DB.Connection.CloseResults(results);
                hdTicketQueueList.Status = ResStrings.SUCCESS;
                hdTicketQueueLists.Add(hdTicketQueueList);
            }
            catch (Exception ex)
            {
                // The success item is added as the try's last step, so an exception before that
                // point leaves only this failure item in the collection.
                talviVexTicketQueueList hdTicketList = new talviVexTicketQueueList()
                {
                    Status = ResStrings.FAILURE,
                    StatusDescription = ex.Message
                };
                _oLog.Debug(ex.Message);
                hdTicketQueueLists.Add(hdTicketList);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return hdTicketQueueLists;
        }

        /// <summary>
        /// Errors are not turned into a status item. Both catches log, close the connection and
        /// rethrow, so the caller gets either the full list or an exception.
        /// </summary>
        public EmployeeList EmployeeList(string pgmid, string userid, string password, string dataBaseInstance, DateTime dateTime)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            EmployeeList employeeLists = new EmployeeList();
            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.EmployeeList.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                // The LEFT JOIN yields one row per matching warehouse. An agent with two
                // warehouses appears twice, and an agent with none appears once with a null
                // Warehouse. Only agents with Active = 1 are read.
                SQLString stringVar = new SQLString("SELECT a.PrefFullName, a.AgentNumber, w.Warehouse\n                    FROM ShAgents a\n                    LEFT JOIN ICWarehouses w ON a.AgentID = w.AgentID\n                    WHERE a.Active = 1 ");

                // The whole DateTime is compared with MinValue here, not just its date as in
                // TALVIVEXTicketList.
                if (dateTime != DateTime.MinValue)
                {
                    // An employee is kept when either the agent row or its warehouse row changed
                    // at or after the given time. For an agent with no warehouse, w.LastUpdate is
                    // null, that half of the OR is not true, and only the agent's own date counts.
                    stringVar.Append(" AND ((a.LastUpdate >= [@DateTime]) or (w.LastUpdate >= [@DateTime])) ");
                    stringVar.addDateTime("@DateTime", dateTime);
                }

                Results results;

                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        employeelist employeeList = new employeelist();
                        employeeList._Name = results.FieldValueString("PrefFullName");
                        employeeList._EmployeeNumber = results.FieldValueString("AgentNumber");
                        // The LEFT JOIN can leave Warehouse null, and it is read with
                        // NZFieldValueString, unlike the two ShAgents columns.
                        employeeList._RepresentativeNumber = results.NZFieldValueString("Warehouse");
                        employeeLists.Add(employeeList);
                        results.MoveNext();
                    }
                }
                // The connection is closed here on success and again in each catch, since this
                // method has no finally.
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex1)
            {
                _oLog.Debug(ex1.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return employeeLists;
        }

        /// <summary>
        /// Returns a one-item collection for a single category code. If the execute reports
        /// failure, that item comes back with no fields set. Any exception, including one for a
        /// blank category, is logged and rethrown.
        /// </summary>
        public GetCategory GetCategory(string pgmid, string userid, string password, string dataBaseInstance, string category)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetCategory oResult = new GetCategory();
            try
            {
                getCategory arrayItem = new getCategory();
                // The item is added before it is filled, so the fields set below appear in the
                // returned collection without a second Add.
                oResult.Add(arrayItem);
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetCategory.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                
                // The blank check comes after the rights check. The ArgumentException reaches the
                // caller with the CATEGORY_REQUIRED text through the rethrow below.
                if (string.IsNullOrWhiteSpace(category))
                {
                    throw new ArgumentException(ResErrors.CATEGORY_REQUIRED, "category");
                }

                SQLString stringVar = new SQLString("SELECT Description, WebEnabled, Active FROM ICCategories WHERE Category = [@Category]");
                stringVar.addString("@Category", category);
                
                Results results;
                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    // Only the current first row is read, with no loop or MoveNext, so rows past
                    // the first are ignored. _Category echoes the argument rather than a column.
                    arrayItem._Category = category;
                    arrayItem._Description = results.FieldValueString("Description");
                    arrayItem._WebEnabled = results.FieldValueBool("WebEnabled");
                    arrayItem._Active = results.FieldValueBool("Active");
                }
                Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return oResult;
        }

        /// <summary>
        /// Follows the same shape as GetCategory: one pre-added item filled from the first
        /// ICEquipmentCodes row for the code. The item stays empty if the execute reports failure,
        /// and exceptions, including one for a blank code, are logged and rethrown.
        /// </summary>
        public GetEquipmentCode GetEquipmentCode(string pgmid, string userid, string password, string dataBaseInstance, string equipmentCode)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetEquipmentCode equipmentCodes = new GetEquipmentCode();
            try
            {
                getEquipmentCode arrayItem = new getEquipmentCode();
                equipmentCodes.Add(arrayItem);
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetEquipmentCode.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                
                if (string.IsNullOrWhiteSpace(equipmentCode))
                {
                    throw new ArgumentException(ResErrors.EQUIPMENT_CODE_REQUIRED, "equipmentCode");
                }

                SQLString stringVar = new SQLString(" SELECT Description, Active FROM ICEquipmentCodes WHERE EquipmentCode = [@EquipmentCode]");
                stringVar.addString("@EquipmentCode", equipmentCode);
                
                Results results;

                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    // _EquipmentCode echoes the argument as given; only Description and Active
                    // come from the row.
                    arrayItem._EquipmentCode = equipmentCode;
                    arrayItem._Description = results.FieldValueString("Description");
                    arrayItem._Active = results.FieldValueBool("Active");
                }
                Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return equipmentCodes;
        }

        /// <summary>
        /// A blank expenseCode returns every row of ICExpenseCodes. A given code adds a WHERE
        /// clause, so the list holds the matching rows, possibly none. Errors are logged and
        /// rethrown.
        /// </summary>
        public GetExpenseCodeList GetExpenseCodeList(string pgmid, string userid, string password, string dataBaseInstance, string expenseCode)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetExpenseCodeList getExpenseCodeLists = new GetExpenseCodeList();
            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetExpenseCodeList.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                
                SQLString stringVar = new SQLString("SELECT ExpenseCode, Description, Active FROM ICExpenseCodes ");
                if (!string.IsNullOrWhiteSpace(expenseCode))
                {
                    // The leading space keeps the appended clause apart from the table name in the
                    // base query.
                    stringVar.Append(" WHERE ExpenseCode = [@ExpenseCode] ");
                    stringVar.addString("@ExpenseCode", expenseCode);
                }

                Results results;
                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        getExpenseCodeList arrayItem = new getExpenseCodeList();
                        arrayItem._ExpenseCode = results.FieldValueString("ExpenseCode");
                        arrayItem._Description = results.FieldValueString("Description");
                        arrayItem._Active = results.FieldValueBool("Active");
                        getExpenseCodeLists.Add(arrayItem);
                        results.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex1)
            {
                _oLog.Debug(ex1.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return getExpenseCodeLists;
        }

        /// <summary>
        /// Returns a one-item collection for a single inventory code, filled from the first row.
        /// Exceptions, including one for a blank code, are logged and rethrown.
        /// </summary>
        public GetInventoryCode GetInventoryCode(string pgmid, string userid, string password, string dataBaseInstance, string inventoryCode)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetInventoryCode inventoryCodes = new GetInventoryCode();
            try
            {
                getInventoryCode arrayitem = new getInventoryCode();
                inventoryCodes.Add(arrayitem);
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetInventoryCode.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                
                if (string.IsNullOrWhiteSpace(inventoryCode))
                {
                    throw new ArgumentException(ResErrors.INVENTORY_CODE_REQUIRED, "inventoryCode");
                }

                // The LEFT JOIN to GLDepts keeps codes whose department ID matches no department;
                // DeptName then comes back null from the join.
                SQLString stringVar = new SQLString("SELECT ic.Description, d.DeptName, ic.Active \n                FROM ICInventoryCodes ic\n                LEFT JOIN GLDepts d ON ic.InventoryDeptID = d.DeptID\n                WHERE InventoryCode = [@InventoryCode]");
                stringVar.addString("@InventoryCode", inventoryCode);

                Results results;

                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    // As in GetCategory, _InventoryCode echoes the argument, and only the first
                    // row is read.
                    arrayitem._InventoryCode = inventoryCode;
                    arrayitem._Description = results.FieldValueString("Description");
                    arrayitem._Department = results.FieldValueString("DeptName");
                    arrayitem._Active = results.FieldValueBool("Active");
                }

                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }

            return inventoryCodes;
        }

        /// <summary>
        /// Validates the arguments one at a time in a fixed order and returns on the first failure,
        /// so the caller sees only the first problem. Only when all checks pass does
        /// EquipmentUtils.GetMachinePerformance do the work, and its response fills the single
        /// returned item.
        /// </summary>
        public MachinePerformance GetMachinePerformance(string pgmid, string userid, string password, string dataBaseInstance, string fileFilter, string fileRename, string processFromDate, string processToDate, string ftpSite, string ftpLogin, string ftpPassword, List<KeyValuePair<string, string>> additionalParameters)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The item is created and added before the try, so every path, including the catch,
            // returns this same single machinePerformance.
            MachinePerformance operationCollection = new MachinePerformance();

            machinePerformance machinePerformance = new machinePerformance();
            operationCollection.Add(machinePerformance);

            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, "GetMachinePerformance", (int)DBUtils.RightsCode.ViewRights, true);

                // Each early return happens inside the try, so the finally still closes the
                // connection.
                if (string.IsNullOrWhiteSpace(fileFilter))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.FILE_FILTER_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                int iFileFilter;
                // fileFilter must be an integer string equal to one of the three
                // MACHINE_PERFORMANCE constants. A non-numeric value fails TryParse and gets the
                // same INVALID_FILE_FILTER message as a number outside the three.
                if (!int.TryParse(fileFilter, out iFileFilter) || (iFileFilter != Consts.MACHINE_PERFORMANCE_ALLFILES && iFileFilter != Consts.MACHINE_PERFORMANCE_EXCLUDE_FIXPLOC && iFileFilter != Consts.MACHINE_PERFORMANCE_ONLY_FIXPLOC))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.INVALID_FILE_FILTER;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                if (string.IsNullOrWhiteSpace(fileRename))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.FILE_RENAME_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                if (string.IsNullOrWhiteSpace(processFromDate))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.PROCESS_FROM_DATE_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                DateTime stDate;
                try
                {
                    // ParseExact with yyyy-MM-dd and the invariant culture accepts only a
                    // four-digit year, dash, two-digit month, dash, two-digit day. A compact
                    // eight-digit form without dashes throws FormatException and becomes the
                    // format error below.
                    stDate = DateTime.ParseExact(processFromDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (System.FormatException)
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.PROCESS_FROM_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                if (string.IsNullOrWhiteSpace(processToDate))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.PROCESS_TO_DATE_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                // No check relates the two dates, so a to-date earlier than the from-date is
                // passed on as is.
                DateTime edDate;
                try
                {
                    edDate = DateTime.ParseExact(processToDate, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                catch (System.FormatException)
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.PROCESS_TO_DATE_MUST_BE_IN_CCYYMMDD_FORMAT;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                if (string.IsNullOrWhiteSpace(ftpSite))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.FTP_SITE_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                if (string.IsNullOrWhiteSpace(ftpLogin))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.FTP_LOGIN_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                if (string.IsNullOrWhiteSpace(ftpPassword))
                {
                    machinePerformance._Status = ResStrings.FAILURE;
                    machinePerformance._StatusDescription = ResErrors.FTP_PASS_IS_REQUIRED;
                    machinePerformance._FilePath = string.Empty;
                    return operationCollection;
                }

                // IsSuccess maps to SUCCESS or FAILURE. The response's message and output path are
                // copied as they are, whichever way it went.
                var oResponse = EquipmentUtils.GetMachinePerformance(stDate, edDate, iFileFilter, fileRename, ftpSite, ftpLogin, ftpPassword);
                machinePerformance._Status = (oResponse.IsSuccess) ? ResStrings.SUCCESS : ResStrings.FAILURE;
                machinePerformance._StatusDescription = oResponse.ResponseMessage;
                machinePerformance._FilePath = oResponse.OutputPath;

            }
            catch (Exception ex)
            {
                // An exception sets FAILURE with its message but does not set _FilePath, unlike
                // the validation branches, which set it to an empty string.
                _oLog.Debug(ex.Message);
                machinePerformance._Status = ResStrings.FAILURE;
                machinePerformance._StatusDescription = ex.Message;
            }
            finally
            {
                DBUtils.CloseConnection();
            }

            return operationCollection;
        }

        /// <summary>
        /// Returns every row of ICModels, active or not, with no filter. Failures are logged and
        /// rethrown, as in EmployeeList.
        /// </summary>
        public GetModelList GetModelList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetModelList list = new GetModelList();
            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetModelList.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                SQLString stringVar = new SQLString(" SELECT Model, Active FROM ICModels ");

                Results results;

                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        getModelList arrayItem = new getModelList();
                        arrayItem._Model = results.FieldValueString("Model");
                        arrayItem._Active = results.FieldValueBool("Active");
                        list.Add(arrayItem);
                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex1)
            {
                _oLog.Debug(ex1.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return list;
        }

        /// <summary>
        /// Here pgmid, not a database-instance argument, selects the company; a blank value falls
        /// back to the configured default. The rights check asks for flags 3 (quotes and orders), not 1.
        /// </summary>
        public OrderStatus GetOrderStatus(string pgmid, string userid, string password, string invoiceNumber)
        {
            string compid = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            OrderStatus orderStatuses = new OrderStatus();
            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetOrderStatus.ToString(), 3, true);
                
                // A blank invoice returns one CONFIRMATION_FAILURE item with INVOICE_IS_REQUIRED
                // and no _Status. The finally still closes the connection.
                if (string.IsNullOrWhiteSpace(invoiceNumber))
                {
                    getOrderStatus arrayItem = new getOrderStatus();
                    arrayItem._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    arrayItem._ErrorMessage = ResErrors.INVOICE_IS_REQUIRED;
                    orderStatuses.Add(arrayItem);
                    return orderStatuses;
                }

                SQLString stringVar = new SQLString();
                // The CASE takes the first match in this order. OnHold = 1 gives On Hold.
                // Otherwise a null or 0 StatusID gives Quote, 2 gives Completed and 3 gives
                // Canceled. Any other status gives Partial when either detail status ID is above
                // 11, else Created. A quote with no order passes the LEFT JOIN with nulls: the
                // null OnHold fails WHEN 1, and ISNULL turns StatusID into 0, so it reports Quote.
                stringVar.Append("SELECT [OrderStatus] = \n                            CASE o.OnHold WHEN 1 THEN 'On Hold' ELSE \n                                CASE ISNULL (o.StatusID, 0) WHEN 0 THEN 'Quote' WHEN 2 THEN 'Completed' WHEN 3 THEN 'Canceled' ELSE \n                                    CASE WHEN o.DetailStatusID > 11 OR o.ReturnDetailStatusID > 11 THEN 'Partial' ELSE 'Created' \n                                    END \n                                END \n                            END \n                            , [OrderDate] = o.CreateDate \n                            FROM SOQuotes q \n                            LEFT JOIN SOOrders o ON o.QuoteID = q.QuoteID \n                            WHERE q.QuoteNumber = [@invoiceNumber] ");
                // The LEFT JOIN yields one row per order on the quote, so a quote with several
                // orders returns several items.
                stringVar.addString("@invoiceNumber", invoiceNumber);

                Results results;
                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    // RecordCount separates an unknown quote number, answered with one
                    // INVALID_INVOICE failure item, from found rows. An execute that returns false
                    // adds nothing, leaving an empty collection.
                    if (results.RecordCount() != 0)
                    {
                        while (results.HasMoreRecords())
                        {
                            getOrderStatus arrayItem = new getOrderStatus();
                            arrayItem._Confirmation = ResStrings.CONFIRMATION_SUCCESS;
                            arrayItem._Status = ResStrings.SUCCESS;
                            arrayItem._OrderState = results.FieldValueString("OrderStatus");
                            // OrderDate is read twice. A value equal to DateTime.MinValue becomes
                            // an empty string; otherwise the date is written as year/month/day
                            // with slashes.
                            arrayItem._InvoiceDate = results.NZFieldValueDateTime("OrderDate") != DateTime.MinValue ? results.NZFieldValueDateTime("OrderDate").ToString("yyyy/MM/dd") : "";
                            // Ship method, tracking number and delivery date are always empty
                            // strings, since the query selects no columns for them.
                            arrayItem._ShipMethod = String.Empty;
                            arrayItem._TrackingNumber = String.Empty;
                            arrayItem._DeliveryDate = String.Empty;
                            orderStatuses.Add(arrayItem);
                            results.MoveNext();
                        }
                    }
                    else
                    {
                        getOrderStatus arrayItem = new getOrderStatus();
                        arrayItem._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                        arrayItem._ErrorMessage = ResErrors.INVALID_INVOICE;
                        orderStatuses.Add(arrayItem);
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                // The exception becomes a failure item instead of a rethrow. It is appended after
                // any items already added, so a collection can mix success items with a trailing
                // failure. The connection is closed here and again in the finally.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                getOrderStatus arrayItem = new getOrderStatus();
                arrayItem._ErrorMessage = ex.Message;
                arrayItem._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                orderStatuses.Add(arrayItem);
            }
            finally
            {
                DBUtils.CloseConnection();
            }
            return orderStatuses;
        }
        /// <summary>
        /// Returns every ICCategories row with no filter, reading Category, Description and Active
        /// but not the WebEnabled column that GetCategory reads. Errors are logged and rethrown.
        /// </summary>
        public GetCategoryList GetCategoryList(string pgmid, string userid, string password, string dataBaseInstance)
        {
            string compid = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            GetCategoryList getCategoryLists = new GetCategoryList();
            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetCategoryList.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                SQLString stringVar = new SQLString("SELECT Category, Description, Active FROM ICCategories");

                Results results;
                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        getCategoryList arrayItem = new getCategoryList();
                        arrayItem._Category = results.FieldValueString("Category");
                        arrayItem._Description = results.FieldValueString("Description");
                        arrayItem._Active = results.FieldValueBool("Active");
                        getCategoryLists.Add(arrayItem);
                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (InvalidOperationException ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                throw;
            }
            catch (Exception ex1)
            {
                _oLog.Debug(ex1.Message);
                DBUtils.CloseConnection();
                throw;
            }
            return getCategoryLists;
        }


        /// <summary>
        /// As in GetOrderStatus, the company comes from pgmid. A blank custid lists equipment for
        /// all customers. A given custid is first checked with
        /// CustomerUtils.ValidateCustomerNumber, and a rejected one gets a single INVALID_CUSTOMER
        /// failure item. Exceptions become a failure item, not a rethrow.
        /// </summary>
        public CustomerEquip GetCustomerEquip(string pgmid, string userid, string password, string custid)
        {
            string compid = string.IsNullOrWhiteSpace(pgmid) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : pgmid;
            CustomerEquip customerEquips = new CustomerEquip();
            try
            {
                DBUtils.ValidateRights(new AuthInfo() { User = userid, CompanyID = compid, Password = password, Version = "8.5.0" }, Consts.ESN_MethodName.GetCustomerEquip.ToString(), (int)DBUtils.RightsCode.ViewRights, true);
                
                if (!String.IsNullOrWhiteSpace(custid) && !CustomerUtils.ValidateCustomerNumber(custid))
                {
                    customerEquip arrayItem = new customerEquip();
                    arrayItem._Error = ResErrors.INVALID_CUSTOMER;
                    arrayItem._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                    customerEquips.Add(arrayItem);
                    // This method has no finally, so this early return closes the connection
                    // itself.
                    DBUtils.CloseConnection();
                    return customerEquips;
                }

                SQLString stringVar = new SQLString();
                // The INNER JOIN drops equipment rows without a matching customer, while the LEFT
                // JOINs keep equipment that has no contact or model. Each remaining equipment row
                // becomes one item.
                stringVar.Append("SELECT c.CustomerNumber, c.CustomerName, c.Address, c.City, c.State, c.Zip, c.Phone1, cmce.PrefFullName AS EquipmentContactName, m.Model, e.SerialNumber, e.EquipmentNumber, e.InstallDate, e.Location FROM SCEquipments e INNER JOIN ARCustomers c ON c.CustomerID = e.CustomerID LEFT JOIN CMContacts cmce ON e.EquipmentContactID = cmce.ContactID LEFT JOIN ICModels m ON e.ModelID = m.ModelID ");
                if (!String.IsNullOrWhiteSpace(custid))
                {
                    stringVar.Append(" WHERE c.CustomerNumber=[@CustomerNumber]");
                    stringVar.addString("@CustomerNumber", custid);
                }

                Results results;
                if (Connection.ExecuteSQLStringWithRs(stringVar, out results))
                {
                    while (results.HasMoreRecords())
                    {
                        customerEquip arrayItem = new customerEquip();
                        arrayItem._Address1 = results.NZFieldValueString("Address");
                        arrayItem._City = results.NZFieldValueString("City");
                        arrayItem._Confirmation = ResStrings.CONFIRMATION_SUCCESS;
                        arrayItem._Cusnum = results.NZFieldValueString("CustomerNumber");
                        arrayItem._Name = results.NZFieldValueString("CustomerName");
                        arrayItem._Equipid = results.NZFieldValueString("EquipmentNumber");
                        // An install date equal to DateTime.MinValue gives an empty string. Any
                        // other date is written year-month-day with dashes, not with the slashes
                        // GetOrderStatus uses.
                        arrayItem._Install_Date = results.NZFieldValueDateTime("InstallDate") != DateTime.MinValue ? results.NZFieldValueDateTime("InstallDate").ToString("yyyy-MM-dd") : String.Empty;
                        arrayItem._Keyop = results.NZFieldValueString("EquipmentContactName");
                        arrayItem._Model = results.NZFieldValueString("Model");
                        arrayItem._Phone = results.NZFieldValueString("Phone1");
                        arrayItem._Serial = results.NZFieldValueString("SerialNumber");
                        arrayItem._Site = results.NZFieldValueString("Location");
                        arrayItem._State = results.NZFieldValueString("State");
                        arrayItem._Zip = results.NZFieldValueString("Zip");
                        customerEquips.Add(arrayItem);
                        results.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(results);
                DBUtils.CloseConnection();
            }
            catch (Exception ex)
            {
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                // As in GetOrderStatus, this failure item goes after any rows already added, and
                // the method returns normally.
                customerEquip arrayItem = new customerEquip();
                arrayItem._Error = ex.Message;
                arrayItem._Confirmation = ResStrings.CONFIRMATION_FAILURE;
                customerEquips.Add(arrayItem);
            }
            return customerEquips;
        }


    }
}
