/*
 * Wraps reads and writes against the customer, contact, job, sales-rep and custom-property tables
 * behind static methods. Reader methods run an inline query or a stored procedure through
 * Connection, copy the columns into model objects, lists or a flag, and pass the result set to
 * Connection.CloseResults before returning. Inline queries use SQLString with [@Name] placeholders
 * bound by addString, addInt or addDateTime, while procedures go through Command.
 * SaveCustomerCustomProperties is the multi-step write: it runs inside a named transaction and
 * calls CustomPropertyExistsForCustomer to choose between update and insert. On a failed
 * execution, some methods return null and others an empty list, an empty object, zero or false.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using DG.DB;
using QuaroVik.Models;
using SyviZo.Filters;
using SyviZo.Models;

namespace SolmeNo
{
	/// <summary>
	/// Holds only static methods and no fields, so calls share no state here beyond the static
	/// Connection calls they all make.
	/// </summary>
	public class CustomerUtils
	{
		/// <summary>
		/// Returns true when at least one ARCustomers row has this number. There is no active
		/// filter, so an inactive customer still validates here, while GetCustomer returns null for
		/// it.
		/// </summary>
		public static bool ValidateCustomerNumber(string sCustomerNumber)
		{
			// The customer number is bound as a parameter through addString rather than written
			// into the SQL text.
			SQLString sqlstr = new SQLString("SELECT CustomerID FROM ARCustomers WHERE CustomerNumber=[@CustomerNumber]");
			sqlstr.addString("@CustomerNumber", sCustomerNumber);
			Results oRS;
			// Both branches pass the result set to CloseResults, so it is released whether or not
			// execution succeeded.
			if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS)))
			{
				// The answer comes only from whether a row came back, so HasMoreRecords is read
				// before closing and the selected CustomerID is never used.
				bool bReturn = oRS.HasMoreRecords();
				Connection.CloseResults(oRS);
				return bReturn;
			}
			else
			{
				Connection.CloseResults(oRS);
				return false;
			}
		}	

		/// <summary>
		/// Returns the CustomerID for a number. validCustomerId starts at 0, so a query that does
		/// not execute returns 0.
		/// </summary>
		public static int GetCustomerId(string customerNumber)
		{
			int validCustomerId = 0;
			var sqlstr = new SQLString("SELECT CustomerID FROM ARCustomers WHERE CustomerNumber=[@CustomerNumber]");
			sqlstr.addString("@CustomerNumber", customerNumber);
			Results oRS;
			if (Connection.ExecuteSQLStringWithRs(sqlstr, out oRS))
			{
				validCustomerId = oRS.NZFieldValueID("CustomerID");
			}
			// Closed once, after the branch, on both the success and failure paths.
			Connection.CloseResults(oRS);
			return validCustomerId;
		}

		/// <summary>
		/// Reads the BillToID of the customer with this number, with no active filter. The 0 return
		/// is taken only when execution fails.
		/// </summary>
		public static int GetBillToIDForCustomer(string sCustomerNumber)
		{
			// The trailing space inside the first fragment keeps ARCustomers and the appended
			// WHERE apart.
			SQLString sqlstr = new SQLString("SELECT BillToID FROM ARCustomers ");

			sqlstr.Append("WHERE CustomerNumber = [@CustomerNumber] ");
			sqlstr.addString("@CustomerNumber", sCustomerNumber);
			Results oRS;
			if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS)))
			{
				int iReturn = oRS.FieldValueID("BillToID");
				Connection.CloseResults(oRS);
				return iReturn;
			}
			else
			{
				Connection.CloseResults(oRS);
				return 0;
			}

		}

        /// <summary>
        /// Returns a partial customer (ID, number, PO rules, blanket PO, tax flag, branch) only for
        /// an active customer. A failed query, an unknown number and an inactive customer all yield
        /// null, so callers must null-check.
        /// </summary>
        public static ESN_Customer GetCustomer(string sCustomerNumber)
        {
            SQLString sqlstr = new SQLString("SELECT CustomerID, CustomerNumber, RequirePONum, BlanketPO, Taxable, BranchID FROM ARCustomers ");
            sqlstr.Append("WHERE CustomerNumber = [@CustomerNumber] and active = 1");
            sqlstr.addString("@CustomerNumber", sCustomerNumber);
            Results oRS;
            // The && short-circuits, so HasMoreRecords is consulted only after a successful
            // execution. An empty result falls to the else branch, where the result set is still
            // closed.
            if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS)) && oRS.HasMoreRecords())
            {
                ESN_Customer customer = new ESN_Customer();
                customer.CustomerID = oRS.FieldValueID("CustomerID");
                customer.CustomerNumber = oRS.FieldValueString("CustomerNumber");
                customer.RequirePONumber = oRS.FieldValueBool("RequirePONum");
                customer.BlanketPO = oRS.NZFieldValueString("BlanketPO");                
                customer.Taxable = oRS.FieldValueBool("Taxable");
                customer.BranchID = oRS.FieldValueInt("BranchID");
                Connection.CloseResults(oRS);
                return customer;
            }
            else
            {
                Connection.CloseResults(oRS);               
                return null;
            }
        }

        /// <summary>
        /// Gets the customer contact details
        /// </summary>
        /// <param name="customerId">The ID identifying the customer</param>
        /// <param name="contactId">The ID identifying the contact</param>
        /// <returns>Customer Contact Details</returns>		
        public static ESN_CustomerContact GetCustomerContactDetails(int customerId, int contactId)
        {
            // customerContactDetail starts as an empty contact, so a failed procedure call returns
            // that blank object rather than null.
            Command cmd = new Command();
            ESN_CustomerContact customerContactDetail = new ESN_CustomerContact();
            cmd.SetProcedure("_esn.ESN_GetCustomerContactDetails");
            cmd.AddID("@vi_CustomerID", customerId);
            cmd.AddID("@vi_ContactID", contactId);
            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                // MoveFirst positions on the first row, and only that row is mapped even if the
                // procedure returns more.
                oRs.MoveFirst();
                // Property names mostly match the columns. IncludeEquipmentLocationRemarks is read
                // from the IncludeEquipRemarksInCommunication column.
                customerContactDetail = new ESN_CustomerContact
                {
                    ContactID = oRs.NZFieldValueID("ContactID"),
                    ContactNumber = oRs.NZFieldValueString("ContactNumber"),
                    CustomerID = oRs.NZFieldValueID("CustomerID"),
                    CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),
                    FirstName = oRs.NZFieldValueString("FirstName"),
                    LastName = oRs.NZFieldValueString("LastName"),
                    PrefName = oRs.NZFieldValueString("PrefName"),
                    PrefFullName = oRs.NZFieldValueString("PrefFullName"),
                    Attn = oRs.NZFieldValueString("Attn"),
                    Address = oRs.NZFieldValueString("Address"),
                    City = oRs.NZFieldValueString("City"),
                    State = oRs.NZFieldValueString("State"),
                    Zip = oRs.NZFieldValueString("Zip"),
                    Country = oRs.NZFieldValueString("Country"),
                    Phone1 = oRs.NZFieldValueString("Phone1"),
                    Phone2 = oRs.NZFieldValueString("Phone2"),
                    Email = oRs.NZFieldValueString("Email"),
                    Fax = oRs.NZFieldValueString("Fax"),
                    SalesRep = oRs.NZFieldValueString("SalesRep"),
                    PreferredContactMethod = oRs.NZFieldValueString("PreferredContactMethod"),
                    EmailType = oRs.NZFieldValueString("EmailType"),
                    ContactType = oRs.NZFieldValueString("ContactType"),
                    IncludeMeterInstructions = oRs.NZFieldValueBool("IncludeMeterInstructions"),
                    IncludeEquipmentLocationRemarks = oRs.NZFieldValueBool("IncludeEquipRemarksInCommunication"),
                    EinfoEnabled = oRs.NZFieldValueBool("EInfoEnabled")
                };
            }
            // Closed whether or not the call succeeded.
            Connection.CloseResults(oRs);
            return customerContactDetail;
        }

        /// <summary>
        /// Maps every row returned by _esn.ESN_GetCustomerLocations for the customer. The list is
        /// created up front, so a failed call or no rows gives an empty list, not null.
        /// </summary>
        public static List<ESN_CustomerLocation> GetCustomerLocations(int customerId)
        {
            Command cmd = new Command();
            List<ESN_CustomerLocation> lstCustomerLocations = new List<ESN_CustomerLocation>();
            cmd.SetProcedure("_esn.ESN_GetCustomerLocations");
            cmd.AddID("@vi_CustomerID", customerId);
            Results oRs;

            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                // HasMoreRecords tests the current position and MoveNext advances it. Without the
                // MoveNext below, the loop would keep re-reading the first row.
                while (oRs.HasMoreRecords())
                {
                    ESN_CustomerLocation customerLocation = new ESN_CustomerLocation
                    {
                        CustomerID = oRs.NZFieldValueID("CustomerID"),
                        CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),
                        CustomerName = oRs.NZFieldValueString("CustomerName"),
                        Address = oRs.NZFieldValueString("Address"),
                        City = oRs.NZFieldValueString("City"),
                        State = oRs.NZFieldValueString("State"),
                        Zip = oRs.NZFieldValueString("Zip"),
                        Country = oRs.NZFieldValueString("Country")
                    };
                    lstCustomerLocations.Add(customerLocation);
                    oRs.MoveNext();
                }
            }
            Connection.CloseResults(oRs);
            return lstCustomerLocations;
        }

        /// <summary>
        /// Counts ICJobs rows with this job number and reports whether the count is above zero.
        /// </summary>
        public static bool JobExists(string jobNumber)
        {
            var sqlSelect = new SQLString("SELECT COUNT(*) FROM ICJobs WHERE JobNumber=[@JobNumber]");
            sqlSelect.addString("@JobNumber", jobNumber);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            // Column 0 is the COUNT(*) value. Any count above zero, duplicates included, gives
            // true.
            bool exists = (0 < oResult.FieldValueInt(0));
            Connection.CloseResults(oResult);
            return exists;
        }

        /// <summary>
        /// Same COUNT(*) pattern as JobExists, run against ARCustomers, again with no active
        /// filter.
        /// </summary>
        public static bool CustomerExists(string customerNumber)
        {
            var sqlSelect = new SQLString("SELECT COUNT(*) FROM ARCustomers WHERE CustomerNumber=[@CustomerNumber]");
            sqlSelect.addString("@CustomerNumber", customerNumber);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            bool exists = (0 < oResult.FieldValueInt(0));
            Connection.CloseResults(oResult);
            return exists;
        }

        /// <summary>
        /// True when any ShAgents row has this agent number, whether or not the agent is a sales
        /// rep. Compare ValdiateSalesRepPosition, which also requires an ARSalesReps row.
        /// </summary>
        public static bool ValdiateSalesRepExists(string salesRep)
        {
            var salesRepExists = false;

            var sqlSelect = new SQLString("SELECT AgentID, AgentNumber FROM ShAgents where AgentNumber = [@SalesRep]");
            sqlSelect.addString("@SalesRep", salesRep);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            if (oResult.HasMoreRecords())
            {
                salesRepExists = true;
            }
            Connection.CloseResults(oResult);

            return salesRepExists;
        }

        /// <summary>
        /// Every agent whose Email equals the address and who also has an ARSalesReps row becomes
        /// one entry holding its agent number and email. An empty list means no match, and more
        /// than one entry means several joined rows share the address.
        /// </summary>
        public static List<CustomerSalesRep> ValdiateEmailForSalesRepExists(string emailAddress)
        {
            List<CustomerSalesRep> listSalesRepEmail = new List<CustomerSalesRep>();

            var sqlSelect = new SQLString("SELECT sha.AgentID, sha.AgentNumber, sha.Email FROM ShAgents sha ");
            // The inner join drops agents that have no matching ARSalesReps.SalesRepID.
            sqlSelect.Append("INNER JOIN ARSalesReps ars  on sha.agentid = ars.salesrepid ");
            sqlSelect.Append("where sha.Email = [@EmailAddress]");
            sqlSelect.addString("@EmailAddress", emailAddress);
            Results oRs;
            if ((Connection.ExecuteSQLStringWithRs(sqlSelect, out oRs)))
            {
                // Same HasMoreRecords and MoveNext loop as above, with each joined row becoming
                // one entry.
                while (oRs.HasMoreRecords())
                {
                    CustomerSalesRep customerSalesRepEmail = new CustomerSalesRep
                    {
                        SalesRep = oRs.NZFieldValueString("AgentNumber"),                        
                        EmailAddress = oRs.NZFieldValueString("Email")
                    };
                    listSalesRepEmail.Add(customerSalesRepEmail);
                    oRs.MoveNext();
                }
            }
            Connection.CloseResults(oRs);
            return listSalesRepEmail;
        }

        /// <summary>
        /// Requires both an ShAgents row with this number and a matching ARSalesReps row. No active
        /// flag is checked, unlike HasSalesRepPosition.
        /// </summary>
        public static bool ValdiateSalesRepPosition(string salesRep)
        {
            var salesRepExists = false;

            var sqlSelect = new SQLString("SELECT sha.AgentID, sha.AgentNumber FROM ShAgents sha INNER JOIN ARSalesReps ars ON sha.AgentID = ars.SalesRepID ");
            sqlSelect.Append("where sha.AgentNumber = [@SalesRep]");
            sqlSelect.addString("@SalesRep", salesRep);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            if (oResult.HasMoreRecords())
            {
                salesRepExists = true;
            }
            Connection.CloseResults(oResult);

            return salesRepExists;
        }

        /// <summary>
        /// Calls ESN_AddSalesRepToCustomer and maps whatever rows it returns into entries with
        /// customer number, agent number and email. The list is empty on failure or when nothing
        /// comes back. This procedure name, like the two in the methods that follow, carries no
        /// _esn. prefix, unlike the other procedures in this class.
        /// </summary>
        public static List<CustomerSalesRep> AddSalesRepToCustomer(string customerNumber, string salesRep)
        {
            List<CustomerSalesRep> listCustomerSalesRep = new List<CustomerSalesRep>();
            Command cmd = new Command();
            cmd.SetProcedure("ESN_AddSalesRepToCustomer");
            cmd.AddString("@CustomerNumber", customerNumber);
            cmd.AddString("@SalesRep", salesRep);
            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                while (oRs.HasMoreRecords())
                {
                    // SalesRep is filled from the AgentNumber column, not from a column named
                    // SalesRep.
                    CustomerSalesRep customerSalesRep = new CustomerSalesRep
                    {
                        CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),
                        SalesRep = oRs.NZFieldValueString("AgentNumber"),
                        EmailAddress = oRs.NZFieldValueString("Email")
                    };
                    listCustomerSalesRep.Add(customerSalesRep);
                    oRs.MoveNext();
                }
            }
            Connection.CloseResults(oRs);
            return listCustomerSalesRep;
        }

        /// <summary>
        /// Only the CustomerNumber of each returned row is kept. The other CustomerSalesRep fields
        /// are left unset.
        /// </summary>
        public static List<CustomerSalesRep> DeleteSalesRepFromCustomer(string customerNumber)
        {
            List<CustomerSalesRep> listCustomerSalesRep = new List<CustomerSalesRep>();
            Command cmd = new Command();
            cmd.SetProcedure("ESN_DeleteSalesRepFromCustomer");
            cmd.AddString("@CustomerNumber", customerNumber);
            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                while (oRs.HasMoreRecords())
                {
                    CustomerSalesRep customerSalesRep = new CustomerSalesRep
                    {
                        CustomerNumber = oRs.NZFieldValueString("CustomerNumber")
                    };
                    listCustomerSalesRep.Add(customerSalesRep);
                    oRs.MoveNext();
                }
            }
            Connection.CloseResults(oRs);
            return listCustomerSalesRep;
        }

        /// <summary>
        /// Each row gives the agent number as SalesRep, PrefFullName as Name, Email, and the
        /// procedure's SalesRep column as SalesRepPosition.
        /// </summary>
        public static List<CustomerSalesRep> GetSalesRepForCustomer(string customerNumber)
        {
            List<CustomerSalesRep> listCustomerSalesRep = new List<CustomerSalesRep>();
            Command cmd = new Command();
            cmd.SetProcedure("ESN_GetSalesRepForCustomer");
            cmd.AddString("@CustomerNumber", customerNumber);
            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                while (oRs.HasMoreRecords())
                {
                    CustomerSalesRep customerSalesRep = new CustomerSalesRep
                    {
                        CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),                        
                        SalesRep = oRs.NZFieldValueString("AgentNumber"),
                        Name = oRs.NZFieldValueString("PrefFullName"),                        
                        EmailAddress = oRs.NZFieldValueString("Email"),
                        SalesRepPosition = oRs.NZFieldValueString("SalesRep")
                    };
                    listCustomerSalesRep.Add(customerSalesRep);
                    oRs.MoveNext();
                }
            }
            Connection.CloseResults(oRs);
            return listCustomerSalesRep;
        }

        /// <summary>
        /// COUNT(*) check against CMContacts, true for one or more contacts with the number.
        /// </summary>
        public static bool ContactExists(string contactNumber)
        {
            var sqlSelect = new SQLString("SELECT COUNT(*) FROM CMContacts WHERE ContactNumber=[@ContactNumber]");
            sqlSelect.addString("@ContactNumber", contactNumber);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            bool exists = (0 < oResult.FieldValueInt(0));
            Connection.CloseResults(oResult);
            return exists;
        }

        /// <summary>
        /// Reads ContactID straight after execution through FieldValueInt, with no branch on
        /// success or on row count, unlike GetCustomerId.
        /// </summary>
        public static int GetContactId(string contactNumber)
        {
            var sqlSelect = new SQLString("SELECT ContactID FROM CMContacts WHERE ContactNumber=[@ContactNumber]");
            sqlSelect.addString("@ContactNumber", contactNumber);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            var contactId = oResult.FieldValueInt("ContactID");
            Connection.CloseResults(oResult);
            return contactId;
        }

        /// <summary>
        /// Counts ARCustomerContact link rows whose customer and contact match both numbers.
        /// Because the joins are inner joins, a link counts only when both the customer row and the
        /// contact row exist.
        /// </summary>
        public static bool CustomerContactExists(string customerNumber, string contactNumber)
        {
            var sqlSelect = new SQLString("SELECT COUNT(*)\n"
                + "FROM   ARCustomerContact cc\n"
                + "JOIN   ARCustomers       cu ON cc.CustomerID=cu.CustomerID\n"
                + "JOIN   CMContacts        co ON cc.ContactID=co.ContactID\n"
                + "WHERE  cu.CustomerNumber=[@CustomerNumber]\n"
                + "AND    co.ContactNumber=[@ContactNumber]");
            sqlSelect.addString("@CustomerNumber", customerNumber);
            sqlSelect.addString("@ContactNumber", contactNumber);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            bool exists = (0 < oResult.FieldValueInt(0));
            Connection.CloseResults(oResult);
            return exists;
        }

        /// <summary>
        /// Returns the contact's EinfoEnabled flag for this customer and contact pair. If the pair
        /// is linked more than once, only the current row's value is used.
        /// </summary>
        public static bool CustomerContactEinfoEnabled(string customerNumber, string contactNumber)
        {
            var sqlSelect = new SQLString("SELECT co.EinfoEnabled\n"
                + "FROM   ARCustomerContact cc\n"
                + "JOIN   ARCustomers       cu ON cc.CustomerID=cu.CustomerID\n"
                + "JOIN   CMContacts        co ON cc.ContactID=co.ContactID\n"
                + "WHERE  cu.CustomerNumber=[@CustomerNumber]\n"
                + "AND    co.ContactNumber=[@ContactNumber]");
            sqlSelect.addString("@CustomerNumber", customerNumber);
            sqlSelect.addString("@ContactNumber", contactNumber);

            Results oResult;
            Connection.ExecuteSQLStringWithRs(sqlSelect, out oResult);
            // Read by index 0, which is the only selected column.
            bool emailFlag = oResult.FieldValueBool(0);
            Connection.CloseResults(oResult);
            return emailFlag;
        }


        /// <summary>
        /// Maps DHD_GetLocations rows for a customer into objects holding customer number, name and
        /// address parts. It returns null when the procedure fails but an empty list when it
        /// succeeds with no rows, so callers must handle both.
        /// </summary>
        public static List<ESN_TALVIVEXLocation> GetTALVIVEXGetLocations(string sCustomerNumber)
        {
            Command cmd = new Command();
            cmd.SetProcedure("DHD_GetLocations");
            cmd.AddString("@CustomerNumber", sCustomerNumber);

            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                // The list is created only on the success path, which is what makes the failure
                // path return null.
                List<ESN_TALVIVEXLocation> lstLocations = new List<ESN_TALVIVEXLocation>();
                while (oRs.HasMoreRecords())
                {
                    ESN_TALVIVEXLocation TALVIVEXLocations = new ESN_TALVIVEXLocation();

                    TALVIVEXLocations.CustomerNumber = oRs.NZFieldValueString("CustomerNumber");
                    TALVIVEXLocations.CustomerName = oRs.NZFieldValueString("CustomerName");
                    TALVIVEXLocations.Address = oRs.NZFieldValueString("Address");
                    TALVIVEXLocations.City = oRs.NZFieldValueString("City");
                    TALVIVEXLocations.State = oRs.NZFieldValueString("State");
                    TALVIVEXLocations.Zip = oRs.NZFieldValueString("Zip");

                    lstLocations.Add(TALVIVEXLocations);
                    oRs.MoveNext();
                }
                Connection.CloseResults(oRs);
                return lstLocations;
            }
            else
            {
                Connection.CloseResults(oRs);
                return null;
            }

        }

        /// <summary>
        /// Gets the list of customers (ESN_DRABENEXCustomerList)
        /// </summary>
        /// <returns>List of ESN_DRABENEXCustomerList</returns>	
        public static List<ESN_DRABENEXCustomerList> GetCustomerList()
        {
          // Lists customers whose LastUpdate lies between SqlDateTime.MinValue and the current
          // local time. Since the lower bound is the earliest value SqlDateTime supports, the
          // filter in practice drops only rows whose LastUpdate is null (BETWEEN is not true for
          // null) or later than now.
          List<ESN_DRABENEXCustomerList> lstCustomerList = new List<ESN_DRABENEXCustomerList>();
          SQLString sqlCustList = new SQLString();
          sqlCustList.Append(@" SELECT CustomerID, CustomerNumber, 
                            CustomerName, 
                            Active 
                         FROM ARCustomers 
                         WHERE LastUpdate BETWEEN [@StartTime] AND [@EndTime]");
          // SqlDateTime.MinValue.Value gives a DateTime that a SQL Server datetime parameter
          // accepts, which DateTime.MinValue would not.
          sqlCustList.addDateTime("@StartTime", SqlDateTime.MinValue.Value);
          // The upper bound is fixed once, when the statement is built, not when each row is read.
          sqlCustList.addDateTime("@EndTime", DateTime.Now);
          Results oRs;
          if (Connection.ExecuteSQLStringWithRs(sqlCustList, out oRs))
          {
            while (oRs.HasMoreRecords())
            {
              // Inactive customers are included in the list, and their Active column is carried
              // over as IsActive.
              var customerList = new ESN_DRABENEXCustomerList() 
              {
                  CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),
                  CustomerName = oRs.NZFieldValueString("CustomerName"),
                  IsActive = oRs.NZFieldValueBool("Active"),
              };

              lstCustomerList.Add(customerList);
              oRs.MoveNext();
            }
          }
          Connection.CloseResults(oRs);
          return lstCustomerList;
        }


        /// <summary>
        /// Maps rows from ESN_DRABENEX_GetMeterDueCustomerList into number, name and active flag.
        /// The procedure is called with no parameters. It returns null when the procedure fails and
        /// a possibly empty list otherwise.
        /// </summary>
        public static List<ESN_DRABENEXCustomerList> GetMeterDueCustomerList(bool bOnlyWithMetersDue)
        {
            Command cmd = new Command();
            cmd.SetProcedure("ESN_DRABENEX_GetMeterDueCustomerList");
            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                List<ESN_DRABENEXCustomerList> lstCustomers = new List<ESN_DRABENEXCustomerList>();
                while (oRs.HasMoreRecords())
                {
                    ESN_DRABENEXCustomerList DRABENEXCustomer = new ESN_DRABENEXCustomerList();

                    DRABENEXCustomer.CustomerNumber = oRs.NZFieldValueString("CustomerNumber");
                    DRABENEXCustomer.CustomerName = oRs.NZFieldValueString("CustomerName");
                    DRABENEXCustomer.IsActive = oRs.NZFieldValueBool("Active");

                    lstCustomers.Add(DRABENEXCustomer);
                    oRs.MoveNext();
                }
                Connection.CloseResults(oRs);
                return lstCustomers;
            }
            else
            {
                Connection.CloseResults(oRs);
                return null;
            }

        }


        /// <summary>
        /// Same mapping as GetMeterDueCustomerList, but against
        /// ESN_DRABENEX_GetNewEquipmentCustomers. Here the list is created up front, so a failed
        /// call returns an empty list rather than null.
        /// </summary>
        public static List<ESN_DRABENEXCustomerList> GetNewEquipmentCustomerList()
        {
            List<ESN_DRABENEXCustomerList> lstCustomerList = new List<ESN_DRABENEXCustomerList>();
            
            Command cmd = new Command();
            cmd.SetProcedure("ESN_DRABENEX_GetNewEquipmentCustomers");
            Results oRs;
            if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
            {
                while (oRs.HasMoreRecords())
                {
                    ESN_DRABENEXCustomerList customerList = new ESN_DRABENEXCustomerList
                    {
                        CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),
                        CustomerName = oRs.NZFieldValueString("CustomerName"),
                        IsActive = oRs.NZFieldValueBool("Active")
                    };
                    lstCustomerList.Add(customerList);
                    oRs.MoveNext();
                }
                Connection.CloseResults(oRs);
            }
            Connection.CloseResults(oRs);
            return lstCustomerList;
        }

      /// <summary>
      /// Loads a customer's custom properties as name and value pairs, joining
      /// ARCustomerCustomProperties to ShAttributes to get each attribute name. Any exception is
      /// rethrown as a new Exception whose message begins with the method name.
      /// </summary>
      public static List<QuaroVik.Models.ESN_CustomProperty> LoadCustomerCustomProperties(int customerID)
      {
        try
        {
          SQLString sqlstr = new SQLString();
          // The aliases [Name] and [Value] are the column names read in the loop below, so
          // renaming either alias means changing those reads as well.
          sqlstr.Append("SELECT AttributeName [Name], TextVal[Value]  FROM ARCustomers c " +
                             " INNER JOIN ARCustomerCustomProperties cc ON cc.CustomerID = c.CustomerID " +
                             " INNER JOIN ShAttributes sha ON sha.ShAttributeID = cc.ShAttributeID " +
                             " WHERE c.CustomerID = [@CustomerID] ");
          sqlstr.addInt("@CustomerID", customerID);

          Results oRS;
          List<QuaroVik.Models.ESN_CustomProperty> customProperties = new List<QuaroVik.Models.ESN_CustomProperty>();
          if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS)))
          {
            while (oRS.HasMoreRecords())
            {
              QuaroVik.Models.ESN_CustomProperty customProperty = new QuaroVik.Models.ESN_CustomProperty();
              customProperty.Name = oRS.FieldValueString("Name");
              // Value goes through FieldValue(...).ToString(), so TextVal is stored as the string
              // form of whatever object Results returns for it.
              customProperty.Value = oRS.FieldValue("Value").ToString();

              customProperties.Add(customProperty);
              oRS.MoveNext();
            }
          }
          Connection.CloseResults(oRS);
          return customProperties;
        }
        catch (Exception ex)
        {
          throw new Exception("CustomerUtils.LoadCustomerCustomProperties, " + ex.Message);
        }
      }

      /// <summary>
      /// Upserts each property for one customer inside one named transaction. Either every write
      /// commits, or on any exception the transaction is rolled back and the exception rethrown. A
      /// null or empty list returns before any transaction begins.
      /// </summary>
      public static void SaveCustomerCustomProperties(int customerID,
             List<QuaroVik.Models.ESN_CustomProperty> customProperties, string userName)
      {
        if (customProperties == null || customProperties.Count == 0)
          return;

        try
        {
          // The same transaction name is passed to CommitTrans and RollbackTrans below, so all
          // three must stay in step.
          Connection.BeginTrans("SaveCustomerCustomProperties");
          foreach (QuaroVik.Models.ESN_CustomProperty customProperty in customProperties)
          {
            // A new SQLStatement per property keeps one property's values and WHERE clause from
            // carrying over into the next.
            SQLStatement sqlCustomProperty = new SQLStatement("ARCustomerCustomProperties");
            // Value is trimmed before it is stored. A null Value throws here, which rolls back
            // every write made so far in this call.
            sqlCustomProperty.addString("TextVal", customProperty.Value.Trim());
            int attributeID = 0;
            // A property without a positive ID is resolved by name. For example, if Name matches
            // attribute 12 and the customer already has property row 40 for it, ID becomes 40 and
            // that row is updated. If there is no such row, ID becomes 0 and a new row is
            // inserted.
            if(customProperty.ID <= 0)
            {
              //search AttributeID that matches Name
              attributeID = Utils.getIDFromNumber("SHAttributes", "SHAttributeID", "AttributeName", customProperty.Name);
              // An unknown attribute name is skipped, and the rest of the list is still saved.
              if (attributeID == 0)
                continue;

              //get customerproperty id if exists for given customer and attribute id
              customProperty.ID = CustomPropertyExistsForCustomer(customerID, attributeID); 
            }
                                
            // Update path. The ID assigned above is written onto the caller's own list item. A
            // property passed in with a positive ID skips the name lookup and is updated by that
            // ID alone.
            if(customProperty.ID > 0)
            {
              sqlCustomProperty.Where.Append("CustomerCustomPropertyId=[@CustomerCustomPropertyId]");
              sqlCustomProperty.Where.addInt("@CustomerCustomPropertyId",customProperty.ID  );              
              Connection.ExecuteStatement(sqlCustomProperty,SQLStatement.StatementType.UPDATE);
            }
            else //insert new value
            {
              // attributeID is set only on the name-lookup path. That is the only way to reach the
              // insert branch, because an incoming positive ID goes to the update branch.
              sqlCustomProperty.addInt("SHAttributeId",attributeID);
              sqlCustomProperty.addInt("CustomerId",customerID);
              // CreatorId is filled with the userName string.
              sqlCustomProperty.addString("CreatorId", userName);
              Connection.ExecuteStatement(sqlCustomProperty,SQLStatement.StatementType.INSERT);
            }
                                            
          }

          // The commit happens only after every property in the list has been processed or
          // skipped.
          Connection.CommitTrans("SaveCustomerCustomProperties");
        }
        catch (Exception ex)
        {
          // Rolling back undoes every update and insert made in this call before the exception
          // propagates.
          Connection.RollbackTrans("SaveCustomerCustomProperties");
          throw ex;
        }

      }


      /// <summary>
      /// Returns the CustomerCustomPropertyID for the customer and attribute pair, or 0 when none
      /// is found or the query fails. SaveCustomerCustomProperties relies on that 0 to choose
      /// insert over update.
      /// </summary>
      public static int CustomPropertyExistsForCustomer(int customerID, int attributeID)
      {
        int id = 0;
        SQLString sqlstr = new SQLString();
        sqlstr.Append("SELECT CustomerCustomPropertyID FROM ARCustomerCustomProperties WHERE CustomerID = [@CustomerID] and SHAttributeId = [@AttributeID]");
        sqlstr.addInt("@CustomerID", customerID);
        sqlstr.addInt("@AttributeID", attributeID);
        Results oRS;
        // Because of the &&, the column is read only after a successful execution, and only a
        // positive value is copied into id.
        if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS) && oRS.FieldValueInt("CustomerCustomPropertyID") > 0))
        {
          id = oRS.FieldValueInt("CustomerCustomPropertyId");
        }
        Connection.CloseResults(oRS);
        return id;
      }

      /// <summary>
      /// True when an ShAttributes row with this name exists. The LEFT JOIN keeps the attribute row
      /// even when no customer has a value for it, so the answer does not depend on
      /// ARCustomerCustomProperties. Errors are rethrown with the method name prefixed.
      /// </summary>
      public static bool ValidateCustomerCustomProperties(string sKey)
      {
        try
        {
          SQLString sqlstr = new SQLString();

          sqlstr.Append("SELECT sha.ShAttributeID, " +
                        "sha.AttributeName, " +
                        "arrcp.TextVal, " +
                        "arrcp.CustomerID " +
                        "FROM ShAttributes sha LEFT JOIN " +
                        "ARCustomerCustomProperties arrcp ON arrcp.ShAttributeID = sha.ShAttributeID where sha.AttributeName = [@Key]");

          sqlstr.addString("@Key", sKey);
          Results oRS;
          if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS)))
          {
            bool bReturn = oRS.HasMoreRecords();
            Connection.CloseResults(oRS);
            return bReturn;
          }
          else
          {
            Connection.CloseResults(oRS);
            return false;
          }
        }
        catch (Exception ex)
        {
          throw new Exception("CustomerUtils.ValidateCustomerCustomProperties, " + ex.Message);
        }
      }

      /// <summary>
      /// True when the user id belongs to an active agent that also has an active ARSalesReps row.
      /// AgentId stays 0 when the query fails, which yields false.
      /// </summary>
      public static bool HasSalesRepPosition(string userid)
      {
        Int32 AgentId = 0;
        Results oRS;
        SQLString sqlstr = new SQLString("SELECT a.AgentID, a.IsManager FROM SHAgents a INNER JOIN ARSalesReps s ON a.AgentID = s.SalesRepID WHERE a.UserID = [@UserID] and a.active = 1 and s.active = 1");
        sqlstr.addString("@UserID", userid);
        if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRS)))
        {
          AgentId = oRS.FieldValueInt("AgentID");
        }
        Connection.CloseResults(oRS);
        return (AgentId > 0);
      }

      /// <summary>
      /// Gets the customer locations for a given contact
      /// </summary>
      /// <param name="contactId">The ID identifying the contact</param>
      /// <returns>List of contact locations</returns>		
      public static List<ESN_ContactLocation> GetContactLocations(int contactId)
      {
        // Maps every location row the procedure returns for the contact, including the bill-to
        // customer number and the Master and Inherited flags. The list is empty on failure or when
        // there are no rows.
        List<ESN_ContactLocation> lstContactLocations = new List<ESN_ContactLocation>();
        Command cmd = new Command();
        cmd.SetProcedure("_esn.ESN_GetContactLocationList");
        cmd.AddID("@vi_ContactID", contactId);
        Results oRs;
        if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
        {
          while (oRs.HasMoreRecords())
          {
            ESN_ContactLocation locationList = new ESN_ContactLocation
            {
              ContactID = oRs.NZFieldValueID("ContactID"),
              ContactNumber = oRs.NZFieldValueString("ContactNumber"),
              CustomerID = oRs.NZFieldValueID("CustomerID"),
              CustomerNumber = oRs.NZFieldValueString("CustomerNumber"),
              CustomerName = oRs.NZFieldValueString("CustomerName"),
              Address = oRs.NZFieldValueString("Address"),
              City = oRs.NZFieldValueString("City"),
              State = oRs.NZFieldValueString("State"),
              Zip = oRs.NZFieldValueString("Zip"),
              BillToCustomerNumber = oRs.NZFieldValueString("BillToCustomerNumber"),
              Master = oRs.NZFieldValueBool("Master"),
              Inherited = oRs.NZFieldValueBool("Inherited")
            };

            lstContactLocations.Add(locationList);
            oRs.MoveNext();
          }
        }
        Connection.CloseResults(oRs);
        return lstContactLocations;
      }

      /// <summary>
      /// Gets the customer contact web rights
      /// </summary>
      /// <param name="customerId">The ID identifying the customer</param>
      /// <param name="contactId">The ID identifying the contact</param>
      /// <returns>Customer Contact Web Rights</returns>		
      public static ESN_CustomerContactWebRights GetCustomerContactWebRights(int customerId, int contactId)
      {
        Command cmd = new Command();
        // Starts with an empty rights object, so a failed call returns that default object rather
        // than null.
        ESN_CustomerContactWebRights customerContactWebRights = new ESN_CustomerContactWebRights();
        cmd.SetProcedure("_esn.ESN_GetCustomerContactWebRights");
        cmd.AddID("@vi_CustomerID", customerId);
        cmd.AddID("@vi_ContactID", contactId);
        // IsMasterMode is passed as false on every call from here.
        cmd.AddBool("@vb_IsMasterMode", false);
        Results oRs;
        if ((Connection.ExecuteCommandWithRs(cmd, out oRs)))
        {
          // Only the first row is mapped into the rights object.
          oRs.MoveFirst();
          customerContactWebRights = new ESN_CustomerContactWebRights
          {
            WebFeatures = oRs.NZFieldValueInt("WebFeatures"),
            Equipment = oRs.NZFieldValueBool("Equipment"),
            SalesOrders = oRs.NZFieldValueBool("SalesOrders"),
            ServiceCalls = oRs.NZFieldValueBool("ServiceCalls"),
            MeterEntry = oRs.NZFieldValueBool("MeterEntry"),
            AccountHistory = oRs.NZFieldValueBool("AccountHistory"),
            ServiceHistory = oRs.NZFieldValueBool("ServiceHistory"),
            OrderByCategory = oRs.NZFieldValueBool("OrderByCategory"),
            UserManagement = oRs.NZFieldValueBool("UserManagement"),
            PropagateToLocations = oRs.NZFieldValueBool("PropagateToLocations")
          };
        }
        Connection.CloseResults(oRs);
        return customerContactWebRights;
      }

      /// <summary>
      /// Gets a specified customer
      /// </summary>
      /// <param name="customerNumber">The customer number identifying the customer</param>
      /// <returns>Customer Detail Ext</returns>		
      public static ESN_CustomerDetailExt GetCustomerDetailExt(string customerNumber)
      {
        // The main query fills the scalar fields of one active customer from ARCustomers and
        // left-joined lookup tables. The LEFT JOINs let a customer with no bill-to, tax code, ship
        // method, SLA, sales rep or technician still return a row, with nulls in those columns.
        SQLString sqlstr = new SQLString(@"SELECT 
						arc.CustomerNumber, 
						arc.CustomerName, 
						arc.Address, arc.City, 
						arc.State,
						arc.Zip, 
						arc.Country,
						arc.Phone1, 
						arc.Fax,
						arc.Attn, 
						arc.Email, 
						arc.WebSite,
						billTo.CustomerNumber [BillToCustomerNumber],
						arct.CustomerType,
						arct.Description [CustomerTypeDescription],
						arc.CreditLimit, 
						arc.EIN,
						shtc.TaxCode, 
						shtc.Description [TaxCodeDescription],
						arc.Taxable,
						arc.TaxNumber,
						shsm.ShipMethod [ShipMethodCode],
						shsm.Description [ShipMethodDescription],
						arpl.PriceLevel [PriceLevelCode], 
						arpl.Description [PriceLevelDescription],
						scsa.SLACode, 
						scsa.Description [SLADescription],
						shohc.OnHoldCode,
						shohc.Description [OnHoldDescription],
						arc.Active,
						sales_rep.AgentNumber [SalesRepNumber],
						sales_rep.PrefFullName [SalesRepName],
						sales_rep.Email [SalesRepEmail],
						technician.AgentNumber [TechnicianNumber],
						technician.PrefFullName [TechnicianName],
						technician.Email [TechnicianEmail]
						FROM ARCustomers arc
						LEFT JOIN ARCustomers billTo ON billTo.CustomerID = arc.billToID
						LEFT JOIN ARCustomerTypes arct ON arc.CustomerTypeID = arct.CustomerTypeID   
						LEFT JOIN ShTaxCodes shtc ON arc.TaxCodeID= shtc.TaxCodeID  
						LEFT JOIN ShShipMethods shsm ON arc.ShipMethodID= shsm.ShipMethodID 
						LEFT JOIN ARPriceLevels arpl ON arc.PriceLevelID= arpl.PriceLevelID
						LEFT JOIN SCSLACodes scsa ON arc.SLACodeID= scsa.SLACodeID
						LEFT JOIN ShOnHoldCodes shohc ON arc.OnHoldCodeID= shohc.OnHoldCodeID
						LEFT JOIN ShAgents sales_rep ON sales_rep.AgentID= arc.SalesRepID
						LEFT JOIN ShAgents technician ON technician.AgentID= arc.TechnicianID
						WHERE arc.CustomerNumber=[@CustomerNumber] AND arc.Active = 1");
        sqlstr.addString("@CustomerNumber", customerNumber);
        // The object is created before execution, so a failed query returns an empty detail rather
        // than null.
        ESN_CustomerDetailExt customer = new ESN_CustomerDetailExt();

        Results oRs;
        if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRs)))
        {
          customer.Number = oRs.FieldValueString("CustomerNumber");
          customer.Name = oRs.NZFieldValueString("CustomerName");
          customer.Address = oRs.NZFieldValueString("Address");
          customer.City = oRs.NZFieldValueString("City");
          customer.Zip = oRs.NZFieldValueString("Zip");
          customer.Country = oRs.NZFieldValueString("Country");
          customer.Phone = oRs.NZFieldValueString("Phone1");
          customer.Fax = oRs.NZFieldValueString("Fax");
          customer.Attention = oRs.NZFieldValueString("Attn");
          customer.Email = oRs.NZFieldValueString("Email");
          customer.Website = oRs.NZFieldValueString("WebSite");
          customer.BillToCustomerNumber = oRs.NZFieldValueString("BillToCustomerNumber");
          customer.CustomerTypeCode = oRs.NZFieldValueString("CustomerType");
          customer.CustomerTypeDescription = oRs.NZFieldValueString("CustomerTypeDescription");
          customer.CreditLimit = oRs.NZFieldValueDouble("CreditLimit");
          customer.EIN = oRs.NZFieldValueString("EIN");
          customer.TaxCode = oRs.NZFieldValueString("TaxCode");
          customer.TaxCodeDescription = oRs.NZFieldValueString("TaxCodeDescription");
          customer.TaxNumber = oRs.NZFieldValueString("TaxNumber");
          customer.ShipMethodCode = oRs.NZFieldValueString("ShipMethodCode");
          customer.ShipMethodDescription = oRs.NZFieldValueString("ShipMethodDescription");
          customer.PriceLevelCode = oRs.NZFieldValueString("PriceLevelCode");
          customer.PriceLevelDescription = oRs.NZFieldValueString("PriceLevelDescription");
          customer.SLACode = oRs.NZFieldValueString("SLACode");
          customer.SLADescription = oRs.NZFieldValueString("SLADescription");
          customer.OnHoldCode = oRs.NZFieldValueString("OnHoldCode");
          customer.OnHoldDescription = oRs.NZFieldValueString("OnHoldDescription");
          customer.IsActive = oRs.FieldValueBool("Active");
          customer.SalesRepNumber = oRs.NZFieldValueString("SalesRepNumber");
          customer.SalesRepName = oRs.NZFieldValueString("SalesRepName");
          customer.SalesRepEmail = oRs.NZFieldValueString("SalesRepEmail");
          customer.TechnicianNumber = oRs.NZFieldValueString("TechnicianNumber");
          customer.TechnicianName = oRs.NZFieldValueString("TechnicianName");
          customer.TechnicianEmail = oRs.NZFieldValueString("TechnicianEmail");
          customer.State = oRs.NZFieldValueString("State");
          bool bTaxable = oRs.FieldValueBool("Taxable");
          // TaxExempt is the inverse of Taxable, as a Y/N string: Taxable true gives N, and
          // Taxable false gives Y.
          customer.TaxExempt = bTaxable ? "N" : "Y";
          // Reset lets the same SQLString carry the contact query, and @CustomerNumber is bound
          // again after it.
          sqlstr.Reset();
          // The ContactID IS NOT NULL filter is needed because the LEFT JOINs would otherwise
          // return one row of null contact fields for a customer with no contacts.
          sqlstr.Append(@"SELECT 
							cmc.ContactNumber, 
							cmc.PrefFullName 
							FROM ARCustomers arc
							LEFT JOIN ARCustomerContact arcc ON arc.CustomerID = arcc.CustomerID
							LEFT JOIN CMContacts cmc ON arcc.ContactID = cmc.ContactID 
							WHERE arc.CustomerNumber=[@CustomerNumber] AND arc.Active = 1 AND cmc.ContactID IS NOT NULL");
          sqlstr.addString("@CustomerNumber", customerNumber);
          // The first result set is closed before oRs is reused. This second result set is
          // closed at the end.
          Connection.CloseResults(oRs);
          // If this second query fails, the detail is still returned, with its contact list left
          // as it was.
          if ((Connection.ExecuteSQLStringWithRs(sqlstr, out oRs)))
          {
            while (oRs.HasMoreRecords())
            {
              ESN_CustomerContacts contact = new ESN_CustomerContacts();
              contact.ContactNumber = oRs.NZFieldValueString("ContactNumber");
              contact.ContactName = oRs.NZFieldValueString("PrefFullName");
              customer.Contact.Add(contact);
              oRs.MoveNext();
            }
          }

        }
        // Closes whichever result set oRs holds last: the contact query's after a successful first
        // query, or the first query's after a failed one.
        Connection.CloseResults(oRs);
        return customer;
      }


      /// <summary>
      /// Retrieves the Jobs matching the specified criteria
      /// </summary>
      /// <param name="filters">The filters to apply to the search</param>
      /// <returns>List of Jobs</returns>		
      public static List<ESN_Job> GetJobs(JobFilters filters)
      {
        // Runs _esn.ESN_GetJobs as an EXEC statement and maps each returned row into an ESN_Job.
        // An empty list comes back on failure or when there are no rows.
        List<ESN_Job> jobList = new List<ESN_Job>();
        SQLString str = new SQLString();
        // Each named procedure argument is paired with a [@...] placeholder. The comma-and-space
        // at each line end separates the arguments, and the last line has none.
        str.Append("EXEC _esn.ESN_GetJobs ");
        str.Append("@vs_CustomerNumber = [@CustomerNumber], ");
        str.Append("@vs_BillToNumber = [@BillToNumber], ");
        str.Append("@vs_JobNumber =  [@JobNumber], ");
        str.Append("@vs_PONumber =  [@PONumber], ");
        str.Append("@vs_Description =  [@Description], ");
        str.Append("@vd_CreateDate =  [@CreateDate], ");
        str.Append("@vd_LastUpdate =  [@LastUpdate], ");
        str.Append("@vd_ReqDate =  [@ReqDate], ");
        str.Append("@vd_OpenDate =  [@OpenDate], ");
        str.Append("@vd_CloseDate =  [@CloseDate], ");
        str.Append("@vd_EstOpenDate =  [@EstOpenDate], ");
        str.Append("@vd_EstCloseDate =  [@EstCloseDate], ");
        str.Append("@vs_Active = [@Active]");

        // Every filter is bound with addString, including the dates and the active flag.
        str.addString("@CustomerNumber", filters.CustomerNumber);
        str.addString("@BillToNumber", filters.BillToNumber);
        str.addString("@JobNumber", filters.JobNumber);
        str.addString("@PONumber", filters.PONumber);
        str.addString("@Description", filters.Description);
        str.addString("@CreateDate", filters.CreateDate);
        str.addString("@LastUpdate", filters.LastUpdate);
        // The filter's DueByDate feeds the @vd_ReqDate argument, while the result's DueByDate
        // column fills the job's DueByDate.
        str.addString("@ReqDate", filters.DueByDate);
        str.addString("@OpenDate", filters.OpenDate);
        str.addString("@CloseDate", filters.CloseDate);
        str.addString("@EstOpenDate", filters.EstOpenDate);
        str.addString("@EstCloseDate", filters.EstCloseDate);
        str.addString("@Active", filters.Active);

        Results results;
        if (Connection.ExecuteSQLStringWithRs(str, out results))
        {
          while (results.HasMoreRecords())
          {
            // Every date column passes through Utils.SetDateTimeToNullIfDateTimeMin before it is
            // stored on the job. Customer and BillTo are each built as a RelatedEntity from their
            // ID, number and name columns.
            var job = new ESN_Job
            {
              JobID = results.NZFieldValueID("JobId"),
              JobNumber = results.NZFieldValueString("JobNumber"),
              Description = results.NZFieldValueString("Description"),
              PONumber = results.NZFieldValueString("PONumber"),
              DueByDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("DueByDate")),
              EstOpenDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("EstOpenDate")),
              EstCloseDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("EstCloseDate")),
              OpenDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("OpenDate")),
              CloseDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("CloseDate")),
              Customer = new RelatedEntity()
              {
                id = results.NZFieldValueID("CustomerID"),
                Code = results.NZFieldValueString("CustomerNumber"),
                Description = results.NZFieldValueString("CustomerName")
              },
              BillTo = new RelatedEntity()
              {
                id = results.NZFieldValueID("BillToCustomerID"),
                Code = results.NZFieldValueString("BillToCustomerNumber"),
                Description = results.NZFieldValueString("BillToCustomerName")
              },
              Active = results.NZFieldValueBool("Active"),
              CreateDate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("CreateDate")),
              LastUpdate = Utils.SetDateTimeToNullIfDateTimeMin(results.NZFieldValueDateTime("LastUpdate"))
            };

            jobList.Add(job);
            results.MoveNext();
          }
        }

        // Closed on both paths before returning.
        Connection.CloseResults(results);
        return jobList;
      }

    }
}
