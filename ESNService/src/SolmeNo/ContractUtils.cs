/*
 * Reads service contracts, their equipment, meters, meter groups, charges and leases from the
 * database, and maps the rows into response and model objects for a service layer. Existence
 * checks and contract lists each run one SQL statement. The detail builders run one main stored
 * procedure, then fill nested arrays by calling the list helpers in turn, passing down the
 * contract ID read from the first row. Readers share one loop: execute, check the returned flag,
 * walk rows with HasMoreRecords and MoveNext, then CloseResults. Child lookups run only after the
 * parent rows are read into a list and the parent result set is closed, so no two result sets are
 * read at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.DB;
using PriviLix.GARBERO.ESNService;
using SyviZo.Filters;
using SyviZo.Models;

namespace SolmeNo
{
    /// <summary>
    /// Holds no fields, so no state is shared between calls. Each method builds its own command and
    /// result set, and callers may call the methods in any order. The only ordering rule is inside
    /// the detail builders, which need the ContractID from their first query before they can load
    /// child rows.
    /// </summary>
    public static class ContractUtils
    {
        /// <summary>
        /// Returns true when at least one SCContractBillGroups row has this bill group code. The
        /// single COUNT(*) value is compared with zero, so a count of 0 gives false and a count of
        /// 2 from duplicate rows still gives true.
        /// </summary>
        public static bool BillGroupExists(string billGroup)
        {
            // The bracketed [@BillGroup] token in the SQL text is matched by name to the value
            // added on the next line.
            SQLString cmd = new SQLString("SELECT COUNT(*) FROM SCContractBillGroups  WHERE BillGroup=[@BillGroup]");
            cmd.addString("@BillGroup", billGroup);
            Results rs;
            Connection.ExecuteSQLStringWithRs(cmd, out rs);
            // The value is read by ordinal 0 because the COUNT(*) column has no alias to read by
            // name.
            bool exists = rs.FieldValueInt(0) > 0;
            // The count is copied into exists before this close, because rs is not read again
            // after it.
            Connection.CloseResults(rs);
            return exists;
        }

        /// <summary>
        /// Same pattern as BillGroupExists, applied to SCContracts: true when one or more contracts
        /// carry this contract number, false when the count is 0.
        /// </summary>
        public static bool ContractExists(string contractNumber)
        {
            SQLString cmd = new SQLString("SELECT COUNT(*) FROM SCContracts  WHERE ContractNumber=[@ContractNumber]");
            cmd.addString("@ContractNumber", contractNumber);
            Results rs;
            Connection.ExecuteSQLStringWithRs(cmd, out rs);
            bool exists = rs.FieldValueInt(0) > 0;
            Connection.CloseResults(rs);
            return exists;
        }

        /// <summary>
        /// True only when the contract number exists and its CustomerID links to an ARCustomers row
        /// with the given customer number. A contract that exists but belongs to a different
        /// customer gives a count of 0 and returns false, so this check is stricter than
        /// ContractExists.
        /// </summary>
        public static bool CustomerContractExists(string customerNumber, string contractNumber)
        {
            // The inner JOIN drops any contract whose CustomerID has no ARCustomers match, so such
            // a contract is never counted, whatever its number.
            SQLString query = new SQLString(
                "SELECT COUNT(*)\n" +
                "FROM   SCContracts c\n" +
                "JOIN   ARCustomers       cu ON c.CustomerID=cu.CustomerID\n" +
                "WHERE  cu.CustomerNumber=[@CustomerNumber]\n" +
                "AND    c.ContractNumber=[@ContractNumber]"
                );
            // Both values are bound by name, so the order of these two calls does not have to
            // match the order of the placeholders in the text.
            query.addString("@CustomerNumber", customerNumber);
            query.addString("@ContractNumber", contractNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(query, out rs);
            bool exists = rs.FieldValueInt(0) > 0;
            Connection.CloseResults(rs);
            return exists;
        }

        /// <summary>
        /// Builds a SELECT whose joins and WHERE clauses depend on which arguments are set. A null
        /// or empty billToCustomerNumber or billGroup leaves that filter off. A delta on the first
        /// day of year 1 leaves the LastUpdate filter off. With all three unset, it returns every
        /// contract that has matching bill-to and contract customer rows. Each item carries only
        /// the contract customer number and the contract number.
        /// </summary>
        public static List<ESN_Contract> GetContractList(string billToCustomerNumber, string billGroup, DateTime delta)
        {
            List<ESN_Contract> contractList = new List<ESN_Contract>();
            Results rs;
            SQLString query = new SQLString();

            // Both ARCustomers joins are inner joins, so a contract with no match for either its
            // BillToID or its CustomerID is left out of every result. Each fragment ends with a
            // space or a newline so the next appended fragment stays separated in the final SQL
            // text.
            query.Append(" SELECT contractCustomer.CustomerNumber ContractCustomerNumber, sc.ContractNumber\n" +
                            "FROM SCContracts sc \n" +
                            "INNER JOIN ARCustomers billToCustomer ON sc.BillToID = billToCustomer.CustomerID\n" +
                            "INNER JOIN ARCustomers contractCustomer ON sc.CustomerID = contractCustomer.CustomerID ");
            
            // The bill group join is added under the same test as the scbg filter below, so the
            // scbg alias is defined exactly when it is used. If the join were always added, as an
            // inner join it would also drop contracts whose BillGroupID matches no group.
            if (!String.IsNullOrEmpty(billGroup))
            {
                query.Append("INNER JOIN SCContractBillGroups scbg ON scbg.GroupID = sc.BillGroupID\n");
            }
            // WHERE 1=1 is always true and lets each optional filter begin with AND, whether or
            // not an earlier filter was added. Example: with only billGroup set, the text ends
            // with WHERE 1=1 AND scbg.BillGroup = [@BillGroup].
            query.Append("WHERE 1=1 ");

            if (!String.IsNullOrEmpty(billToCustomerNumber))
            {
                // The filter goes on the bill-to customer join, not on the contract customer, so
                // it selects contracts billed to this customer number.
                query.Append("AND billToCustomer.CustomerNumber = [@BillToCustomerNumber] ");
                query.addString("@BillToCustomerNumber", billToCustomerNumber);
            }

            if (!String.IsNullOrEmpty(billGroup))
            {
                // Together with the join above, this keeps only contracts whose BillGroupID points
                // to a group with this exact code.
                query.Append("AND scbg.BillGroup = [@BillGroup] ");
                query.addString("@BillGroup", billGroup);

            }

            // Only the date parts are compared, so any delta on the first day of year 1, including
            // default(DateTime) and DateTime.MinValue, turns the filter off. Any later delta is
            // applied with its full time of day, not just its date.
            if (delta.Date != DateTime.MinValue.Date)
            {
                // The comparison is >=, so a contract whose LastUpdate equals delta exactly is
                // included. A caller that passes the time of its last read gets such a row again.
                query.Append(" AND (sc.LastUpdate >= [@Delta]) ");
                query.addDateTime("@Delta", delta);
            }

            // Rows are mapped only when the execute call reports success. When it does not, the
            // method returns the empty list created at the top.
            if (Connection.ExecuteSQLStringWithRs(query, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_Contract cont = new ESN_Contract();
                    // Column names here must match the aliases in the SELECT above.
                    // ContractCustomerNumber exists only as an alias, so renaming it in the query
                    // breaks this read.
                    cont.ContractCustomerNumber = rs.NZFieldValueString("ContractCustomerNumber");
                    cont.ContractNumber = rs.NZFieldValueString("ContractNumber");
                    contractList.Add(cont);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return contractList;
        }

        /// <summary>
        /// Returns contracts whose contract customer, not bill-to customer, has this number, with
        /// the same optional LastUpdate cutoff as GetContractList. Unlike GetContractList, the
        /// customer filter is always added, so no argument value switches it off.
        /// </summary>
        public static List<ESN_Contract> GetContractListByContractCustomerNumber(string contractCustomerNumber, DateTime delta)
        {
            List<ESN_Contract> contractList = new List<ESN_Contract>();
            Results rs;
            SQLString query = new SQLString();

            // The bill-to join stays even though no bill-to column is selected. Because it is an
            // inner join, a contract with no matching bill-to customer is still excluded here.
            query.Append(" SELECT contractCustomer.CustomerNumber ContractCustomerNumber, sc.ContractNumber\n" +
                            "FROM SCContracts sc \n" +
                            "INNER JOIN ARCustomers billToCustomer ON sc.BillToID = billToCustomer.CustomerID\n" +
                            "INNER JOIN ARCustomers contractCustomer ON sc.CustomerID = contractCustomer.CustomerID\n" +
                            "WHERE contractCustomer.CustomerNumber = [@ContractCustomerNumber] ");

            query.addString("@ContractCustomerNumber", contractCustomerNumber);

            // Same cutoff rule as GetContractList: a delta on the first day of year 1 means no
            // LastUpdate filter, and any other delta keeps rows updated at or after it.
            if (delta.Date != DateTime.MinValue.Date)
            {
                query.Append(" AND (sc.LastUpdate >= [@Delta]) ");
                query.addDateTime("@Delta", delta);
            }

            // A failed execution leaves the list empty, so the caller gets the same result as for
            // a customer with no contracts.
            if (Connection.ExecuteSQLStringWithRs(query, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_Contract cont = new ESN_Contract();
                    cont.ContractCustomerNumber = rs.NZFieldValueString("ContractCustomerNumber");
                    cont.ContractNumber = rs.NZFieldValueString("ContractNumber");
                    contractList.Add(cont);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return contractList;
        }

        /// <summary>
        /// Fills the caller's response in place. Customer, bill-to and contract fields come from
        /// the first row of ESN_GetContractDetail. Misc charges, the optional base-rate escalation,
        /// equipment and meter groups then come from follow-up procedures keyed by the ContractID
        /// read here. The nested objects on response must already exist, because fields are
        /// assigned on them directly. The follow-up calls run whether or not the first procedure
        /// succeeded.
        /// </summary>
        public static void GetContractDetail(string contractNumber, ref GetContractDetailResponse response)
        {
            Command cmd = new Command();            
            cmd.SetProcedure("[ESN_GetContractDetail]");
            cmd.AddString("@ContractNumber", contractNumber);          
            
            Results rs;

            // commonResult is never returned. It carries the ContractID and the two meter-group
            // schedule start dates from this row into the follow-up calls, and
            // GetContractMeterGroupList uses those dates as contract-level fallbacks.
            ESN_ContractDetail commonResult = new ESN_ContractDetail();

            // Only the current row is read and there is no HasMoreRecords loop, so if the
            // procedure returned several rows, only the first would be used.
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                // This ID is the key for every follow-up procedure below, so it has to be read
                // before any of them run.
                commonResult.ContractID = rs.NZFieldValueInt("ContractID");            

                // The FieldValueIsNull test runs first so a database NULL becomes a null DateTime?
                // instead of the value NZFieldValueDateTime would give for a NULL column.
                commonResult.MGBaseRateScheduleStartDate = rs.FieldValueIsNull("MGBaseRateScheduleStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("MGBaseRateScheduleStartDate");
                commonResult.OvgRateScheduleStartDate = rs.FieldValueIsNull("OvgRateScheduleStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("OvgRateScheduleStartDate");

                response.ContractCustomerDetail.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                response.ContractCustomerDetail.Name = rs.NZFieldValueString("CustomerName");
                response.ContractCustomerDetail.Address = rs.NZFieldValueString("Address");
                response.ContractCustomerDetail.City = rs.NZFieldValueString("City");
                response.ContractCustomerDetail.State = rs.NZFieldValueString("State");
                response.ContractCustomerDetail.Zip = rs.NZFieldValueString("Zip");
                response.ContractCustomerDetail.Country = rs.NZFieldValueString("Country");
                response.ContractCustomerDetail.PhoneNumber1 = rs.NZFieldValueString("Phone1");
                response.ContractCustomerDetail.PhoneNumber2 = rs.NZFieldValueString("Phone2");
                response.ContractCustomerDetail.FaxNumber = rs.NZFieldValueString("Fax");
                response.ContractCustomerDetail.Website = rs.NZFieldValueString("WebSite");
                response.ContractCustomerDetail.MeterContactName = rs.NZFieldValueString("MeterContactName");
                response.ContractCustomerDetail.MeterContactPhone = rs.NZFieldValueString("MeterContactPhone");
                response.ContractCustomerDetail.MeterContactEmail = rs.NZFieldValueString("MeterContactEmail");
                // Active and RequirePONum are read as plain booleans, so the response cannot show
                // a NULL in these columns as different from a stored value.
                response.ContractCustomerDetail.IsActive = rs.NZFieldValueBool("Active");
                response.ContractCustomerDetail.IsPoRequired = rs.NZFieldValueBool("RequirePONum");
                response.ContractCustomerDetail.InvoiceMethod = rs.NZFieldValueString("DocSendMethod");
                response.ContractCustomerDetail.TaxCode = rs.NZFieldValueString("TaxCode");
                response.ContractCustomerDetail.Taxable = rs.NZFieldValueString("Taxable");
                response.ContractCustomerDetail.ARContactName = rs.NZFieldValueString("ARContactName");
                response.ContractCustomerDetail.ARContactPhone = rs.NZFieldValueString("ARContactPhone");
                response.ContractCustomerDetail.ARContactEmail = rs.NZFieldValueString("ARContactEmail"); 

                // The bill-to address block comes from the same row as the contract customer, so a
                // contract billed to another account shows that account's address here.
                response.ContractCustomerDetail.CustomerBillToAttn = rs.NZFieldValueString("BillToAttn");
                response.ContractCustomerDetail.CustomerBillToAddress = rs.NZFieldValueString("BillToAddress");
                response.ContractCustomerDetail.CustomerBillToCity = rs.NZFieldValueString("BillToCity");
                response.ContractCustomerDetail.CustomerBillToState = rs.NZFieldValueString("BillToState");
                response.ContractCustomerDetail.CustomerBillToZip = rs.NZFieldValueString("BillToZip");
                response.ContractCustomerDetail.CustomerBillToCountry = rs.NZFieldValueString("BillToCountry");

                response.ContractDetail.ContractNumber = rs.NZFieldValueString("ContractNumber");
                // Response names differ from column names here: ContractType reads ContractCode,
                // and ContractBillCode reads BillCode.
                response.ContractDetail.ContractType = rs.NZFieldValueString("ContractCode");
                response.ContractDetail.ContractTypeDescription = rs.NZFieldValueString("ContractTypeDescription");
                response.ContractDetail.ContractBillCode = rs.NZFieldValueString("BillCode");
                response.ContractDetail.ContractBillCodeDescription = rs.NZFieldValueString("ContractBillCodeDescription");
                response.ContractDetail.ContractStatus = rs.NZFieldValueString("ContractStatus");
                response.ContractDetail.StartDate = rs.NZFieldValueDateTime("StartDate");
                // Only ExpirationDate among the contract dates is nullable. StartDate and the
                // first base billing dates are read without a NULL check.
                response.ContractDetail.ExpirationDate = rs.FieldValueIsNull("ExpDate") ? (DateTime?)null : rs.NZFieldValueDateTime("ExpDate");
                response.ContractDetail.FirstBaseBillingDate = rs.NZFieldValueDateTime("FirstBaseBillingDate");
                response.ContractDetail.FirstBaseBillingPeriodStartDate = rs.NZFieldValueDateTime("FirstBaseBillingPeriodStartDate");
                response.ContractDetail.FirstBaseBillingPeriodEndDate = rs.NZFieldValueDateTime("FirstBaseBillingPeriodEndDate");
                response.ContractDetail.BaseRateBillingCycle = rs.NZFieldValueString("BaseRateBillingCycle");
                // Type is a label derived from a flag rather than a column value:
                // SumIndividualBaseRates true gives Equipment, and false gives Contract.
                response.ContractDetail.Type = rs.NZFieldValueBool("SumIndividualBaseRates") ? "Equipment" : "Contract";
                
                // The rate arrives as a double and is cast to decimal. The cast throws
                // OverflowException for NaN or values outside the decimal range, and it keeps any
                // binary rounding already in the double.
                response.ContractDetail.ContractBaseRate = (decimal)rs.NZFieldValueDouble("BaseRate");
                // This start date decides further down whether the ContractBase escalation
                // schedule is fetched. A NULL column stops that lookup.
                response.ContractDetail.ContractBaseRateEscalationStart = rs.FieldValueIsNull("BaseRateScheduleStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("BaseRateScheduleStartDate");
                response.ContractDetail.OverageBillingCycle = rs.NZFieldValueString("OverageBillingCycle");
                response.ContractDetail.BlanketPO = rs.NZFieldValueString("BlanketPO");
                response.ContractDetail.UpdateDate = rs.NZFieldValueDateTime("UpdateDate");
                response.ContractDetail.ContractNotes = rs.NZFieldValueString("ContractNotes");

                // The result set is closed before the follow-up procedures run, so only one result
                // set is read at a time.
                Connection.CloseResults(rs);

            }
            // AddRange appends, so entries already in the caller's array stay, and calling this
            // method twice with the same response adds the charges twice.
            response.ContractDetail.ContractMiscChargesArray.AddRange(GetContractMiscCharges(commonResult.ContractID));

            // Escalation steps are loaded only when a base-rate schedule start was read. With a
            // null start, the array is left as the caller passed it.
            if (response.ContractDetail.ContractBaseRateEscalationStart != null)
            {
                // Passing -1 as the parent makes GetContractScheduleRates leave out
                // @ParentDetailID, so the procedure receives only the contract ID and the
                // ContractBase type.
                response.ContractDetail.ContractBaseRateEscalationDetailsArray.AddRange(GetContractScheduleRates(commonResult.ContractID, ScheduleType.ContractBase, -1));
            }

            // Each equipment entry brings its own escalation steps and meters, so this single call
            // can run many further procedures, two per equipment item at most.
            response.ContractEquipmentsArray.AddRange(GetContractEquipmentList(commonResult.ContractID));
            // The whole commonResult is passed, not just the ID, so each meter group can fall back
            // to the contract-level MG base and overage schedule start dates read above.
            response.ContractMeterGroupsArray.AddRange(GetContractMeterGroupList(commonResult));

        }

        /// <summary>
        /// Uses the same procedure and follow-up flow as GetContractDetail, but maps more of the
        /// row. It adds the bill-to number and name, the overage alternate bill-to block and the
        /// bill group, and it builds equipment with GetContractEquipmentListExt. A change to shared
        /// columns has to be made in both methods.
        /// </summary>
        public static void GetContractDetailExt(string contractNumber, ref GetContractDetailExtResponse response)
        {
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractDetail]");
            cmd.AddString("@ContractNumber", contractNumber);

            Results rs;

            // As in the base variant, this object only carries the ContractID and the two schedule
            // start dates into the follow-up calls.
            ESN_ContractDetail commonResult = new ESN_ContractDetail();

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                // Read first, because every follow-up call after the close depends on it.
                commonResult.ContractID = rs.NZFieldValueInt("ContractID");

                commonResult.MGBaseRateScheduleStartDate = rs.FieldValueIsNull("MGBaseRateScheduleStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("MGBaseRateScheduleStartDate");
                commonResult.OvgRateScheduleStartDate = rs.FieldValueIsNull("OvgRateScheduleStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("OvgRateScheduleStartDate");

                response.ContractCustomerDetail.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                response.ContractCustomerDetail.Name = rs.NZFieldValueString("CustomerName");
                response.ContractCustomerDetail.Address = rs.NZFieldValueString("Address");
                response.ContractCustomerDetail.City = rs.NZFieldValueString("City");
                response.ContractCustomerDetail.State = rs.NZFieldValueString("State");
                response.ContractCustomerDetail.Zip = rs.NZFieldValueString("Zip");
                response.ContractCustomerDetail.Country = rs.NZFieldValueString("Country");
                response.ContractCustomerDetail.PhoneNumber1 = rs.NZFieldValueString("Phone1");
                response.ContractCustomerDetail.PhoneNumber2 = rs.NZFieldValueString("Phone2");
                response.ContractCustomerDetail.FaxNumber = rs.NZFieldValueString("Fax");
                response.ContractCustomerDetail.Website = rs.NZFieldValueString("WebSite");
                response.ContractCustomerDetail.MeterContactName = rs.NZFieldValueString("MeterContactName");
                response.ContractCustomerDetail.MeterContactPhone = rs.NZFieldValueString("MeterContactPhone");
                response.ContractCustomerDetail.MeterContactEmail = rs.NZFieldValueString("MeterContactEmail");
                response.ContractCustomerDetail.IsActive = rs.NZFieldValueBool("Active");
                response.ContractCustomerDetail.IsPoRequired = rs.NZFieldValueBool("RequirePONum");
                response.ContractCustomerDetail.InvoiceMethod = rs.NZFieldValueString("DocSendMethod");
                response.ContractCustomerDetail.TaxCode = rs.NZFieldValueString("TaxCode");
                response.ContractCustomerDetail.Taxable = rs.NZFieldValueString("Taxable");
                response.ContractCustomerDetail.ARContactName = rs.NZFieldValueString("ARContactName");
                response.ContractCustomerDetail.ARContactPhone = rs.NZFieldValueString("ARContactPhone");
                response.ContractCustomerDetail.ARContactEmail = rs.NZFieldValueString("ARContactEmail");

                // BillToNumber and BillToName are read only in this extended variant.
                response.ContractCustomerDetail.CustomerBillNumber = rs.NZFieldValueString("BillToNumber");
                response.ContractCustomerDetail.CustomerBillName = rs.NZFieldValueString("BillToName");
                response.ContractCustomerDetail.CustomerBillToAttn = rs.NZFieldValueString("BillToAttn");
                response.ContractCustomerDetail.CustomerBillToAddress = rs.NZFieldValueString("BillToAddress");
                response.ContractCustomerDetail.CustomerBillToCity = rs.NZFieldValueString("BillToCity");
                response.ContractCustomerDetail.CustomerBillToState = rs.NZFieldValueString("BillToState");
                response.ContractCustomerDetail.CustomerBillToZip = rs.NZFieldValueString("BillToZip");
                response.ContractCustomerDetail.CustomerBillToCountry = rs.NZFieldValueString("BillToCountry");

                // The overage alternate bill-to block is filled from its columns whatever their
                // content. The property names with underscores are kept as they stand and map to
                // column names without them.
                response.ContractCustomerDetail.OverageAlternateBillto_Number = rs.NZFieldValueString("OverageAlternateBilltoNumber");
                response.ContractCustomerDetail.OverageAlternateBillto_Name = rs.NZFieldValueString("OverageAlternateBilltoName");
                response.ContractCustomerDetail.OverageAlternateBillto_Address = rs.NZFieldValueString("OverageAlternateBilltoAddress");
                response.ContractCustomerDetail.OverageAlternateBillto_City = rs.NZFieldValueString("OverageAlternateBilltoCity");
                response.ContractCustomerDetail.OverageAlternateBillto_State = rs.NZFieldValueString("OverageAlternateBilltoState");
                response.ContractCustomerDetail.OverageAlternateBillto_Zip = rs.NZFieldValueString("OverageAlternateBilltoZip");
                response.ContractCustomerDetail.OverageAlternateBillto_Country = rs.NZFieldValueString("OverageAlternateBilltoCountry");
                response.ContractCustomerDetail.OverageAlternateBillto_Attention = rs.NZFieldValueString("OverageAlternateBilltoAttention");

                response.ContractDetail.ContractNumber = rs.NZFieldValueString("ContractNumber");
                response.ContractDetail.ContractType = rs.NZFieldValueString("ContractCode");
                response.ContractDetail.ContractTypeDescription = rs.NZFieldValueString("ContractTypeDescription");
                response.ContractDetail.ContractBillCode = rs.NZFieldValueString("BillCode");
                response.ContractDetail.ContractBillCodeDescription = rs.NZFieldValueString("ContractBillCodeDescription");
                response.ContractDetail.ContractStatus = rs.NZFieldValueString("ContractStatus");
                response.ContractDetail.StartDate = rs.NZFieldValueDateTime("StartDate");
                // As in the base variant, a NULL expiration becomes null, while the other contract
                // dates are read without a NULL check.
                response.ContractDetail.ExpirationDate = rs.FieldValueIsNull("ExpDate") ? (DateTime?)null : rs.NZFieldValueDateTime("ExpDate");
                response.ContractDetail.FirstBaseBillingDate = rs.NZFieldValueDateTime("FirstBaseBillingDate");
                response.ContractDetail.FirstBaseBillingPeriodStartDate = rs.NZFieldValueDateTime("FirstBaseBillingPeriodStartDate");
                response.ContractDetail.FirstBaseBillingPeriodEndDate = rs.NZFieldValueDateTime("FirstBaseBillingPeriodEndDate");
                response.ContractDetail.BaseRateBillingCycle = rs.NZFieldValueString("BaseRateBillingCycle");
                // Same label mapping as the base variant: SumIndividualBaseRates true gives
                // Equipment, and false gives Contract.
                response.ContractDetail.Type = rs.NZFieldValueBool("SumIndividualBaseRates") ? "Equipment" : "Contract";

                response.ContractDetail.ContractBaseRate = (decimal)rs.NZFieldValueDouble("BaseRate");
                // A non-null start here triggers the ContractBase escalation lookup after the
                // result set is closed.
                response.ContractDetail.ContractBaseRateEscalationStart = rs.FieldValueIsNull("BaseRateScheduleStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("BaseRateScheduleStartDate");
                response.ContractDetail.OverageBillingCycle = rs.NZFieldValueString("OverageBillingCycle");
                response.ContractDetail.BlanketPO = rs.NZFieldValueString("BlanketPO");
                response.ContractDetail.UpdateDate = rs.NZFieldValueDateTime("UpdateDate");
                response.ContractDetail.ContractNotes = rs.NZFieldValueString("ContractNotes");

                // Bill group code and description come from the same row. This extended variant is
                // the only detail reader that returns them.
                response.ContractDetail.BillGroup = rs.NZFieldValueString("BillGroup");
                response.ContractDetail.BillGroupDescription = rs.NZFieldValueString("BillGroupDescription");

                // Closed before the follow-up procedures so no result set is open while they run.
                Connection.CloseResults(rs);

            }
            // Appends to whatever the caller's array already holds, exactly as in
            // GetContractDetail.
            response.ContractDetail.ContractMiscChargesArray.AddRange(GetContractMiscCharges(commonResult.ContractID));

            if (response.ContractDetail.ContractBaseRateEscalationStart != null)
            {
                // The -1 parent leaves out @ParentDetailID, so the contract-wide ContractBase
                // steps are returned.
                response.ContractDetail.ContractBaseRateEscalationDetailsArray.AddRange(GetContractScheduleRates(commonResult.ContractID, ScheduleType.ContractBase, -1));
            }

            // Both equipment variants call the same procedure. The Ext variant maps Item and
            // Description to separate fields and adds ContractEquipmentDescription.
            response.ContractEquipmentsArray.AddRange(GetContractEquipmentListExt(commonResult.ContractID));
            // Meter groups are built the same way in both detail variants, with the same fallback
            // to contract-level schedule dates.
            response.ContractMeterGroupsArray.AddRange(GetContractMeterGroupList(commonResult));

        }

        /// <summary>
        /// Reads every misc charge row for one contract into a list, in the order the procedure
        /// returns them. A failed execution returns an empty list.
        /// </summary>
        public static List<ContractMiscChargesDetail> GetContractMiscCharges(int contractID)
        {
            List<ContractMiscChargesDetail> contractMiscChargesArray = new List<ContractMiscChargesDetail>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractMiscCharges]");
            cmd.AddInt("@ContractID", contractID);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ContractMiscChargesDetail contractMiscChargesDetail = new ContractMiscChargesDetail();
                    contractMiscChargesDetail.Description = rs.NZFieldValueString("Description");
                    // Quantity and Rate arrive as doubles and are cast to decimal, so they carry
                    // any rounding already present in the stored double.
                    contractMiscChargesDetail.Quantity = (decimal)rs.NZFieldValueDouble("Quantity");
                    contractMiscChargesDetail.Rate = (decimal)rs.NZFieldValueDouble("Rate");
                    // Method is an integer code reduced to a label: 1 gives Percent, and every
                    // other value, such as 0 or 2, gives Absolute.
                    int method = rs.NZFieldValueInt("Method");
                    contractMiscChargesDetail.Method = method == 1 ? "Percent" : "Absolute";
                    contractMiscChargesDetail.BillWithBase = rs.FieldValueBool("BillWithBase");
                    contractMiscChargesDetail.BillWithOverage = rs.FieldValueBool("BillWithOverage");
                    contractMiscChargesDetail.BillWithLease = rs.FieldValueBool("BillWithLease");
                    contractMiscChargesDetail.BillAlways = rs.FieldValueBool("BillAlways");
                    contractMiscChargesDetail.BillOnlyOnce = rs.FieldValueBool("BillOnlyOnce");
                    contractMiscChargesDetail.BillForSpecificPeriod = rs.FieldValueBool("BillForSpecificPeriod");
                    // The billing window dates stay null when their columns are NULL, so a charge
                    // with no start or end date has an open-ended window here.
                    contractMiscChargesDetail.BillStartDate = rs.FieldValueIsNull("BillStartDate") ? (DateTime?)null : rs.NZFieldValueDateTime("BillStartDate");
                    contractMiscChargesDetail.BillEndDate = rs.FieldValueIsNull("BillEndDate") ? (DateTime?)null : rs.NZFieldValueDateTime("BillEndDate");
                    // Percent minimum and maximum stay null for a NULL column, which keeps a
                    // missing bound apart from a bound of zero.
                    contractMiscChargesDetail.PercentMinimumAmount = rs.FieldValueIsNull("PercentMinimumAmount") ? (decimal?)null : (decimal)rs.NZFieldValueDouble("PercentMinimumAmount");
                    contractMiscChargesDetail.PercentMaximumAmount = rs.FieldValueIsNull("PercentMaximumAmount") ? (decimal?)null : (decimal)rs.NZFieldValueDouble("PercentMaximumAmount");
                    contractMiscChargesDetail.BillingEnabled = rs.FieldValueBool("BillAlways");
                    contractMiscChargesArray.Add(contractMiscChargesDetail);
                    rs.MoveNext();
                }
                Connection.CloseResults(rs);
            }

            return contractMiscChargesArray;
        }

        /// <summary>
        /// Returns the escalation steps of one schedule for a contract. scheduleType picks which
        /// schedule, and a parentDetailID of 0 or more narrows the rows to one equipment line or
        /// meter group. Every detail and list builder in this class fetches its escalation steps
        /// through this method.
        /// </summary>
        public static List<EscalationDetail> GetContractScheduleRates(int contractID, ScheduleType scheduleType, int parentDetailID)
        {
            List<EscalationDetail> scheduleRates = new List<EscalationDetail>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractScheduleRates]");
            cmd.AddInt("@ContractID", contractID);
            // The cast sends the enum's numeric value, so renumbering or reordering ScheduleType
            // members changes which schedule the procedure reads.
            cmd.AddInt("@ScheduleType", (int)scheduleType);
            // Any negative parent, -1 in every call in this class, leaves @ParentDetailID off the
            // command, so the procedure's own handling of a missing parent applies. Example: the
            // contract-level call with -1 sends two parameters, while an equipment call with
            // ContractDetailID 42 sends three. A parent of 0 still counts as set.
            if (parentDetailID > -1)
            {
                cmd.AddInt("@ParentDetailID", parentDetailID);
            }

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    EscalationDetail escalationDetailResult = new EscalationDetail();
                    // Cycle is the billing cycle number at which this step applies, read as an
                    // integer.
                    escalationDetailResult.Cycle = rs.NZFieldValueInt("BillingCycleNumber");
                    int method = rs.NZFieldValueInt("Method");
                    // Same rule as misc charges: a method code of 1 gives Percent, and any other
                    // value gives Absolute.
                    escalationDetailResult.Method = method == 1 ? "Percent" : "Absolute";
                    escalationDetailResult.Amount = (decimal)rs.NZFieldValueDouble("RateIncreaseValue");
                    // Rounding is a digit count read as an int and widened to decimal, for example
                    // 2 becomes 2m. It is a count of digits, not an amount.
                    escalationDetailResult.Rounding = (decimal)rs.NZFieldValueInt("RoundNoDigits");
                    scheduleRates.Add(escalationDetailResult);
                    rs.MoveNext();
                }
                Connection.CloseResults(rs);
            }
            return scheduleRates;
        }


        /// <summary>
        /// Builds one ContractEquipment per row, then a second pass adds escalation steps and
        /// meters to each. The IDs needed for that second pass are kept in a parallel list of
        /// ESN_EquipmentDetail rather than on the returned objects, and the two lists are linked by
        /// AssetId. A failed execution returns an empty list without any follow-up calls.
        /// </summary>
        public static List<ContractEquipment> GetContractEquipmentList(int contractID)
        {
            List<ContractEquipment> contractEquipmentArray = new List<ContractEquipment>();
            List<ESN_EquipmentDetail> eesnEquipmentDetailArray = new List<ESN_EquipmentDetail>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractEquipmentList]");
            cmd.AddInt("@ContractID", contractID);
            Results rs;

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_EquipmentDetail eesnEquipmentDetail = new ESN_EquipmentDetail();
                    // ContractDetailID later serves as the parent ID for the EquipmentBase
                    // escalation lookup. EquipmentID and StartMeterReadingGroupID select the meter
                    // rows for this item.
                    eesnEquipmentDetail.ContractDetailID = rs.NZFieldValueID("ContractDetailID");
                    eesnEquipmentDetail.EquipmentID = rs.NZFieldValueID("EquipmentID");
                    eesnEquipmentDetail.StartMeterReadingGroupID = rs.NZFieldValueID("StartMeterReadingGroupID");
                    eesnEquipmentDetailArray.Add(eesnEquipmentDetail);

                    ContractEquipment contractEquipment = new ContractEquipment();
                    contractEquipment.EquipmentDetail.AssetId = rs.NZFieldValueString("EquipmentNumber");
                    // AssetId is copied onto the side record so the second pass can find this
                    // row's IDs again by equipment number.
                    eesnEquipmentDetail.AssetId = contractEquipment.EquipmentDetail.AssetId;
                    contractEquipment.EquipmentDetail.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    contractEquipment.EquipmentDetail.Make = rs.NZFieldValueString("Make");
                    contractEquipment.EquipmentDetail.Model = rs.NZFieldValueString("Model");                    
                    // In this variant the Item column fills ItemDescription. The Ext variant puts
                    // the same column into ItemNumber instead.
                    contractEquipment.EquipmentDetail.ItemDescription = rs.NZFieldValueString("Item");
                    contractEquipment.EquipmentDetail.IsActive = rs.NZFieldValueBool("Active");
                    contractEquipment.EquipmentDetail.Condition = rs.NZFieldValueString("Condition");
                    // A NULL install date stays null instead of becoming a placeholder date.
                    contractEquipment.EquipmentDetail.InstallDate = rs.FieldValueIsNull("InstallDate") ? (DateTime?)null : rs.NZFieldValueDateTime("InstallDate");
                    contractEquipment.EquipmentDetail.LocationNumber = rs.NZFieldValueString("LocationNumber");
                    contractEquipment.EquipmentDetail.LocationAddress = rs.NZFieldValueString("LocationAddress");
                    contractEquipment.EquipmentDetail.LocationCity = rs.NZFieldValueString("LocationCity");
                    contractEquipment.EquipmentDetail.LocationState = rs.NZFieldValueString("LocationState");
                    contractEquipment.EquipmentDetail.LocationZip = rs.NZFieldValueString("LocationZip");
                    contractEquipment.EquipmentDetail.LocationCountry = rs.NZFieldValueString("LocationCountry");
                    contractEquipment.EquipmentDetail.LocationRemarks = rs.NZFieldValueString("LocationRemarks");
                    contractEquipment.EquipmentDetail.MeterContactName = rs.NZFieldValueString("MeterContactName");
                    contractEquipment.EquipmentDetail.MeterContactPhone = rs.NZFieldValueString("MeterContactPhone");
                    contractEquipment.EquipmentDetail.MeterContactEmail = rs.NZFieldValueString("MeterContactEmail");
                    contractEquipment.ContractEquipmentDetail.StartBaseBillingDate = rs.FieldValueIsNull("StartBaseBillingDate") ? (DateTime?)null : rs.FieldValueDateTime("StartBaseBillingDate");
                    contractEquipment.ContractEquipmentDetail.EndBaseBillingDate = rs.FieldValueIsNull("EndBaseBillingDate") ? (DateTime?)null : rs.NZFieldValueDateTime("EndBaseBillingDate");
                    contractEquipment.ContractEquipmentDetail.EquipmentBaseRate = (decimal)rs.NZFieldValueDouble("EquipmentBaseRate");
                    // A non-null base escalation start is what makes the second pass fetch
                    // escalation steps for this item.
                    contractEquipment.ContractEquipmentDetail.EquipmentBaseEscalationStart = rs.FieldValueIsNull("EquipmentBaseEscalationStart") ? (DateTime?)null : rs.NZFieldValueDateTime("EquipmentBaseEscalationStart");
                    contractEquipmentArray.Add(contractEquipment);
                    rs.MoveNext();
                }
                // Closing before the second pass means the nested procedure calls below run while
                // no parent result set is open.
                Connection.CloseResults(rs);
            }

            foreach (ContractEquipment contractEquipment in contractEquipmentArray)
            {
                // First always finds a match, because every equipment entry was added in the same
                // iteration as a side record with the same AssetId.
                ESN_EquipmentDetail eesnEquipmentDetail = eesnEquipmentDetailArray.Where(e => e.AssetId == contractEquipment.EquipmentDetail.AssetId).First();

                // Escalation steps are loaded only for equipment with a base escalation start,
                // while meters are loaded for every entry.
                if (contractEquipment.ContractEquipmentDetail.EquipmentBaseEscalationStart != null)
                {
                    // The contract ID and this row's ContractDetailID together select this item's
                    // EquipmentBase schedule rather than the contract-wide one.
                    contractEquipment.ContractEquipmentDetail.EquipmentBaseRateEscalationDetailsArray.AddRange(GetContractScheduleRates(contractID, ScheduleType.EquipmentBase, eesnEquipmentDetail.ContractDetailID));
                }
                // Meters are keyed by equipment and starting meter reading group, not by contract,
                // so the contract ID is not passed.
                contractEquipment.EquipmentMetersArray.AddRange(GetEquipmentMetersList(eesnEquipmentDetail.EquipmentID, eesnEquipmentDetail.StartMeterReadingGroupID));
            }
            return contractEquipmentArray;
        }

        /// <summary>
        /// Same two-pass build as GetContractEquipmentList, over the same procedure, returning
        /// ContractEquipmentExt items that carry an item number and a contract equipment
        /// description as well.
        /// </summary>
        public static List<ContractEquipmentExt> GetContractEquipmentListExt(int contractID)
        {
            List<ContractEquipmentExt> contractEquipmentArray = new List<ContractEquipmentExt>();
            List<ESN_EquipmentDetail> eesnEquipmentDetailArray = new List<ESN_EquipmentDetail>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractEquipmentList]");
            cmd.AddInt("@ContractID", contractID);
            Results rs;

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_EquipmentDetail eesnEquipmentDetail = new ESN_EquipmentDetail();
                    eesnEquipmentDetail.ContractDetailID = rs.NZFieldValueID("ContractDetailID");
                    eesnEquipmentDetail.EquipmentID = rs.NZFieldValueID("EquipmentID");
                    eesnEquipmentDetail.StartMeterReadingGroupID = rs.NZFieldValueID("StartMeterReadingGroupID");
                    // The side record with internal IDs is kept in the same order as the returned
                    // list and is matched to it by AssetId in the second pass.
                    eesnEquipmentDetailArray.Add(eesnEquipmentDetail);

                    ContractEquipmentExt contractEquipment = new ContractEquipmentExt();
                    contractEquipment.EquipmentDetail.AssetId = rs.NZFieldValueString("EquipmentNumber");
                    // The copied AssetId is the only link between the two lists, so it must be set
                    // before the second pass runs.
                    eesnEquipmentDetail.AssetId = contractEquipment.EquipmentDetail.AssetId;
                    contractEquipment.EquipmentDetail.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    contractEquipment.EquipmentDetail.Make = rs.NZFieldValueString("Make");
                    contractEquipment.EquipmentDetail.Model = rs.NZFieldValueString("Model");
                    // Here Item fills ItemNumber and Description fills ItemDescription, unlike the
                    // base variant, which puts Item into ItemDescription.
                    contractEquipment.EquipmentDetail.ItemNumber = rs.NZFieldValueString("Item");
                    contractEquipment.EquipmentDetail.ItemDescription = rs.NZFieldValueString("Description");
                    contractEquipment.EquipmentDetail.IsActive = rs.NZFieldValueBool("Active");
                    contractEquipment.EquipmentDetail.Condition = rs.NZFieldValueString("Condition");
                    contractEquipment.EquipmentDetail.InstallDate = rs.FieldValueIsNull("InstallDate") ? (DateTime?)null : rs.NZFieldValueDateTime("InstallDate");
                    contractEquipment.EquipmentDetail.LocationNumber = rs.NZFieldValueString("LocationNumber");
                    contractEquipment.EquipmentDetail.LocationAddress = rs.NZFieldValueString("LocationAddress");
                    contractEquipment.EquipmentDetail.LocationCity = rs.NZFieldValueString("LocationCity");
                    contractEquipment.EquipmentDetail.LocationState = rs.NZFieldValueString("LocationState");
                    contractEquipment.EquipmentDetail.LocationZip = rs.NZFieldValueString("LocationZip");
                    contractEquipment.EquipmentDetail.LocationCountry = rs.NZFieldValueString("LocationCountry");
                    contractEquipment.EquipmentDetail.LocationRemarks = rs.NZFieldValueString("LocationRemarks");
                    contractEquipment.EquipmentDetail.MeterContactName = rs.NZFieldValueString("MeterContactName");
                    contractEquipment.EquipmentDetail.MeterContactPhone = rs.NZFieldValueString("MeterContactPhone");
                    contractEquipment.EquipmentDetail.MeterContactEmail = rs.NZFieldValueString("MeterContactEmail");
                    // This description belongs to the equipment's place on the contract and is
                    // read only by this variant.
                    contractEquipment.EquipmentDetail.ContractEquipmentDescription = rs.NZFieldValueString("ContractEquipmentDescription");
                    contractEquipment.ContractEquipmentDetail.StartBaseBillingDate = rs.FieldValueIsNull("StartBaseBillingDate") ? (DateTime?)null : rs.FieldValueDateTime("StartBaseBillingDate");
                    contractEquipment.ContractEquipmentDetail.EndBaseBillingDate = rs.FieldValueIsNull("EndBaseBillingDate") ? (DateTime?)null : rs.NZFieldValueDateTime("EndBaseBillingDate");
                    contractEquipment.ContractEquipmentDetail.EquipmentBaseRate = (decimal)rs.NZFieldValueDouble("EquipmentBaseRate");
                    contractEquipment.ContractEquipmentDetail.EquipmentBaseEscalationStart = rs.FieldValueIsNull("EquipmentBaseEscalationStart") ? (DateTime?)null : rs.NZFieldValueDateTime("EquipmentBaseEscalationStart");
                    contractEquipmentArray.Add(contractEquipment);
                    rs.MoveNext();
                }
                // Closed before the second pass so the per-item procedure calls do not run while
                // this result set is still open.
                Connection.CloseResults(rs);
            }

            foreach (ContractEquipmentExt contractEquipment in contractEquipmentArray)
            {
                // A match always exists, because each equipment entry and its side record were
                // added together with the same AssetId.
                ESN_EquipmentDetail eesnEquipmentDetail = eesnEquipmentDetailArray.Where(e => e.AssetId == contractEquipment.EquipmentDetail.AssetId).First();

                if (contractEquipment.ContractEquipmentDetail.EquipmentBaseEscalationStart != null)
                {
                    // The EquipmentBase schedule is narrowed to this item by its ContractDetailID.
                    contractEquipment.ContractEquipmentDetail.EquipmentBaseRateEscalationDetailsArray.AddRange(GetContractScheduleRates(contractID, ScheduleType.EquipmentBase, eesnEquipmentDetail.ContractDetailID));
                }
                // Meters are fetched for every item, whether or not it has an escalation start.
                contractEquipment.EquipmentMetersArray.AddRange(GetEquipmentMetersList(eesnEquipmentDetail.EquipmentID, eesnEquipmentDetail.StartMeterReadingGroupID));
            }
            return contractEquipmentArray;
        }

        /// <summary>
        /// Reads the meters of one equipment item from a given meter reading group onward, in the
        /// order the procedure returns them. A failed execution returns an empty list.
        /// </summary>
        public static List<EquipmentMeters> GetEquipmentMetersList(int equipmentID, int startMeterReadingGroupID)
        {
            List<EquipmentMeters> meterArray = new List<EquipmentMeters>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractEquipmentMeters]");
            cmd.AddInt("@EquipmentID", equipmentID);
            cmd.AddInt("@StartMeterReadingGroupID", startMeterReadingGroupID);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    EquipmentMeters equipmentMeter = new EquipmentMeters();
                    equipmentMeter.MeterType = rs.NZFieldValueString("MeterType");
                    equipmentMeter.MeterDescription = rs.NZFieldValueString("MeterDescription");
                    // Readings, dates and volume stay null when their column is NULL, so a meter
                    // with no reading is kept apart from a reading of 0.
                    equipmentMeter.StartMeterReading = rs.FieldValueIsNull("StartMeterReading") ? (decimal?)null : (decimal)rs.NZFieldValueDouble("StartMeterReading");
                    equipmentMeter.StartMeterDate = rs.FieldValueIsNull("StartMeterDate") ? (DateTime?)null : rs.NZFieldValueDateTime("StartMeterDate");
                    equipmentMeter.CurrentMeterSource = rs.NZFieldValueString("CurrentMeterSource");
                    // The display and actual readings are separate columns, and no relation
                    // between them is computed here.
                    equipmentMeter.CurrentMeterReadingDisplay = rs.FieldValueIsNull("CurrentMeterReadingDisplay") ? (decimal?)null : (decimal)rs.NZFieldValueDouble("CurrentMeterReadingDisplay");
                    equipmentMeter.CurrentMeterReadingActual = rs.FieldValueIsNull("CurrentMeterReadingActual") ? (decimal?)null : (decimal)rs.NZFieldValueDouble("CurrentMeterReadingActual");
                    equipmentMeter.CurrentMeterReadingDate = rs.FieldValueIsNull("CurrentMeterReadingDate") ? (DateTime?)null : rs.NZFieldValueDateTime("CurrentMeterReadingDate");
                    // The estimate and active flags are plain booleans, so a NULL in these columns
                    // is not kept apart from a stored value.
                    equipmentMeter.CurrentMeterReadingIsEstimate = rs.NZFieldValueBool("CurrentMeterReadingIsEstimate");
                    equipmentMeter.AverageMonthlyVolume = rs.FieldValueIsNull("AverageMonthlyVolume") ? (decimal?)null : (decimal)rs.NZFieldValueDouble("AverageMonthlyVolume");
                    equipmentMeter.IsActive = rs.NZFieldValueBool("IsActive");
                    meterArray.Add(equipmentMeter);
                    rs.MoveNext();
                }
                Connection.CloseResults(rs);
            }
            return meterArray;
        }

        /// <summary>
        /// Takes the contract detail rather than an ID because each group may fall back to the
        /// contract's own MG base and overage schedule start dates. Groups are read first and
        /// closed, then a second pass loads tiers, meters and escalation steps for each group.
        /// </summary>
        public static List<ContractMeterGroup> GetContractMeterGroupList(ESN_ContractDetail contractDetail)
        {
            List<ContractMeterGroup> contractMeterGroupArray = new List<ContractMeterGroup>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractMeterGroups]");
            cmd.AddInt("@ContractID", contractDetail.ContractID);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ContractMeterGroup contractMeterGroup = new ContractMeterGroup();
                    contractMeterGroup.MeterGroupID = rs.NZFieldValueInt("MeterGroupID");
                    contractMeterGroup.MeterGroupName = rs.NZFieldValueString("MeterGroupName");
                    contractMeterGroup.MeterGroupDescription = rs.NZFieldValueString("MeterGroupDescription");
                    // CoveredCopies is read as a double and cast to decimal because it is used in
                    // the base rate product below.
                    contractMeterGroup.CoveredCopies = (decimal)rs.NZFieldValueDouble("CoveredCopies");
                    contractMeterGroup.OverageBillingCycleOverride = rs.NZFieldValueString("OverageBillingCycleOverride");
                    contractMeterGroup.OverageRateEscalationStart = rs.FieldValueIsNull("OverageRateEscalationStart") ? (DateTime?)null : rs.NZFieldValueDateTime("OverageRateEscalationStart");
                    // The per-copy rate is held in a local and never stored on the group. Only the
                    // product below reaches the caller.
                    decimal baseRatePerCopy = (decimal)rs.NZFieldValueDouble("BaseRatePerCopy");
                    // Example: a BaseRatePerCopy of 0.01 with 5000 covered copies gives a
                    // MeterGroupBaseRate of 50.00. Zero covered copies gives 0, whatever the
                    // per-copy rate is.
                    contractMeterGroup.MeterGroupBaseRate = baseRatePerCopy * contractMeterGroup.CoveredCopies;
                    contractMeterGroup.MeterBaseRateEscalationStart = rs.FieldValueIsNull("MeterBaseRateEscalationStart") ? (DateTime?)null : rs.NZFieldValueDateTime("MeterBaseRateEscalationStart");
                    contractMeterGroupArray.Add(contractMeterGroup);
                    rs.MoveNext();
                }
                // Closed before the second pass, which runs up to four more procedures per group.
                Connection.CloseResults(rs);
            }

            foreach (ContractMeterGroup contractMeterGroup in contractMeterGroupArray)
            {
                // Tiers and meters are keyed by the group's own ID and are loaded for every group,
                // whatever its escalation dates.
                contractMeterGroup.OverageRateTiersArray.AddRange(GetContractMeterGroupOverageRateTierList(contractMeterGroup.MeterGroupID));
                contractMeterGroup.MeterGroupMetersArray.AddRange(GetContractMeterGroupMetersList(contractMeterGroup.MeterGroupID));

                // Base escalation uses the group's own schedule first: a group start date selects
                // MGMGBase steps narrowed to this MeterGroupID.
                if (contractMeterGroup.MeterBaseRateEscalationStart != null)
                {
                    contractMeterGroup.MeterBaseRateEscalationDetailsArray.AddRange(GetContractScheduleRates(contractDetail.ContractID, ScheduleType.MGMGBase, contractMeterGroup.MeterGroupID));
                }
                else if(contractDetail.MGBaseRateScheduleStartDate != null)
                {
                    // With no group start, the contract-level MG base start is copied onto the
                    // group, so callers see a start date the group did not have. The contract-wide
                    // MGBase steps are then loaded with no parent filter. When both dates are
                    // null, the group gets no start and no steps.
                    contractMeterGroup.MeterBaseRateEscalationStart = contractDetail.MGBaseRateScheduleStartDate;
                    contractMeterGroup.MeterBaseRateEscalationDetailsArray.AddRange(GetContractScheduleRates(contractDetail.ContractID, ScheduleType.MGBase, -1));
                }

                // Overage escalation follows the same order: a group start date selects MGOverage
                // steps for this group.
                if (contractMeterGroup.OverageRateEscalationStart != null)
                {
                    contractMeterGroup.OverageRateEscalationDetailsArray.AddRange(GetContractScheduleRates(contractDetail.ContractID, ScheduleType.MGOverage, contractMeterGroup.MeterGroupID));
                }
                else if (contractDetail.OvgRateScheduleStartDate != null)
                {
                    // Otherwise the contract's overage schedule start is copied onto the group and
                    // the contract-wide Overage steps are loaded with -1. Example: a contract with
                    // an overage start and two groups, neither with its own start, gets the same
                    // steps loaded twice, once into each group.
                    contractMeterGroup.OverageRateEscalationStart = contractDetail.OvgRateScheduleStartDate;
                    contractMeterGroup.OverageRateEscalationDetailsArray.AddRange(GetContractScheduleRates(contractDetail.ContractID, ScheduleType.Overage, -1));
                }
            }
            return contractMeterGroupArray;
        }

        /// <summary>
        /// Reads the overage tiers of one meter group in the order the procedure returns them. No
        /// sorting or overlap check happens here.
        /// </summary>
        public static List<OverageRateTier> GetContractMeterGroupOverageRateTierList(int contractMeterGroupID)
        {
            List<OverageRateTier> overageRateTierArray = new List<OverageRateTier>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractMeterOverageTiers]");
            cmd.AddInt("@ContractMeterGroupID", contractMeterGroupID);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    OverageRateTier overageRateTier = new OverageRateTier();
                    // Start and RangeEnding are integer copy counts that mark the bounds of this
                    // tier.
                    overageRateTier.Start = rs.NZFieldValueInt("Start");
                    overageRateTier.End = rs.NZFieldValueInt("RangeEnding");
                    // The tier rate is cast from double to decimal like the other rates in this
                    // class.
                    overageRateTier.Rate = (decimal)rs.NZFieldValueDouble("Rate");
                    overageRateTierArray.Add(overageRateTier);
                    rs.MoveNext();
                }

                Connection.CloseResults(rs);
            }
            return overageRateTierArray;
        }

        /// <summary>
        /// Lists which equipment meters belong to one meter group, as pairs of equipment number and
        /// meter type.
        /// </summary>
        public static List<MeterGroupMeter> GetContractMeterGroupMetersList(int contractMeterGroupID)
        {
            List<MeterGroupMeter> contractMeterGroupMeterArray = new List<MeterGroupMeter>();
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractMeterGroupMeters]");
            cmd.AddInt("@ContractMeterGroupID", contractMeterGroupID);
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    MeterGroupMeter meterGroupMeter = new MeterGroupMeter();
                    // The asset ID comes from the EquipmentNumber column, matching how AssetId is
                    // filled in the equipment lists above.
                    meterGroupMeter.AssetID = rs.NZFieldValueString("EquipmentNumber");
                    meterGroupMeter.MeterType = rs.NZFieldValueString("MeterType");
                    contractMeterGroupMeterArray.Add(meterGroupMeter);
                    rs.MoveNext();
                }
                Connection.CloseResults(rs);
            }
            return contractMeterGroupMeterArray;
        }

        public static List<ESN_ContractLease> GetLeaseContractListByLeaseCompanyNumber(string leaseCompanyNumber)
        {
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractLeaseList]");
            cmd.AddString("@LeaseCustomerNumber", leaseCompanyNumber);
            List<ESN_ContractLease> contractLeaseList = new List<ESN_ContractLease>();
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_ContractLease contL = new ESN_ContractLease();
                    contL.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                    contL.LeaseNumber = rs.NZFieldValueString("LeaseNumber");
                    contL.CustomerName = rs.NZFieldValueString("CustomerName");
                    // Active is read as a plain boolean, so a NULL in that column is not kept
                    // apart from a stored value.
                    contL.IsActive = rs.NZFieldValueBool("Active");
                    contractLeaseList.Add(contL);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return contractLeaseList;
        }

        /// <summary>
        /// Lists a customer's leases with lease company, lease code and date details. A failed
        /// execution gives an empty list.
        /// </summary>
        public static List<ESN_ContractLeaseByCustomer> GetLeaseContractListByCustomerNumber(string customerNumber)
        {
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractLeaseListByCustomer]");
            cmd.AddString("@CustomerNumber", customerNumber);
            List<ESN_ContractLeaseByCustomer> contractLeaseList = new List<ESN_ContractLeaseByCustomer>();
            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_ContractLeaseByCustomer contLease = new ESN_ContractLeaseByCustomer();
                    contLease.LeaseNumber = rs.NZFieldValueString("LeaseNumber");
                    contLease.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                    contLease.CustomerName = rs.NZFieldValueString("CustomerName");
                    contLease.LeaseCompanyNumber = rs.NZFieldValueString("LeaseCompanyNumber");
                    contLease.LeaseCompanyName = rs.NZFieldValueString("LeaseCompanyName");
                    contLease.LeaseCode = rs.NZFieldValueString("LeaseCode");
                    contLease.LeaseCodeDescription = rs.NZFieldValueString("LeaseCodeDescription");
                    // Start and termination dates are read without a NULL check, unlike the
                    // nullable dates in the contract readers.
                    contLease.StartDate = rs.NZFieldValueDateTime("StartDate");
                    contLease.TerminationDate = rs.NZFieldValueDateTime("TerminationDate");
                    contLease.IsActive = rs.NZFieldValueBool("Active");
                    contractLeaseList.Add(contLease);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return contractLeaseList;
        }

        /// <summary>
        /// Fills the caller's response from the first row of ESN_GetContractLeaseDetail for one
        /// lease company and lease number, then appends that lease's equipment. The equipment call
        /// uses the caller's arguments rather than values read from the row, so it runs even when
        /// the detail query fails. The nested objects on response must already exist.
        /// </summary>
        public static void GetContractLeaseDetail(string leaseCompanyNumber, string leaseNumber, ref GetContractLeaseDetailResponse response)
        {
            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractLeaseDetail]");
            cmd.AddString("@LeaseCompanyNumber", leaseCompanyNumber);
            cmd.AddString("@LeaseNumber", leaseNumber);
            Results rs;

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                response.ContractLeaseDetail.LeaseCompanyNumber = rs.NZFieldValueString("LeaseCompanyNumber");
                response.ContractLeaseDetail.LeaseCompanyName = rs.NZFieldValueString("LeaseCompanyName");
                response.ContractLeaseDetail.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                response.ContractLeaseDetail.CustomerName = rs.NZFieldValueString("CustomerName");
                response.ContractLeaseDetail.LeaseCode = rs.NZFieldValueString("LeaseCode");
                response.ContractLeaseDetail.LeaseCodeDescription = rs.NZFieldValueString("LeaseCodeDescription");
                response.ContractLeaseDetail.StartDate = rs.NZFieldValueDateTime("StartDate");
                response.ContractLeaseDetail.TerminationDate = rs.NZFieldValueDateTime("TerminationDate");
                response.ContractLeaseDetail.FinancedAmount = (decimal)rs.NZFieldValueDouble("FinancedAmount");
                // BillingPeriods reads the Term column, an integer count of periods.
                response.ContractLeaseDetail.BillingPeriods = rs.NZFieldValueInt("Term");
                response.ContractLeaseDetail.PaymentAmount = (decimal)rs.NZFieldValueDouble("PaymentAmount");
                response.ContractLeaseDetail.InterestRate = (decimal)rs.NZFieldValueDouble("InterestRate");
                // This procedure names its active flag IsActive, while the list procedures above
                // use Active.
                response.ContractLeaseDetail.IsActive = rs.NZFieldValueBool("IsActive");
                response.ContractLeaseDetail.Notes = rs.NZFieldValueString("Notes");
                response.ContractLeaseDetail.LeaseNumber = rs.NZFieldValueString("LeaseNumber");
                // CreateDate and LastUpdate are returned as text pairs in AdditionalParameters
                // rather than as typed fields. A value equal to DateTime.MinValue becomes an empty
                // string; any other is formatted yyyy-MM-dd HH:mm:ss on a 24-hour clock. The full
                // type name avoids a clash with the KeyValuePair in System.Collections.Generic,
                // which is also imported.
                response.ContractLeaseDetail.AdditionalParameters.Add(new PriviLix.GARBERO.ESNService.KeyValuePair<String, String>()
                {
                    Key = "CreateDate",
                    Value = rs.FieldValueDateTime("CreateDate") != DateTime.MinValue ? rs.FieldValueDateTime("CreateDate").ToString("yyyy-MM-dd HH:mm:ss") : String.Empty
                });

                // Same rule as CreateDate: DateTime.MinValue becomes an empty string, and any
                // other value is formatted as year-month-day hours:minutes:seconds.
                response.ContractLeaseDetail.AdditionalParameters.Add(new PriviLix.GARBERO.ESNService.KeyValuePair<String, String>()
                {
                    Key = "LastUpdate",
                    Value = rs.FieldValueDateTime("LastUpdate") != DateTime.MinValue ? rs.FieldValueDateTime("LastUpdate").ToString("yyyy-MM-dd HH:mm:ss") : String.Empty
                });

                // Closed before the equipment call so no result set is open while it runs.
                Connection.CloseResults(rs);

            }

            // AddRange appends, so equipment already in the caller's array is kept.
            response.ContractLeaseEquipmentArray.AddRange(GetContractLeaseEquipmentList(leaseCompanyNumber, leaseNumber));

        }

        /// <summary>
        /// Reads the equipment financed under one lease, in the order the procedure returns it. A
        /// failed execution returns an empty list.
        /// </summary>
        public static List<ContractLeaseEquipment> GetContractLeaseEquipmentList(string leaseCompanyNumber, string leaseNumber)
        {
            List<ContractLeaseEquipment> contractLeaseEquipmentArray = new List<ContractLeaseEquipment>();

            Command cmd = new Command();
            cmd.SetProcedure("[ESN_GetContractLeaseEquipmentList]");
            cmd.AddString("@LeaseCompanyNumber", leaseCompanyNumber);
            cmd.AddString("@LeaseNumber", leaseNumber);
            Results rs;

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ContractLeaseEquipment contractLeaseEquipment = new ContractLeaseEquipment();
                    contractLeaseEquipment.EquipmentNumber = rs.NZFieldValueString("EquipmentNumber");
                    contractLeaseEquipment.SerialNumber = rs.NZFieldValueString("SerialNumber");
                    contractLeaseEquipment.Make = rs.NZFieldValueString("Make");
                    contractLeaseEquipment.MakeDescription = rs.NZFieldValueString("MakeDescription");
                    contractLeaseEquipment.Model = rs.NZFieldValueString("Model");
                    contractLeaseEquipment.ModelDescription = rs.NZFieldValueString("ModelDescription");
                    contractLeaseEquipment.ItemNumber = rs.NZFieldValueString("ItemNumber");
                    contractLeaseEquipment.ItemDescription = rs.NZFieldValueString("ItemDescription");
                    contractLeaseEquipment.FinancedAmount = (decimal)rs.NZFieldValueDouble("FinancedAmount");
                    contractLeaseEquipment.PaymentAmount = (decimal)rs.NZFieldValueDouble("PaymentAmount");
                    // AssetNumber reads LeaseEquipmentNumber, while EquipmentNumber reads the
                    // equipment's own number, so the two can differ.
                    contractLeaseEquipment.AssetNumber = rs.NZFieldValueString("LeaseEquipmentNumber");
                    contractLeaseEquipmentArray.Add(contractLeaseEquipment);
                    rs.MoveNext();
                }

                Connection.CloseResults(rs);
            }
            return contractLeaseEquipmentArray;
        }

        /// <summary>
        /// Binds the three arguments to the schema-qualified _esn procedure and leaves the reading
        /// to BuildContractsByCustomer. includeMeterGroupDetails is sent as an int just as given,
        /// and its effect on the rows is decided inside the procedure.
        /// </summary>
        public static List<ESN_ContractsByCustomer> GetContractsByCustomer(string customerNumber, string contractNumber, int includeMeterGroupDetails)
        {
            Command cmd = new Command();
            cmd.SetProcedure("_esn.ESN_GetContractsByCustomer");

            cmd.AddString("@CustomerNumber", customerNumber);
            cmd.AddString("@ContractNumber", contractNumber);
            cmd.AddInt("@IncludeMeterGroupDetails", includeMeterGroupDetails);

            return BuildContractsByCustomer(cmd);
        }

        /// <summary>
        /// Public, so any prepared command whose rows carry the columns
        /// PopulateESN_ContractsByCustomer reads can reuse it. It does not inspect or change cmd
        /// before execution. A failed execution returns an empty list.
        /// </summary>
        public static List<ESN_ContractsByCustomer> BuildContractsByCustomer(Command cmd)
        {
            List<ESN_ContractsByCustomer> contractList = new List<ESN_ContractsByCustomer>();

            Results rs;

            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Each row is mapped before MoveNext, because the mapper reads the current row
                    // only.
                    contractList.Add(PopulateESN_ContractsByCustomer(rs));
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);
            return contractList;
        }

        /// <summary>
        /// Maps one row by reading every column as a string and converting it with Convert, so the
        /// text form of each value decides the result. Convert.ToString of a string returns it
        /// unchanged, so those assignments copy the text as read.
        /// </summary>
        private static ESN_ContractsByCustomer PopulateESN_ContractsByCustomer(Results rs)
        {
            // Convert.ToDateTime and Convert.ToDecimal parse using the current culture.
            // Convert.ToBoolean accepts only True or False text in any letter case and throws
            // FormatException on other text such as 1. When a column is NULL, the ternary passes a
            // null string, and Convert gives DateTime.MinValue for ExpirationDate and 0 for
            // Allowance and MeterRate, so a missing value and a real zero look the same.
            ESN_ContractsByCustomer contract = new ESN_ContractsByCustomer
            {
                ContractNumber = Convert.ToString(rs.NZFieldValueString("ContractNumber")),
                CustomerNumber = Convert.ToString(rs.NZFieldValueString("CustomerNumber")),
                CustomerAddress = Convert.ToString(rs.NZFieldValueString("CustomerAddress")),
                CustomerCity = Convert.ToString(rs.NZFieldValueString("CustomerCity")),
                CustomerState = Convert.ToString(rs.NZFieldValueString("CustomerState")),
                CustomerZip = Convert.ToString(rs.NZFieldValueString("CustomerZip")),
                BillToCustomerNumber = Convert.ToString(rs.NZFieldValueString("BillToCustomerNumber")),
                BillToAddress = Convert.ToString(rs.NZFieldValueString("BillToAddress")),
                BillToCity = Convert.ToString(rs.NZFieldValueString("BillToCity")),
                BillToState = Convert.ToString(rs.NZFieldValueString("BillToState")),
                BillToZip = Convert.ToString(rs.NZFieldValueString("BillToZip")),
                ContractType = Convert.ToString(rs.NZFieldValueString("ContractType")),
                ContractTypeDescription = Convert.ToString(rs.NZFieldValueString("ContractTypeDescription")),
                BaseBillingCycleID = Convert.ToString(rs.NZFieldValueString("BaseBillingCycleID")),
                PONumber = Convert.ToString(rs.NZFieldValueString("PONumber")),
                StartDate = Convert.ToDateTime(rs.NZFieldValueString("StartDate")),
                ExpirationDate = Convert.ToDateTime(rs.FieldValueIsNull("ExpirationDate") ? null : rs.NZFieldValueString("ExpirationDate")),
                IsActive = Convert.ToBoolean(rs.NZFieldValueString("IsActive")),
                ContractStatus = Convert.ToString(rs.NZFieldValueString("ContractStatus")),
                ContractMeterGroup = Convert.ToString(rs.NZFieldValueString("ContractMeterGroup")),
                Allowance = Convert.ToInt32(rs.FieldValueIsNull("Allowance") ? null : rs.NZFieldValueString("Allowance")),
                MeterRate = Convert.ToDecimal(rs.FieldValueIsNull("MeterRate") ? null : rs.NZFieldValueString("MeterRate")),
                OverageBillingCycle = Convert.ToString(rs.NZFieldValueString("OverageBillingCycle"))
            };

            // A parse failure in any column throws out of this method before the contract is
            // returned, and the exception passes up through the row loop that called it.
            return contract;
        }

        /// <summary>
        /// Sends every filter property as a string parameter, date filters included, so the
        /// procedure does all parsing and decides how empty or null filters are treated. The method
        /// only maps the returned rows into the model. The long column list in the initializer must
        /// match the procedure's output names exactly.
        /// </summary>
        public static List<SyviZo.Models.ESN_Contract> GetContracts(ContractFilters filters)
        {
            var result = new List<SyviZo.Models.ESN_Contract>();
            Command cmd = new Command();
            cmd.SetProcedure("_esn.ESN_GetContracts");
            cmd.AddString("@vs_ContractNumber", filters.ContractNumber);
            cmd.AddString("@vs_ContractMajor", filters.ContractMajor);
            cmd.AddString("@vs_ContractMinor", filters.ContractMinor);
            cmd.AddString("@vs_CustomerNumber", filters.CustomerNumber);
            cmd.AddString("@vs_BillToNumber", filters.BillToNumber);
            cmd.AddString("@vs_PONumber", filters.PONumber);
            cmd.AddString("@vs_ContactNumber", filters.ContactNumber);
            cmd.AddString("@vs_ContractAdjCode", filters.ContractAdjCode);
            cmd.AddString("@vs_ContractCode", filters.ContractCode);
            cmd.AddString("@vs_BillCode", filters.BillCode);
            cmd.AddString("@vs_SLACode", filters.SLACode);
            cmd.AddString("@vs_BaseDistributionCode", filters.BaseDistributionCode);
            cmd.AddString("@vs_BillGroup", filters.BillGroup);
            // StartDate and ExpDate filters go in through AddString like the rest, so their text
            // must be in a format the procedure can read.
            cmd.AddString("@vd_StartDate", filters.StartDate);
            cmd.AddString("@vd_ExpDate", filters.ExpDate);
            cmd.AddString("@vs_TaxCode", filters.TaxCode);
            cmd.AddString("@vs_Taxable", filters.Taxable);
            cmd.AddString("@vs_OvgBillToTaxable", filters.OvgBillToTaxable);
            cmd.AddString("@vs_OvgBillToTaxCode", filters.OvgBillToTaxCode);
            cmd.AddString("@vs_OvgBillToUseIndividualTaxCodes", filters.OvgBillToUseIndividualTaxCodes);
            cmd.AddString("@vs_TaxExemptCode", filters.TaxExemptCode);
            cmd.AddString("@vs_OvgBillToTaxExemptCode", filters.OvgBillToTaxExemptCode);
            cmd.AddString("@vs_BaseBillingCycle", filters.BaseBillingCycle);
            cmd.AddString("@vs_BaseArrears", filters.BaseArrears);
            cmd.AddString("@vs_SumIndividualBaseRates", filters.SumIndividualBaseRates);
            cmd.AddString("@vs_OverageBillingCycle", filters.OverageBillingCycle);
            cmd.AddString("@vs_GroupInvoices", filters.GroupInvoices);
            cmd.AddString("@vd_Terminated", filters.Terminated);
            cmd.AddString("@vs_Term", filters.Term);
            cmd.AddString("@vs_OvgBillToTerm", filters.OvgBillToTerm);
            cmd.AddString("@vs_SalesRep", filters.SalesRep);
            cmd.AddString("@vs_Job", filters.Job);    
            cmd.AddString("@vs_Billed", filters.Billed);
            cmd.AddString("@vs_Bill", filters.Bill);
            cmd.AddString("@vs_TerminationCode", filters.TerminationCode);
            cmd.AddString("@vs_ContractStatus", filters.ContractStatus);
            cmd.AddString("@vs_ReportDefinitionGroup", filters.ReportDefinitionGroup);
            cmd.AddString("@vs_OvgBillToReportDefinitionGroup", filters.OvgBillToReportDefinitionGroup);
            cmd.AddString("@vs_Branch", filters.Branch);
            cmd.AddString("@vs_BalanceSheetGroup", filters.BalanceSheetGroup);
            cmd.AddString("@vs_LeaseBalanceSheetGroup", filters.LeaseBalanceSheetGroup);
            cmd.AddString("@vd_CreateDate", filters.CreateDate);
            // The CreateDate and LastUpdate filters are also sent as text, and comparing them with
            // stored dates is left to the procedure.
            cmd.AddString("@vd_LastUpdate", filters.LastUpdate);
            cmd.AddString("@vs_Active", filters.Active);
            cmd.AddString("@vs_EquipmentNumber", filters.EquipmentNumber);

            Results rs;
            // Rows are mapped only after a successful execution. Otherwise the empty list is
            // returned.
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Lookup columns become RelatedEntity objects with id, Code and Description.
                    // Most are null when their ID column is NULL, but Customer, BillTo and
                    // BaseDistributionCode are always built, taking whatever the NZ readers give
                    // for a NULL. Most optional dates pass through
                    // Utils.SetDateTimeToNullIfDateTimeMin, while StartDate, CreateDate and
                    // LastUpdate are assigned as read.
                    var c = new SyviZo.Models.ESN_Contract()
                    {
                        ContractId = rs.NZFieldValueID("ContractId"),
                        ContractNumber = rs.NZFieldValueString("ContractNumber"),
                        ContractMajor = rs.NZFieldValueString("ContractMajor"),
                        ContractMinor = rs.NZFieldValueString("ContractMinor"),
                        Customer = new RelatedEntity { id = rs.NZFieldValueID("CustomerID"), Code = rs.NZFieldValueString("CustomerNumber"), Description = rs.NZFieldValueString("CustomerName") },
                        ContactEntity = rs.FieldValueIsNull("ContactID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ContactID"), Code = rs.NZFieldValueString("ContactNumber"), Description = rs.NZFieldValueString("ContactName") },
                        Contact = rs.NZFieldValueString("Contact"),
                        Phone = rs.NZFieldValueString("Phone"),
                        Fax = rs.NZFieldValueString("Fax"),
                        BillTo = new RelatedEntity { id = rs.NZFieldValueID("BillToID"), Code = rs.NZFieldValueString("BillToNumber"), Description = rs.NZFieldValueString("BillToName") },
                        ContractCode = rs.FieldValueIsNull("ContractCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ContractCodeID"), Code = rs.NZFieldValueString("ContractCode"), Description = rs.NZFieldValueString("ContractCodeDescription") },
                        BillCode = rs.FieldValueIsNull("BillCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("BillCodeID"), Code = rs.NZFieldValueString("BillCode"), Description = rs.NZFieldValueString("BillCodeDescription") },
                        TaxCode = rs.FieldValueIsNull("TaxCodeID") ? null : new RelatedEntity { id= rs.NZFieldValueID("TaxCodeID"), Code = rs.NZFieldValueString("TaxCode"), Description = rs.NZFieldValueString("TaxCodeDescription") },
                        Taxable = rs.NZFieldValueBool("Taxable"),
                        BillGroup = rs.FieldValueIsNull("BillGroupID") ? null : new RelatedEntity { id = rs.NZFieldValueID("BillGroupID"), Code = rs.NZFieldValueString("BillGroup"), Description = rs.NZFieldValueString("BillGroupDescription") },
                        StartDate = rs.NZFieldValueDateTime("StartDate"),
                        ExpDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("ExpDate")),
                        ExpCopies = rs.NZFieldValueInt("ExpCopies"),
                        AccumCopies = (decimal)rs.NZFieldValueDouble("AccumCopies"),
                        ExpCopyExpDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("ExpCopyExpDate")),
                        BaseNextBillingDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseNextBillingDate")),
                        BaseLastBillingDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseLastBillingDate")),
                        BaseBilledThruDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseBilledThruDate")),
                        BaseBillingCycle = rs.FieldValueIsNull("BaseBillingCycleID") ? null : new RelatedEntity { id = rs.NZFieldValueID("BaseBillingCycleID"), Code = rs.NZFieldValueString("BaseBillingCycle"), Description = rs.NZFieldValueString("BaseBillingCycleDescription") },
                        BaseArrears = rs.NZFieldValueBool("BaseArrears"),
                        BaseNextAccrualDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseNextAccrualDate")),
                        BaseLastAccrualDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseLastAccrualDate")),
                        BaseAccruedThruDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseAccruedThruDate")),
                        BaseAccrualCycle = rs.FieldValueIsNull("BaseAccrualCycleID") ? null : new RelatedEntity { id = rs.NZFieldValueID("BaseAccrualCycleID"), Code = rs.NZFieldValueString("BaseAccrualCycle"), Description = rs.NZFieldValueString("BaseAccrualCycleDescription") },
                        SumIndividualBaseRates = rs.NZFieldValueBool("SumIndividualBaseRates"),
                        BaseRate = (decimal)rs.NZFieldValueDouble("BaseRate"),
                        BaseRatePeriod = rs.NZFieldValueInt("BaseRatePeriod"),
                        BasePreBillingNoDays = rs.NZFieldValueInt("BasePreBillingNoDays"),
                        BasePreBillingNoMonths = rs.NZFieldValueInt("BasePreBillingNoMonths"),
                        OverageNextBillingDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("OverageNextBillingDate")),
                        OverageLastBillingDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("OverageLastBillingDate")),
                        OverageBilledThruDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("OverageBilledThruDate")),
                        OverageBillingCycle = rs.FieldValueIsNull("OverageBillingCycleID") ? null : new RelatedEntity() { id = rs.NZFieldValueID("OverageBillingCycleID"), Code = rs.NZFieldValueString("OverageBillingCycle"), Description = rs.NZFieldValueString("OverageBillingCycleDescription") },
                        CoveredCopies = rs.NZFieldValueInt("CoveredCopies"),
                        LeaseSchedule = rs.NZFieldValueString("LeaseSchedule"),
                        GroupInvoices = rs.NZFieldValueBool("GroupInvoices"),
                        PONumber = rs.NZFieldValueString("PONumber"),
                        Remarks = rs.NZFieldValueString("Remarks"),
                        RemarksInternal = rs.NZFieldValueString("RemarksInternal"),
                        UnearnedBalance = (decimal)rs.NZFieldValueDouble("UnearnedBalance"),
                        Bill = rs.NZFieldValueBool("Bill"),
                        Activated = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("Activated")),
                        Terminated = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("Terminated")),
                        Renewed = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("Renewed")),   
                        Branch = rs.FieldValueIsNull("BranchID") ? null : new RelatedEntity { id = rs.NZFieldValueID("BranchID"), Code = rs.NZFieldValueString("BranchNumber"), Description = rs.NZFieldValueString("BranchName") },
                        ContractLease = rs.FieldValueIsNull("ContractLeaseID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ContractLeaseID"), Code = rs.NZFieldValueString("ContractLeaseNumber"), Description = rs.NZFieldValueString("ContractLeaseDescription") },
                        ExtendedType = rs.FieldValueIsNull("ExtendedTypeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ExtendedTypeID"), Code = rs.NZFieldValueString("ExtendedType"), Description = rs.NZFieldValueString("ExtendedTypeDescription") },
                        UseLeaseOnAllEquipment = rs.NZFieldValueBool("UseLeaseOnAllEquipment"),
                        Term = rs.FieldValueIsNull("TermID") ? null : new RelatedEntity { id = rs.NZFieldValueID("TermID"), Code = rs.NZFieldValueString("Term"), Description = rs.NZFieldValueString("TermDescription") },
                        SalesRep = rs.FieldValueIsNull("SalesRepID") ? null : new RelatedEntity { id = rs.NZFieldValueID("SalesRepID"), Code = rs.NZFieldValueString("SalesRepNumber"), Description = rs.NZFieldValueString("SalesRepName") },
                        Job = rs.FieldValueIsNull("JobID") ? null : new RelatedEntity { id = rs.NZFieldValueID("JobID"), Code = rs.NZFieldValueString("JobNumber"), Description = rs.NZFieldValueString("JobDescription") },
                        ChargeMethod = rs.FieldValueIsNull("ChargeMethodID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ChargeMethodID"), Code = rs.NZFieldValueString("ChargeMethod"), Description = rs.NZFieldValueString("ChargeMethodDescription") },
                        SyncBillToAddress = rs.NZFieldValueBool("SyncBillToAddress"),
                        BillToAttn = rs.NZFieldValueString("BillToAttn"),
                        BillToAddress = rs.NZFieldValueString("BillToAddress"),
                        BillToCity = rs.NZFieldValueString("BillToCity"),
                        BillToState = rs.NZFieldValueString("BillToState"),
                        BillToZip = rs.NZFieldValueString("BillToZip"),
                        BillToCountry = rs.NZFieldValueString("BillToCountry"),
                        UseAlternateOvgBillTo = rs.NZFieldValueBool("UseAlternateOvgBillTo"),
                        OvgBillTo = rs.FieldValueIsNull("OvgBillToID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToID"), Code = rs.NZFieldValueString("OvgBillToNumber"), Description = rs.NZFieldValueString("OvgBillToName") },
                        OvgBillToAttn = rs.NZFieldValueString("OvgBillToAttn"),
                        OvgBillToAddress = rs.NZFieldValueString("OvgBillToAddress"),
                        OvgBillToCity = rs.NZFieldValueString("OvgBillToCity"),
                        OvgBillToState = rs.NZFieldValueString("OvgBillToState"),
                        OvgBillToZip = rs.NZFieldValueString("OvgBillToZip"),
                        OvgBillToCountry = rs.NZFieldValueString("OvgBillToCountry"),
                        SyncOvgBillToAddress = rs.NZFieldValueBool("SyncOvgBillToAddress"),
                        OvgBillToTerm = rs.FieldValueIsNull("OvgBillToTermID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToTermID"), Code = rs.NZFieldValueString("OvgBillToTerm"), Description = rs.NZFieldValueString("OvgBillToTermDescription") },
                        OvgBillToChargeMethod = rs.FieldValueIsNull("OvgBillToChargeMethodID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToChargeMethodID"), Code = rs.NZFieldValueString("OvgBillToChargeMethod"), Description = rs.NZFieldValueString("OvgBillToChargeMethodDescription") },
                        Renewable = rs.NZFieldValueBool("Renewable"),
                        RenewalCycle = rs.FieldValueIsNull("RenewalCycleID") ? null : new RelatedEntity { id = rs.NZFieldValueID("RenewalCycleID"), Code = rs.NZFieldValueString("RenewalCycle"), Description = rs.NZFieldValueString("RenewalCycleDescription") },
                        NextBaseIncreaseDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("NextBaseIncreaseDate")),
                        NextOvgIncreaseDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("NextOvgIncreaseDate")),
                        BaseBillingStartDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseBillingStartDate")),
                        BaseAccrualStartDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("BaseAccrualStartDate")),
                        OverageBillingStartDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("OverageBillingStartDate")),
                        EnableAgentUsageAlert = rs.NZFieldValueBool("EnableAgentUsageAlert"),
                        PooledUsageLimit = rs.NZFieldValueBool("PooledUsageLimit"),
                        ContractAdjCode = rs.FieldValueIsNull("ContractAdjCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ContractAdjCodeID"), Code = rs.NZFieldValueString("ContractAdjCode"), Description = rs.NZFieldValueString("ContractAdjCodeDescription") },
                        Active = rs.NZFieldValueBool("Active"),
                        DBFileHeaderId = rs.NZFieldValueInt("DBFileHeaderId"),
                        CreatorId = rs.NZFieldValueString("CreatorId"),
                        UpdatorId = rs.NZFieldValueString("UpdatorId"),
                        CreateDate = rs.NZFieldValueDateTime("CreateDate"),
                        LastUpdate = rs.NZFieldValueDateTime("LastUpdate"),
                        SHTrackingConfig = rs.FieldValueIsNull("SHTrackingConfigID") ? null : new RelatedEntity { id = rs.NZFieldValueID("SHTrackingConfigID"), Code = rs.NZFieldValueString("ShTrackingConfigName"), Description = rs.NZFieldValueString("ShTrackingConfigDescription") },
                        UseIndividualTaxCodes = rs.NZFieldValueBool("UseIndividualTaxCodes"),
                        Accrual = rs.NZFieldValueBool("Accrual"),
                        Billed = rs.NZFieldValueBool("Billed"),
                        UseBillCodeRevOnRenewal = rs.NZFieldValueBool("UseBillCodeRevOnRenewal"),
                        NoteId = rs.NZFieldValueInt("NoteId"),                      
                        TerminationCode = rs.FieldValueIsNull("TerminationCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("TerminationCodeID"), Code = rs.NZFieldValueString("TerminationCode"), Description = rs.NZFieldValueString("TerminationCodeDescription") },                       
                        ContractStatus = rs.FieldValueIsNull("ContractStatusID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ContractStatusID"), Code = rs.NZFieldValueString("ContractStatus"), Description = rs.NZFieldValueString("ContractStatusDescription") },
                        OneTimeRemark = rs.NZFieldValueString("OneTimeRemark"),
                        PrintOneTimeRemark = rs.NZFieldValueBool("PrintOneTimeRemark"),
                        OvgBillToTaxable = rs.NZFieldValueBool("OvgBillToTaxable"),
                        OvgBillToTaxCode = rs.FieldValueIsNull("OvgBillToTaxCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToTaxCodeID"), Code = rs.NZFieldValueString("OvgBillToTaxCode"), Description = rs.NZFieldValueString("OvgBillToTaxCodeDescription") },
                        OvgBillToUseIndividualTaxCodes = rs.NZFieldValueBool("OvgBillToUseIndividualTaxCodes"),
                        AllowMeterEstimation = rs.NZFieldValueBool("AllowMeterEstimation"),
                        ExpCopiesBase = rs.NZFieldValueInt("ExpCopiesBase"),
                        ExpAdjCopies = rs.NZFieldValueInt("ExpAdjCopies"),
                        ExpCopiesActualExpDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("ExpCopiesActualExpDate")),
                        ExpCopiesBillOverages = rs.NZFieldValueBool("ExpCopiesBillOverages"),
                        ExpCopiesRollOverages = rs.NZFieldValueBool("ExpCopiesRollOverages"),
                        ExpCopiesMaxOveragesToRoll = rs.NZFieldValueInt("ExpCopiesMaxOveragesToRoll"),
                        ExpCopiesActualOveragesToRoll = rs.NZFieldValueInt("ExpCopiesActualOveragesToRoll"),
                        CombineLeaseAndBase = rs.NZFieldValueBool("CombineLeaseAndBase"),
                        TimeBlockBased = rs.NZFieldValueBool("TimeBlockBased"),
                        MGBaseRateScheduleStartDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("MGBaseRateScheduleStartDate")),
                        NextMGBaseIncreaseDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("NextMGBaseIncreaseDate")),
                        ReportDefinitionGroup = rs.FieldValueIsNull("ReportDefinitionGroupID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ReportDefinitionGroupID"), Code = rs.NZFieldValueString("ReportDefinitionGroup"), Description = rs.NZFieldValueString("ReportDefinitionGroupDescription") },                        
                        ReportDefinitionContact = rs.FieldValueIsNull("ReportDefinitionContactID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ReportDefinitionContactID"), Code = rs.NZFieldValueString("ReportDefinitionContactNumber"), Description = rs.NZFieldValueString("ReportDefinitionContactName") },
                        ReportDefinitionDocSendMethod = rs.FieldValueIsNull("ReportDefinitionDocSendMethodID") ? null : new RelatedEntity { id = rs.NZFieldValueID("ReportDefinitionDocSendMethodID"), Code = rs.NZFieldValueString("ReportDefinitionDocSendMethod"), Description = rs.NZFieldValueString("ReportDefinitionDocSendMethodDescription") },
                        ReportDefinitionUseContactWithServiceInvoices = rs.NZFieldValueBool("ReportDefinitionUseContactWithServiceInvoices"),
                        OvgBillToReportDefinitionGroup = rs.FieldValueIsNull("OvgBillToReportDefinitionGroupID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToReportDefinitionGroupID"), Code = rs.NZFieldValueString("OvgBillToReportDefinitionGroup"), Description = rs.NZFieldValueString("OvgBillToReportDefinitionGroupDescription") },
                        OvgBillToReportDefinitionContact = rs.FieldValueIsNull("OvgBillToReportDefinitionContactID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToReportDefinitionContactID"), Code = rs.NZFieldValueString("OvgBillToReportDefinitionContactNumber"), Description = rs.NZFieldValueString("OvgBillToReportDefinitionContactName") },
                        OvgBillToReportDefinitionDocSendMethod = rs.FieldValueIsNull("OvgBillToReportDefinitionDocSendMethodID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToReportDefinitionDocSendMethodID"), Code = rs.NZFieldValueString("OvgBillToReportDefinitionDocSendMethod"), Description = rs.NZFieldValueString("OvgBillToReportDefinitionDocSendMethodDescription") },
                        OvgBillToReportDefinitionUseContactWithServiceInvoices = rs.NZFieldValueBool("OvgBillToReportDefinitionUseContactWithServiceInvoices"),
                        NoteCount = rs.NZFieldValueInt("NoteCount"),
                        IssueCredit = rs.NZFieldValueBool("IssueCredit"),
                        EnableBaseCycleConsolidation = rs.NZFieldValueBool("EnableBaseCycleConsolidation"),
                        EnableOverageCycleConsolidation = rs.NZFieldValueBool("EnableOverageCycleConsolidation"),
                        Division = rs.FieldValueIsNull("DivisionID") ? null : new RelatedEntity { id = rs.NZFieldValueID("DivisionID"), Code = rs.NZFieldValueString("DivisionNumber"), Description = rs.NZFieldValueString("DivisionName") },                       
                        BalanceSheetGroup = rs.FieldValueIsNull("BalanceSheetGroupID") ? null : new RelatedEntity { id = rs.NZFieldValueID("BalanceSheetGroupID"), Code = rs.NZFieldValueString("BalanceSheetGroupNumber"), Description = rs.NZFieldValueString("BalanceSheetGroupName") },
                        LeaseDivision = rs.FieldValueIsNull("LeaseDivisionID") ? null : new RelatedEntity { id = rs.NZFieldValueID("LeaseDivisionID"), Code = rs.NZFieldValueString("LeaseDivisionNumber"), Description = rs.NZFieldValueString("LeaseDivisionName") },                       
                        LeaseBalanceSheetGroup = rs.FieldValueIsNull("LeaseBalanceSheetGroupID") ? null : new RelatedEntity { id = rs.NZFieldValueID("LeaseBalanceSheetGroupID"), Code = rs.NZFieldValueString("LeaseBalanceSheetGroupNumber"), Description = rs.NZFieldValueString("LeaseBalanceSheetGroupName") },
                        BaseRatePeriodType = rs.NZFieldValueInt("BaseRatePeriodType"),
                        UnearnedInterestBalance = (decimal)rs.NZFieldValueDouble("UnearnedInterestBalance"),
                        UnearnedLeaseBalance = (decimal)rs.NZFieldValueDouble("UnearnedLeaseBalance"),
                        UnearnedLeasePostTermBalance = (decimal)rs.NZFieldValueDouble("UnearnedLeasePostTermBalance"),
                        Message = rs.NZFieldValueString("Message"),
                        MessReqAcknowledgment = rs.NZFieldValueBool("MessReqAcknowledgment"),
                        TaxExemptCode = rs.FieldValueIsNull("TaxExemptCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("TaxExemptCodeID"), Code = rs.NZFieldValueString("TaxExemptCode"), Description = rs.NZFieldValueString("TaxExemptCodeDescription") },                       
                        OvgBillToTaxExemptCode = rs.FieldValueIsNull("OvgBillToTaxExemptCodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("OvgBillToTaxExemptCodeID"), Code = rs.NZFieldValueString("OvgBillToTaxExemptCode"), Description = rs.NZFieldValueString("OvgBillToTaxExemptCodeDescription") },                       
                        SLACode = rs.FieldValueIsNull("SLACodeID") ? null : new RelatedEntity { id = rs.NZFieldValueID("SLACodeID"), Code = rs.NZFieldValueString("SLACode"), Description = rs.NZFieldValueString("SLACodeDescription") },                       
                        BaseDistributionCode = new RelatedEntity { id = rs.NZFieldValueID("BaseDistributionCodeID"), Code = rs.NZFieldValueString("BaseDistributionCode"), Description = rs.NZFieldValueString("BaseDistributionCodeDescription") },
                    };
                    // Each fully built contract is added in result-set order. No sorting or
                    // de-duplication happens here.
                    result.Add(c);

                    // MoveNext comes after the add so the initializer above always reads the row
                    // it describes.
                    rs.MoveNext();
                }
                // Closed only inside the success branch, after the last row has been mapped.
                Connection.CloseResults(rs);
            }
            // An empty list means either no matching rows or a failed execution, and callers
            // cannot tell these apart from the return value.
            return result;
        }
    }
}
