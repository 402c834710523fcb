/*
 * Creates, updates and reads customer records, along with the name/value custom properties kept in
 * ARCustomerCustomProperties and the customer lists used for FMA work. Adding runs the
 * WS_ARCustomers_Insert procedure inside a named transaction, writes the new ID and number back
 * into the caller's pipCustomerData, and then hands that object to the same save pass that updates
 * use. The save pass loads the stored row into a CoARCustomer and overwrites only the fields the
 * caller flagged Valid. Reads share one SELECT statement and one row mapper, pipFillCustomerData,
 * which also loads each customer's custom properties. Apart from an empty constructor, all members
 * are static and work through the shared Connection and the pipUtils code-to-ID lookups, closing
 * each result set after reading it.
 */
using System;
using DG.DB;
using System.Data.SqlClient;
using System.Collections;
using SolmeNo.PIPTypes;
using SolmeNo.Resources;
using DG.DB.Utils;
using DG.EA.BL;

namespace SolmeNo
{
    public class pipCustomerUtils
    {
        #region Static Class Contructor
        /// <summary>
        /// Has an empty body because the class keeps no instance state; an instance gives access to
        /// nothing the static methods do not already offer.
        /// </summary>
        public pipCustomerUtils()
        {
        }
        #endregion // Static Class Contructor

        #region (Public) Static Methods

        //
        // Static methods...
        //

        /// <summary>
        /// Placeholder for setting up the customer custom properties. Currently
        /// performs no database work and always returns true.
        /// </summary>
        /// <returns></returns>
        public static bool pipAddCustomerCustomProperties()
        {
            pipCustomProperty CustomProperty = new pipCustomProperty();
            CoARCustomer customer = new CoARCustomer();
            return true;
        }

        /// <summary>
        /// Create a new customer. Since we have no Constructor for the eaCustomer,
        /// this is our only method to add a customer
        /// </summary>
        /// <param name="Customer"></param>
        public static eaCodeType pipAddCustomer(string userID, pipCustomerData Customer)
        {
            //
            // The second pass is not WS so we can call this validation function multiple
            // times against different calls - pip07 work
            //


            // Is there anything that should prevent us from going down this road??
            // Add other validation/lookups in as we need them - PIP07
            try
            {
                // A customer name is the only field rejected when missing. Every optional text
                // field below is sent as an empty string when not valid, and the exception thrown
                // here reaches the caller through the catch block.
                if (!Customer.CustomerName.Valid)
                {
                    throw new Exception("Customer name is a required field you must supply to add a customer.");
                }

                // For the bill-to customer, a known code is resolved to its ID, and failing that a
                // known ID is resolved to its number, so the insert can pass BillToNumber.ID
                // whichever half the caller supplied.
                if (Customer.BillToNumber.Code.Valid)
                {
                    pipUtils.ensureCustomerID(ref Customer.BillToNumber);
                }
                else if (Customer.BillToNumber.ID.Valid)
                {
                    pipUtils.ensureCustomerNumber(ref Customer.BillToNumber);
                }
                // Tax, ship method, term and on-hold codes are resolved only when a code was
                // given; the procedure receives the ID halves of these fields.
                if (Customer.TaxCode.Code.Valid)
                {

                    pipUtils.ensureTaxCodeID(ref Customer.TaxCode);
                }
                if (Customer.ShipMethodCode.Code.Valid)
                {
                    pipUtils.ensureShipCodeID(ref Customer.ShipMethodCode);
                }
                if (Customer.TermCode.Code.Valid)
                {
                    pipUtils.ensureTermID(ref Customer.TermCode);
                }
                if (Customer.OnHoldCode.Code.Valid)
                {

                    pipUtils.ensureOnHoldCodeID(ref Customer.OnHoldCode);
                }
                // A branch code is resolved to the branch ID that feeds @vi_BranchID below.
                if (Customer.BranchNumber.Code.Valid)
                {

                    pipUtils.ensureGLBranch(ref Customer.BranchNumber);
                }
                else if (Customer.BranchNumber.ID.Valid)
                {
                    pipUtils.ensureCustomerNumber(ref Customer.BranchNumber);

                }

                // The transaction covers the insert procedure and the number lookup, and it is
                // committed before the save pass runs.
                Connection.BeginTrans("WS_Customer.addCustomer");

                Command cmd = new Command();
                // The new customer ID comes back through this output parameter, which is passed in
                // as 0 and read with ParameterInt after the procedure has run.
                cmd.AddInt("@ri_CustomerID", 0, Command.ParameterDirection.Output);
                cmd.AddString("@vs_CustomerNumber", Customer.CustomerNumber.Code.Value);
                cmd.AddString("@vs_CustomerName", Customer.CustomerName.Value);
                cmd.AddString("@vs_Attn", (Customer.Attn.Valid ? Customer.Attn.Value : ""));
                cmd.AddString("@vs_Address", (Customer.Address.Valid ? Customer.Address.Value : ""));
                cmd.AddString("@vs_City", (Customer.City.Valid ? Customer.City.Value : ""));
                cmd.AddString("@vs_State", (Customer.State.Valid ? Customer.State.Value : ""));
                cmd.AddString("@vs_Zip", (Customer.Zip.Valid ? Customer.Zip.Value : ""));
                cmd.AddString("@vs_Country", (Customer.Country.Valid ? Customer.Country.Value : ""));
                cmd.AddString("@vs_Phone1", (Customer.Phone1.Valid ? Customer.Phone1.Value : ""));
                cmd.AddString("@vs_Phone2", (Customer.Phone2.Valid ? Customer.Phone2.Value : ""));
                cmd.AddString("@vs_Fax", (Customer.Fax.Valid ? Customer.Fax.Value : ""));
                cmd.AddString("@vs_Email", (Customer.Email.Valid ? Customer.Email.Value : ""));
                cmd.AddString("@vs_Website", (Customer.WebSite.Valid ? Customer.WebSite.Value : ""));
                // The optional foreign keys use AddZNInt. Tax code, bill-to and ship method pass
                // their ID values as they stand, while sales rep, tested on the whole code's Valid
                // flag, and term, tested on its ID, pass Basic.IDNull when not valid.
                cmd.AddZNInt("@vi_TaxCodeID", Customer.TaxCode.ID.Value);
                cmd.AddZNInt("@vi_BillToCustomerID", Customer.BillToNumber.ID.Value);
                cmd.AddZNInt("@vi_ShipMethodID", Customer.ShipMethodCode.ID.Value);
                cmd.AddBool("@vb_Prospect", Customer.Prospect.Valid ? Customer.Prospect.Value : false);
                cmd.AddString("@vs_Remarks", (Customer.Remarks.Valid ? Customer.Remarks.Value : ""));
                cmd.AddZNInt("@vi_SalesRepID", (Customer.SalesRep.Valid ? Customer.SalesRep.ID.Value : Basic.IDNull));
                cmd.AddZNInt("@vi_TermID", (Customer.TermCode.ID.Valid ? Customer.TermCode.ID.Value : Basic.IDNull));
                cmd.AddString("@vs_CreatorID", userID);
                cmd.AddString("@vs_EIN", "");
                // The branch falls back to 1 when no valid branch ID was resolved, and the on-hold
                // code falls back to 0. Parent customer, price level, credit limit, finance
                // charges, EIN, tax number and blanket PO are always sent as zero, false or empty
                // on insert.
                cmd.AddInt("@vi_BranchID", (Customer.BranchNumber.ID.Valid ? Customer.BranchNumber.ID.Value : 1));
                cmd.AddZNInt("@vi_ParentCustomerID", 0);
                cmd.AddZNInt("@vi_PriceLevelID", 0);
                cmd.AddZNInt("@vi_OnHoldCodeID", (Customer.OnHoldCode.ID.Valid ? Customer.OnHoldCode.ID.Value : 0));
                cmd.AddDouble("@vm_CreditLimit", 0.0);
                cmd.AddBool("@vb_DoFinCharges", false);
                cmd.AddString("@vs_TaxNumber", "");
                cmd.AddString("@vs_BlanketPO", "");

                // Parameters are bound by name, so each name above must match a parameter of
                // WS_ARCustomers_Insert.
                cmd.SetProcedure("WS_ARCustomers_Insert");

                Connection.ExecuteCommand(cmd);

                // The result pairs the new ID from the output parameter with the number read from
                // @vs_CustomerNumber, and ensureCustomerNumber then completes the number from the
                // ID.
                eaCodeType t = new eaCodeType();
                t.ID = cmd.ParameterInt("@ri_CustomerID");
                // Trimming number from DB
                t.Code = cmd.ParameterString("@vs_CustomerNumber");

                // Make sure we have it all
                pipUtils.ensureCustomerNumber(ref t);

                // The insert is committed here, before the save pass fills in the remaining
                // fields.
                Connection.CommitTrans("WS_Customer.addCustomer");
                // Writing the resolved code back into Customer lets the save pass find the new
                // row, because pipSaveCustomerInternal resolves CustomerNumber to an ID and does
                // nothing unless it is valid. That pass writes the fields the insert procedure has
                // no parameter for, such as Active, County, RequirePONum, Taxable, the contacts,
                // the parent location and the custom properties.
                Customer.CustomerNumber = t;

                // Now with the ID, we can just call SAVE, as it will do the UPDATE - we don't
                // want to repeat code in an attempt to DRY things up
                pipSaveCustomerInternal(userID, Customer);

                // Returns t rather than the save pass's return value; both name the same customer
                // because Customer.CustomerNumber was set to t.
                return t;
            }
            catch (Exception e)
            {
                Connection.RollbackTrans("WS_Customer.addCustomer");
                throw e;
            }
        }

        /// <summary>
        /// Save/Update a customer, based on the state of the Customer object passed in.
        /// The eaCodeType (Customer) is returned for convenience, and it it the only
        /// Object of relevance on return.
        /// </summary>
        /// <param name="Customer"></param>
        /// <returns></returns>
        public static eaCodeType pipSaveCustomer(string userID, pipCustomerData Customer)
        {
            //
            // The second pass is not WS so we can call this validation function multiple
            // times against different calls - pip07 work
            //


            // Is there anything that should prevent us from going down this road??
            // Add other validation/lookups in as we need them - PIP07
            try
            {
                // Delegates entirely to pipSaveCustomerInternal with no validation first, so only
                // the fields whose Valid flag is set are changed.
                pipSaveCustomerInternal(userID, Customer);

                // The returned code is the Customer's own CustomerNumber, which
                // pipSaveCustomerInternal has resolved to its ID by ref.
                return Customer.CustomerNumber;
            }
            catch (Exception e)
            {
                Connection.RollbackTrans("WS_Customer.saveCustomer");
                throw e;
            }
        }

        /// <summary>
        /// The function just takes in eaCustomer and tries to apply what values are
        /// in the Structure/object to the database - it is a Save with NO VALIDATION
        /// </summary>
        /// <param name="Customer"></param>
        /// <returns></returns>
        public static eaCodeType pipSaveCustomerInternal(string userID, pipCustomerData Customer)
        {
            // Works as load, modify and save. The current row is loaded into a CoARCustomer, each
            // field the caller marked Valid overwrites the loaded value, and every other field
            // keeps what the database already holds, so a partly filled pipCustomerData updates
            // only what it carries.
            try
            {
                // Gets the ID we need to work with...
                pipUtils.ensureCustomerID(ref Customer.CustomerNumber);

                CoARCustomer dgCustomer = new CoARCustomer();


                // Pull what is currently in the database, if this is not a new Customer. And
                // if no Attribute is invalidated, we will remain that way.
                if (Customer.CustomerNumber.Valid)//Valid = "Value in database yet"
                {
                    // Loading first is what lets the Valid checks below skip fields, because a
                    // field left unset is saved back with its loaded value rather than a blank.
                    dgCustomer.Load(null, Customer.CustomerNumber.ID.Value);
                    if (Customer.Active.Valid)
                    {
                        dgCustomer.Active = Customer.Active.Value;
                    }
                    if (Customer.Address.Valid)
                    {
                        dgCustomer.Address = Customer.Address.Value;
                    }
                    if (Customer.AllowAutoOnHoldUpdates.Valid)
                    {
                        dgCustomer.AllowAutoOnHoldUpdates = Customer.AllowAutoOnHoldUpdates.Value;
                    }
                    if (Customer.AllowAutoMeterRequests.Valid)
                    {
                        dgCustomer.AllowAutoMeterRequests = Customer.AllowAutoMeterRequests.Value;
                    }
                    // The AR contact, bill-to and parent location are stored as IDs, so their
                    // codes are resolved first, and the stored ID changes only when a code is
                    // given.
                    if (Customer.ARContact.Code.Valid)
                    {
                        pipUtils.ensureContactID(ref Customer.ARContact);
                        dgCustomer.ARContactID = Customer.ARContact.ID.Value;
                    }
                    if (Customer.Attn.Valid)
                    {
                        dgCustomer.Attn = Customer.Attn.Value;
                    }
                    if (Customer.BillToNumber.Code.Valid)
                    {
                        pipUtils.ensureCustomerID(ref Customer.BillToNumber);
                        dgCustomer.BillToID = Customer.BillToNumber.ID.Value;
                    }
                    // The branch is resolved here with ensureGLBranch, as the add path does for a
                    // branch code.
                    if (Customer.BranchNumber.Code.Valid)
                    {
                        pipUtils.ensureGLBranch(ref Customer.BranchNumber);
                        dgCustomer.BranchID = Customer.BranchNumber.ID.Value;
                    }
                    if (Customer.City.Valid)
                    {
                        dgCustomer.City = Customer.City.Value;
                    }
                    if (Customer.Country.Valid)
                    {
                        dgCustomer.Country = Customer.Country.Value;
                    }
                    if (Customer.County.Valid)
                    {
                        dgCustomer.County = Customer.County.Value;
                    }
                    if (Customer.CustomerName.Valid)
                    {
                        dgCustomer.CustomerName = Customer.CustomerName.Value;
                    }
                    // The decision, equipment and meter contacts and the on-hold code are checked
                    // at two levels. The outer Valid says the caller wants to set the field, and a
                    // missing or empty code then clears it to Basic.IDNull. For example, a valid
                    // DecisionContact with Code "" sets DecisionContactID to IDNull, while one
                    // with a non-empty code is resolved and stored.
                    if (Customer.DecisionContact.Valid)
                    {
                        if (Customer.DecisionContact.Code.Valid
                                && Customer.DecisionContact.Code.Value.Length > 0)
                        {
                            pipUtils.ensureContactID(ref Customer.DecisionContact);
                            dgCustomer.DecisionContactID = Customer.DecisionContact.ID.Value;
                        }
                        else
                        {
                            dgCustomer.DecisionContactID = Basic.IDNull;
                        }
                    }
                    if (Customer.Email.Valid)
                    {
                        dgCustomer.Email = Customer.Email.Value;
                    }
                    if (Customer.EquipmentContact.Valid)
                    {
                        if (Customer.EquipmentContact.Code.Valid
                                && Customer.EquipmentContact.Code.Value.Length > 0)
                        {
                            pipUtils.ensureContactID(ref Customer.EquipmentContact);
                            dgCustomer.EquipmentContactID = Customer.EquipmentContact.ID.Value;
                        }
                        else
                        {
                            dgCustomer.EquipmentContactID = Basic.IDNull;
                        }
                    }
                    if (Customer.Fax.Valid)
                    {
                        dgCustomer.Fax = Customer.Fax.Value;
                    }
                    if (Customer.MeterContact.Valid)
                    {
                        if (Customer.MeterContact.Code.Valid
                                && Customer.MeterContact.Code.Value.Length > 0)
                        {
                            pipUtils.ensureContactID(ref Customer.MeterContact);
                            dgCustomer.MeterContactID = Customer.MeterContact.ID.Value;
                        }
                        else
                        {
                            dgCustomer.MeterContactID = Basic.IDNull;
                        }
                    }
                    if (Customer.OnHoldCode.Valid)
                    {
                        if (Customer.OnHoldCode.Code.Valid
                                && Customer.OnHoldCode.Code.Value.Length > 0)
                        {

                            pipUtils.ensureOnHoldCodeID(ref Customer.OnHoldCode);
                            dgCustomer.OnHoldCodeID = Customer.OnHoldCode.ID.Value;
                        }
                        else
                        {
                            dgCustomer.OnHoldCodeID = Basic.IDNull;
                        }
                    }
                    if (Customer.ParentLocationNumber.Code.Valid)
                    {
                        pipUtils.ensureCustomerID(ref Customer.ParentLocationNumber);
                        dgCustomer.LocationID = Customer.ParentLocationNumber.ID.Value;
                    }
                    if (Customer.Phone1.Valid)
                    {
                        dgCustomer.Phone1 = Customer.Phone1.Value;
                    }
                    if (Customer.Phone2.Valid)
                    {
                        dgCustomer.Phone2 = Customer.Phone2.Value;
                    }
                    if (Customer.Prospect.Valid)
                    {
                        dgCustomer.Prospect = Customer.Prospect.Value;
                    }
                    if (Customer.Remarks.Valid)
                    {
                        dgCustomer.Remarks = Customer.Remarks.Value;
                    }
                    if (Customer.RequirePONum.Valid)
                    {
                        dgCustomer.RequirePONum = Customer.RequirePONum.Value;
                    }
                    // A sales rep code that fails to resolve is ignored, so SalesRepID keeps its
                    // loaded value and the save continues.
                    if (Customer.SalesRep.Code.Valid)
                    {
                        try
                        {
                            pipUtils.ensureSalesRepID(ref Customer.SalesRep);
                            dgCustomer.SalesRepID = Customer.SalesRep.ID.Value;
                        }
                        catch (Exception)
                        {
                            //U_XID optional - PIP07
                        }
                    }
                    // The ship method is tested on the whole code's Valid flag rather than on its
                    // Code half, and it is resolved with ensureShipMethodID.
                    if (Customer.ShipMethodCode.Valid)
                    {

                        pipUtils.ensureShipMethodID(ref Customer.ShipMethodCode);
                        dgCustomer.ShipMethodID = Customer.ShipMethodCode.ID.Value;
                    }
                    if (Customer.State.Valid)
                    {
                        dgCustomer.State = Customer.State.Value;
                    }
                    if (Customer.Taxable.Valid)
                    {
                        dgCustomer.Taxable = Customer.Taxable.Value;
                    }
                    // A tax code that fails to resolve clears TaxCodeID to Basic.IDNull instead of
                    // keeping the loaded value, so an unknown code removes the customer's tax
                    // code.
                    if (Customer.TaxCode.Code.Valid)
                    {
                        try
                        {
                            pipUtils.ensureTaxCodeID(ref Customer.TaxCode);
                            dgCustomer.TaxCodeID = Customer.TaxCode.ID.Value;
                        }
                        catch (Exception)
                        {
                            dgCustomer.TaxCodeID = Basic.IDNull;
                            //U_XID optional - PIP07
                        }
                    }
                    if (Customer.WebSite.Valid)
                    {
                        dgCustomer.WebSite = Customer.WebSite.Value;
                    }
                    if (Customer.Zip.Valid)
                    {
                        dgCustomer.Zip = Customer.Zip.Value;
                    }
                    // Save writes the merged row, and the custom properties are then written
                    // separately. Both happen only for a customer already found in the database.
                    dgCustomer.Save();
                    pipSaveCustomProperties(userID, Customer);
                }
                // When CustomerNumber is not valid, nothing is loaded or saved and the number is
                // returned as it stands.
                return Customer.CustomerNumber;
            }
            catch (Exception e)
            {
                Connection.RollbackTrans("WS_Customer.saveCustomer");
                throw e;
            }
        }

        /// <summary>
        /// List of queries for POP info available on the customer...
        /// </summary>
        /// <param name="CustomerNumber"></param>
        /// <returns></returns>
        public static pipCustomerPOPInfo pipGetCustomerPOPInfo(eaCodeType CustomerNumber)
        {
            // Reads the POP_ROUTING_LABEL custom property for one customer. The attribute-name
            // condition sits in the WHERE clause, so a customer without that property returns no
            // rows and p keeps its default RoutingLabel.
            try
            {
                pipUtils.ensureCustomerID(ref CustomerNumber);
                SQLString ss = new SQLString();
                ss.Append("select c.CustomerNumber, isnull(cp.TextVal,'') RoutingLabel ");
                ss.Append("from ARCustomers c ");
                ss.Append("left join ARCustomerCustomProperties cp on c.CustomerID = cp.CustomerID ");
                ss.Append("left join ShAttributes a on cp.ShAttributeID = a.ShAttributeID ");
                ss.Append("where c.CustomerID = [@CustomerID] ");
                ss.Append("and a.AttributeName = 'POP_ROUTING_LABEL' ");
                ss.addInt("@CustomerID", (int)CustomerNumber.ID);

                pipCustomerPOPInfo p = new pipCustomerPOPInfo();

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(ss, out rs))
                {
                    while (rs.HasMoreRecords())
                    {
                        // Only the exact text "Yes" sets the flag, while "yes", "Y" or an empty
                        // value all give false. If several rows come back, the last one decides.
                        if (rs.NZFieldValueString("RoutingLabel") == "Yes")
                        {
                            p.RoutingLabel = true;
                        }
                        else
                        {
                            p.RoutingLabel = false;
                        }
                        rs.MoveNext();
                    }
                }
                Connection.CloseResults(rs);

                return p;
            }
            catch (Exception e)
            {
                // The caught exception is replaced by a new one whose message is the method name
                // followed by the original message; the original type and stack are not carried
                // over.
                throw new Exception("WS_Customer.getCustomerPOPInfo, " + e.Message);
            }
        }

        /// <summary>
        /// Returns the shared customer SELECT with its joins but no WHERE clause, so each caller
        /// appends its own filter. Its column names and aliases are the ones pipFillCustomerData
        /// reads, so renaming one here means renaming it there too. Every lookup is a LEFT JOIN, so
        /// a customer with no bill-to, contact or tax code still returns one row, with nulls in
        /// those columns.
        /// </summary>
        public static string pipGetCustomerSelectStatement()
        {
            // ShipTo is 1 only when LocationID is set and points to another customer. With
            // CustomerID 10, a LocationID of 4 gives 1, while a null LocationID falls back to 10
            // and gives 0. TaxRate sums a tax code's detail rates as DECIMAL(14,9), counting only
            // details whose tax authority exists, so rates 0.0625 and 0.01 give 0.0725 and a code
            // with no details gives 0.00.
            return " SELECT "
                    + " c.CustomerID, "
                    + " c.CustomerNumber, "
                    + " c.CustomerName, "
                    + " c.Attn, "
                    + " c.Address, "
                    + " c.County, "
                    + " c.City, "
                    + " c.State, "
                    + " c.Zip, "
                    + " c.Country, "
                    + " c.Phone1, "
                    + " c.Phone2, "
                    + " c.Fax, "
                    + " c.Email, "
                    + " c.Active, "
                    + " c.Website, "
                    + " c.Prospect, "
                    + " c.AllowAutoMeterRequests, "
                    + " c.AllowAutoOnHoldUpdates, "
                    + " case when (ISNULL(c.LocationID,c.CustomerID) <> c.CustomerID) then 1 else 0 end as ShipTo,"
                    + " c.Remarks, "
                    + " c.RequirePONum, "
                    + " c.Hold, "
                    + " c.OnHoldCodeID, "
                    + " h.OnHoldCode, "
                    + " c.LocationID, "
                    + " cl.CustomerNumber [ParentLocationNumber], "
                    + " c.MailToID, "
                    + " cm.CustomerNumber [MailToNumber], "
                    + " c.BillToID, "
                    + " cb.CustomerNumber [BillToNumber], "
                    + " c.UseBillToAddress, "
                    + " c.BillToAttn, "
                    + " c.BillToAddress, "
                    + " c.BillToCity, "
                    + " c.BillToCounty, "
                    + " c.BillToState, "
                    + " c.BillToZip, "
                    + " c.BillToCountry, "
                    + " c.CustomerTypeID, "
                    + " ct.CustomerType, "
                    + " c.SalesRepID, "
                    + " sr.AgentNumber, "
                    + " c.ShipMethodID, "
                    + " sm.ShipMethod, "
                    + " c.InvoiceMethod,"
                    + " dm.DocSendMethod,"
                    + " c.TermID,"
                    + " tm.Term,"
                    + " c.TerritoryID, "
                    + " t.Territory, "
                    + " c.Taxable, "
                    + " tx.TaxCodeID, "
                    + " tx.TaxCode, "
                    + " c.ARContactID, "
                    + " cmar.ContactNumber [ARContact], "
                    + " c.DecisionContactID, "
                    + " cmd.ContactNumber [DecisionContact], "
                    + " c.EquipmentContactID, "
                    + " cme.ContactNumber [EquipmentContact], "
                    + " c.MeterContactID, "
                    + " cmm.ContactNumber [MeterContact], "
                    + " coalesce(tx.Description,'') [TaxCodeDescription], ISNULL(txd1.TaxRate, 0.00) as TaxRate , "
                    + " c.BranchID,"
                    + " b.BranchNumber "
                    + " FROM ARCustomers c "
                    + " LEFT JOIN ARCustomers cm ON cm.CustomerID = c.MailToID"
                    + " LEFT JOIN ARCustomers cl ON cl.CustomerID = c.LocationID"
                    + " LEFT JOIN ARCustomers cb ON cb.CustomerID = c.BillToID"
                    + " LEFT JOIN GLBranches b ON b.BranchID = c.BranchID"
                    + " LEFT JOIN ARCustomerTypes ct ON ct.CustomerTypeID = c.CustomerTypeID "
                    + " LEFT JOIN SHAgents sr ON sr.AgentID = c.SalesRepID "
                    + " LEFT JOIN SHShipMethods sm ON sm.ShipMethodID = c.ShipMethodID"
                    + " LEFT JOIN SHDocSendMethods dm ON dm.DocSendMethodID = c.InvoiceMethod"
                    + " LEFT JOIN SHTerms tm ON tm.TermID = c.TermID"
                    + " LEFT JOIN SCTerritories t ON t.TerritoryID = c.TerritoryID"
                    + " LEFT JOIN ShTaxCodes tx ON tx.TaxCodeID = c.TaxCodeID "
                    + " LEFT JOIN CMContacts cmar ON cmar.ContactID = c.ARContactID "
                    + " LEFT JOIN CMContacts cmd ON cmd.ContactID = c.DecisionContactID "
                    + " LEFT JOIN CMContacts cme ON cme.ContactID = c.EquipmentContactID "
                    + " LEFT JOIN CMContacts cmm ON cmm.ContactID = c.MeterContactID "
                    + " LEFT JOIN SHOnHoldCodes h ON h.OnHoldCodeID = c.OnHoldCodeID "
                    + " LEFT JOIN ( "
                    + "     SELECT txd.TaxCodeID, ISNULL(SUM (CONVERT(DECIMAL(14,9),Rate)),0.00) [TaxRate] "
                    + "     FROM ShTaxCodeDetails txd "
                    + "     INNER JOIN ShTaxAuthorities ta on ta.TaxAuthorityID = txd.TaxAuthorityID"
                    + "     GROUP BY txd.TaxCodeID "
                    + " ) txd1 ON txd1.TaxCodeID = c.TaxCodeID ";
        }

        /// <summary>
        /// Given a RecordSet, move the fields into the pipCustomerData and return it
        /// This will save us lots of code in queries for the Customers
        /// </summary>
        /// <param name="rs"></param>
        /// <returns></returns>
        public static pipCustomerData pipFillCustomerData(Results rs)
        {
            // Reads only the current row and does not advance rs; the caller's loop moves to the
            // next record. FilleaCode fills one eaCodeType from an ID column and its code column,
            // for example CustomerID with CustomerNumber.
            pipCustomerData rc = new pipCustomerData();
            pipUtils.FilleaCode(ref rc.CustomerNumber, rs, "CustomerID", "CustomerNumber");
            rc.CustomerName = rs.NZFieldValueString("CustomerName");
            rc.Active = rs.NZFieldValueBool("Active");
            rc.Address = rs.NZFieldValueString("Address");
            rc.AllowAutoMeterRequests = rs.NZFieldValueBool("AllowAutoMeterRequests");
            rc.AllowAutoOnHoldUpdates = rs.NZFieldValueBool("AllowAutoOnHoldUpdates");
            rc.Attn = rs.NZFieldValueString("Attn");
            pipUtils.FilleaCode(ref rc.BillToNumber, rs, "BillToID", "BillToNumber");
            rc.UseBillToAddress = rs.NZFieldValueBool("UseBillToAddress");
            rc.BillToAttn = rs.NZFieldValueString("BillToAttn");
            rc.BillToAddress = rs.NZFieldValueString("BillToAddress");
            rc.BillToCity = rs.NZFieldValueString("BillToCity");
            rc.BillToCountry = rs.NZFieldValueString("BillToCountry");
            rc.BillToCounty = rs.NZFieldValueString("BillToCounty");
            rc.BillToState = rs.NZFieldValueString("BillToState");
            rc.BillToZip = rs.NZFieldValueString("BillToZip");
            rc.City = rs.NZFieldValueString("City");
            rc.County = rs.NZFieldValueString("County");
            rc.Country = rs.NZFieldValueString("Country");
            pipUtils.FilleaCode(ref rc.CustomerTypeCode, rs, "CustomerTypeID", "CustomerType");
            rc.Email = rs.NZFieldValueString("Email");
            rc.Fax = rs.NZFieldValueString("Fax");
            pipUtils.FilleaCode(ref rc.MailToNumber, rs, "MailToID", "MailToNumber");
            rc.OnHold = rs.NZFieldValueBool("Hold");
            pipUtils.FilleaCode(ref rc.ParentLocationNumber, rs, "LocationID", "ParentLocationNumber");
            rc.Phone1 = rs.NZFieldValueString("Phone1");
            rc.Phone2 = rs.NZFieldValueString("Phone2");
            rc.Prospect = rs.NZFieldValueBool("Prospect");
            rc.Remarks = rs.NZFieldValueString("Remarks");
            rc.RequirePONum = rs.NZFieldValueBool("RequirePONum");
            pipUtils.FilleaCode(ref rc.SalesRep, rs, "SalesRepID", "AgentNumber");
            pipUtils.FilleaCode(ref rc.ShipMethodCode, rs, "ShipMethodID", "ShipMethod");
            pipUtils.FilleaCode(ref rc.InvoiceMethod, rs, "InvoiceMethod", "DocSendMethod");
            // ShipTo arrives as the 1 or 0 from the CASE expression, and Convert.ToBoolean turns
            // it into true or false.
            rc.ShipTo = Convert.ToBoolean(rs.NZFieldValue("ShipTo"));
            rc.State = rs.NZFieldValueString("State");
            pipUtils.FilleaCode(ref rc.TermCode, rs, "TermID", "Term");
            pipUtils.FilleaCode(ref rc.TerritoryCode, rs, "TerritoryID", "Territory");
            rc.Zip = rs.NZFieldValueString("Zip");
            pipUtils.FilleaCode(ref rc.TaxCode, rs, "TaxCodeID", "TaxCode");
            rc.Taxable = rs.NZFieldValueBool("Taxable");
            rc.TaxCodeDescription = rs.NZFieldValueString("TaxCodeDescription");
            // The SELECT wraps TaxRate in ISNULL, so a customer without a tax code reaches this
            // cast with 0.00 rather than a null.
            rc.TaxRate = (decimal)rs.NZFieldValue("TaxRate");
            pipUtils.FilleaCode(ref rc.ARContact, rs, "ARContactID", "ARContact");
            pipUtils.FilleaCode(ref rc.DecisionContact, rs, "DecisionContactID", "DecisionContact");
            pipUtils.FilleaCode(ref rc.EquipmentContact, rs, "EquipmentContactID", "EquipmentContact");
            pipUtils.FilleaCode(ref rc.MeterContact, rs, "MeterContactID", "MeterContact");
            pipUtils.FilleaCode(ref rc.BranchNumber, rs, "BranchID", "BranchNumber");
            pipUtils.FilleaCode(ref rc.OnHoldCode, rs, "OnHoldCodeID", "OnHoldCode");
            rc.WebSite = rs.NZFieldValueString("Website");

            // Custom properties come from a second query keyed by the ID just filled in. Filling N
            // customers therefore runs N extra queries while the outer result set is still open.
            _pipLoadCustomProperties(rc);

            return rc;
        }

        /// <summary>
        /// Get a single customer by CustomerNumber
        /// </summary>
        /// <param name="Customer"></param>
        /// <returns></returns>
        public static pipCustomerData pipGetCustomer(eaCodeType CustomerNumber)
        {
            try
            {
                // Resolves a given code to an ID first, because the query filters on c.CustomerID
                // only.
                pipUtils.ensureCustomerID(ref CustomerNumber);

                // Store the ID temporarily for conveniance...
                int customerID = (int)CustomerNumber.ID;

                // Lookup the Customer and supply it back to the user
                SQLString ss = new SQLString();
                ss.Append(pipGetCustomerSelectStatement());
                ss.Append(" WHERE c.CustomerID = [@CustomerID]");
                ss.addInt("@CustomerID", customerID);
                pipCustomerData rc = null;

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(ss, out rs))
                {
                    // With no matching row rc stays null and null is returned; with several rows,
                    // the last one wins.
                    while (rs.HasMoreRecords())
                    {
                        rc = pipFillCustomerData(rs);
                        rs.MoveNext();
                    }
                }
                Connection.CloseResults(rs);

                return rc;
            }
            catch (Exception e)
            {
                // As in pipGetCustomerPOPInfo, errors are rethrown with the method name put in
                // front of the message.
                throw new Exception("WS_Customer.getCustomer, " + e.Message);
            }
        }

        /// <summary>
        /// Finds the customer whose custom property for the given attribute holds exactly this
        /// text, then loads that customer in full through pipGetCustomer. The attribute is resolved
        /// by ensureShAttribute first, and the value is bound as a string parameter of at most 64
        /// characters.
        /// </summary>
        public static pipCustomerData pipGetCustomerByCustomAttribute(eaCodeType attribute, string attributeValue)
        {
            pipUtils.ensureShAttribute(ref attribute);

            SQLString ss = new SQLString();

            ss.Append("SELECT  CustomerID  FROM ARCustomerCustomProperties  WHERE SHAttributeId = [@SHAttributeId] AND TextVal = [@TextValue]");
            ss.addInt("@SHAttributeId", attribute.ID.Value);
            ss.addString("@TextValue", attributeValue, 64);

            Results rs;
            // Starts with an ID that is not valid; it becomes valid only when a matching row is
            // read.
            eaCodeType CustomerNumber = new eaCodeType() { ID = new Int_ex(), Code = new String_ex() };
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    CustomerNumber.ID.Valid = true;
                    CustomerNumber.ID.Value = rs.FieldValueInt("CustomerId");

                    // The break stops at the first match, so if several customers share the value,
                    // the first row the database returns is used.
                    break;
                }
            }
            Connection.CloseResults(rs);

            // When no row matched, pipGetCustomer receives a code whose ID and code are both
            // unset.
            return pipGetCustomer(CustomerNumber);
        }

        /// <summary>
        /// Get customers with equipment with MeterDue From CustomerEquipment. Should only have to
        /// do this once per CustomerEquipment. Same applies for addEquipment()
        /// </summary>
        /// <returns></returns>
        public static pipCustomerListData pipGetMeterDueCustomerList()
        {
            // Runs the parameterless procedure WS_GetMeterDueCustomers. Each row it returns must
            // carry CustomerID, CustomerNumber, CustomerName and Active, and becomes one list
            // detail; an empty result gives a list with no details.
            pipCustomerListData rc = new pipCustomerListData();

            // Query
            Command cmd = new Command();
            cmd.SetProcedure("WS_GetMeterDueCustomers");

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    pipCustomerListDetail customer = new pipCustomerListDetail();
                    pipUtils.FilleaCode(ref customer.CustomerNumber, rs, "CustomerID", "CustomerNumber");
                    customer.CustomerName = rs.NZFieldValueString("CustomerName");
                    customer.Active = rs.NZFieldValueBool("Active");
                    rc.addDetail(customer);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return rc;
        }
        /// <summary>
        /// Returns customers with new equipment that have not been added
        /// to CGI Meter Audit or Texas Digital
        /// </summary>
        /// <returns></returns>
        public static pipCustomerListData pipGetNewEquipmentCustomerList()
        {
            // Same shape as pipGetMeterDueCustomerList but runs WS_GetNewEquipmentCustomers;
            // pipGetFMACustomerList merges the two lists.
            pipCustomerListData rc = new pipCustomerListData();
            // Query
            Command cmd = new Command();
            cmd.SetProcedure("WS_GetNewEquipmentCustomers");

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    pipCustomerListDetail customer = new pipCustomerListDetail();
                    pipUtils.FilleaCode(ref customer.CustomerNumber, rs, "CustomerID", "CustomerNumber");
                    customer.CustomerName = rs.NZFieldValueString("CustomerName");
                    customer.Active = rs.NZFieldValueBool("Active");
                    rc.addDetail(customer);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return rc;
        }

        /// <summary>
        /// Gets a list of the customers changed since the given time stamp
        /// </summary>
        /// <param name="lastTimeStamp"></param>
        /// <returns></returns>
        public static pipCustomerListData pipGetList(string lastTimeStamp)
        {
            pipCustomerListData rc = new pipCustomerListData();

            // Generate date ranges
            DateTime endTime = DateTime.Now;
            // The window runs from the time decoded from lastTimeStamp to now. endTime is fixed
            // once so that the query and the returned stamp use the same instant.
            DateTime startTime = pipUtils.TimeFromStamp(lastTimeStamp);

            // Query
            SQLString ss = new SQLString();
            ss.Append(" SELECT ");
            ss.Append("   CustomerID, ");
            ss.Append("   CustomerNumber, ");
            ss.Append("   CustomerName, ");
            ss.Append("   Active");
            ss.Append("  FROM ARCustomers");
            // BETWEEN includes both ends, so rows last updated exactly at the start or end time
            // are included.
            ss.Append("  WHERE LastUpdate BETWEEN [@StartTime] AND [@EndTime]");
            ss.addDateTime("@StartTime", startTime);
            ss.addDateTime("@EndTime", endTime);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    pipCustomerListDetail customer = new pipCustomerListDetail();
                    pipUtils.FilleaCode(ref customer.CustomerNumber, rs, "CustomerID", "CustomerNumber");
                    customer.CustomerName = rs.NZFieldValueString("CustomerName");
                    customer.Active = rs.NZFieldValueBool("Active");
                    rc.addDetail(customer);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            // The returned stamp encodes endTime, so a caller that passes it back next time gets
            // customers changed from this call's end time onward.
            rc.TimeStamp = pipUtils.StampFromTime(endTime);

            return rc;
        }

        /// <summary>
        /// Returns a list of Customer ID's that have active equipment on active contracts
        /// </summary>
        /// <returns>List of Customer IDs</returns>
        public static pipCustomerListData pipGetCustomersWithEquipOnContract()
        {
            // Selects c.* plus the joined lookups, but the loop below reads only CustomerID,
            // CustomerNumber, CustomerName and Active into each list detail.
            SQLString ss = new SQLString();
            pipCustomerListData rc = new pipCustomerListData();

            ss.Append("SELECT c.*, case when (ISNULL(c.LocationID,c.CustomerID) <> c.CustomerID) then 1 else 0 end as ShipTo, ");
            ss.Append("cl.CustomerNumber [ParentLocationNumber], ");
            ss.Append("cm.CustomerNumber [MailToNumber], ");
            ss.Append("cb.CustomerNumber [BillToNumber], ");
            ss.Append("ct.CustomerType, ");
            ss.Append("sr.AgentNumber, ");
            ss.Append("sm.ShipMethod, ");
            ss.Append("tm.Term, ");
            ss.Append("t.Territory, tx.TaxCodeID, tx.TaxCode, cmar.ContactNumber [ARContact], ");
            ss.Append("cmd.ContactNumber [DecisionContact], ");
            ss.Append("cme.ContactNumber [EquipmentContact], ");
            ss.Append("cmm.ContactNumber [MeterContact], ");
            ss.Append("coalesce(tx.Description,'') [TaxCodeDescription], ISNULL(txd1.TaxRate, 0.00) as TaxRate ");
            ss.Append("FROM ARCustomers c ");
            ss.Append("LEFT JOIN ARCustomers cm ON cm.CustomerID = c.MailToID ");
            ss.Append("LEFT JOIN ARCustomers cl ON cl.CustomerID = c.LocationID ");
            ss.Append("LEFT JOIN ARCustomers cb ON cb.CustomerID = c.BillToID ");
            ss.Append("LEFT JOIN ARCustomerTypes ct ON ct.CustomerTypeID = c.CustomerTypeID ");
            ss.Append("LEFT JOIN SHAgents sr ON sr.AgentID = c.SalesRepID ");
            ss.Append("LEFT JOIN SHShipMethods sm ON sm.ShipMethodID = c.ShipMethodID ");
            ss.Append("LEFT JOIN SHTerms tm ON tm.TermID = c.TermID ");
            ss.Append("LEFT JOIN SCTerritories t ON t.TerritoryID = c.TerritoryID ");
            ss.Append("LEFT JOIN ShTaxCodes tx ON tx.TaxCodeID = c.TaxCodeID ");
            ss.Append("LEFT JOIN CMContacts cmar ON cmar.ContactID = c.ARContactID ");
            ss.Append("LEFT JOIN CMContacts cmd ON cmd.ContactID = c.DecisionContactID ");
            ss.Append("LEFT JOIN CMContacts cme ON cme.ContactID = c.EquipmentContactID ");
            ss.Append("LEFT JOIN CMContacts cmm ON cmm.ContactID = c.MeterContactID ");
            ss.Append("LEFT JOIN ( SELECT txd.TaxCodeID, ISNULL(SUM (CONVERT(DECIMAL(14,9),Rate)), 0.00) [TaxRate] ");
            ss.Append("FROM ShTaxCodeDetails txd ");
            ss.Append("INNER JOIN ShTaxAuthorities ta on ta.TaxAuthorityID = txd.TaxAuthorityID ");
            ss.Append("GROUP BY txd.TaxCodeID ) txd1 ON txd1.TaxCodeID = c.TaxCodeID ");
            // The subquery counts equipment rows per contract location and keeps the locations
            // whose count is above zero, and a customer is returned when its own ID is one of
            // those locations. Inside the subquery the alias c names SCContracts, not the outer
            // ARCustomers.
            ss.Append("WHERE c.CustomerID in (select CustomerID from (select Count(cd.EquipmentID) AS EquipmentCount, cd.LocationID, arc.CustomerID, arc.CustomerName from SCContractDetails cd ");
            ss.Append("join SCContracts c on cd.ContractID = c.ContractID ");
            ss.Append("join ARCustomers arc on cd.LocationID = arc.CustomerID ");
            // The EndDate test is grouped, so a null EndDate qualifies only on an active,
            // unterminated contract.
            ss.Append("where c.Active = 1 and c.Terminated = 0 and (cd.EndDate <= GETDATE() or cd.EndDate is null) ");
            ss.Append("group by cd.locationid, arc.CustomerID, arc.CustomerName) as counts where equipmentcount > 0) ");

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    pipCustomerListDetail customer = new pipCustomerListDetail();
                    pipUtils.FilleaCode(ref customer.CustomerNumber, rs, "CustomerID", "CustomerNumber");
                    customer.CustomerName = rs.NZFieldValueString("CustomerName");
                    customer.Active = rs.NZFieldValueBool("Active");
                    rc.addDetail(customer);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            if (rc == null)
            {
                return null;
            }
            return (rc);
        }
        /// <summary>
        /// Get an array of customer data by customer list
        /// </summary>
        /// <param name="Customers"></param>
        /// <returns></returns>
        public static pipCustomerData[] pipGetDataList(pipCustomerListData Customers)
        {
            // Builds a literal IN list from the valid IDs in Customers, skipping details whose ID
            // is not valid. For example, IDs 12, 40 and 7 give "(12,40,7)". The IDs are integers,
            // so only digits, commas and parentheses end up in the SQL text.
            string CustomerIDList;
            ArrayList rl = null;

            // Make the CustomerIDList Where Clause Part
            CustomerIDList = "(";
            // A null Details array leaves the list as "(", which then falls into the empty-array
            // return below.
            if (Customers.Details != null)
            foreach (pipCustomerListDetail cd in Customers.Details)
            {
                if (cd.CustomerNumber.ID.Valid)
                {
                    CustomerIDList = CustomerIDList + cd.CustomerNumber.ID.Value.ToString() + ",";
                }
            }
            // When no detail has a valid ID, there is nothing to look up and an empty array is
            // returned.
            if (CustomerIDList.Length == 1)
            {
                return new pipCustomerData[0];
            }
            // The ID list starts with "(" and ends with a comma here, so dropping its last
            // character removes the trailing comma.
            CustomerIDList = CustomerIDList.Substring(0, CustomerIDList.Length - 1);
            CustomerIDList = CustomerIDList + ")";

            // Query based on CustomerIDList
            SQLString ss = new SQLString();
            ss.Append(pipGetCustomerSelectStatement());
            ss.Append(" WHERE c.CustomerID in " + CustomerIDList);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                // rl is created only when the query runs. A failed query therefore returns null,
                // while a query that matches nothing returns an empty array.
                rl = new ArrayList();
                while (rs.HasMoreRecords())
                {
                    pipCustomerData customer = pipFillCustomerData(rs);
                    rl.Add(customer);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            if (rl == null)
            {
                return null;
            }
            return (pipCustomerData[])rl.ToArray(typeof(pipCustomerData));
        }

        /// <summary>
        /// Searches by name while ignoring case and spaces. The input is wrapped in % so it can
        /// match anywhere in the name, and then both the column and the pattern are lowercased with
        /// their spaces removed. For example, "river f" becomes "%river f%" and then "%riverf%",
        /// which matches a stored "Blue River Farm" because that becomes "blueriverfarm".
        /// </summary>
        public static pipCustomerData[] pipGetCustomersByName(string CustomerName)
        {
            Results rs;
            SQLString ss = new SQLString();
            // A null name returns null rather than every customer.
            if (CustomerName != null)
            {
                CustomerName = "%" + CustomerName + "%";
            }
            else
            {
                return null;
            }
            ss.Append(pipGetCustomerSelectStatement());
            ss.Append(" WHERE replace(lower(c.CustomerName),' ','') like replace(lower([@sName]),' ','') ");
            // Any % or _ that the caller includes stays a LIKE wildcard, because the value is only
            // wrapped and not escaped.
            ss.addString("@sName", CustomerName);
            ArrayList rl = null;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                rl = new ArrayList();
                while (rs.HasMoreRecords())
                {
                    pipCustomerData customer = pipFillCustomerData(rs);
                    rl.Add(customer);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            // As in pipGetDataList, null means the query did not run and an empty array means
            // nothing matched.
            if (rl == null)
            {
                return null;
            }
            return (pipCustomerData[])rl.ToArray(typeof(pipCustomerData));
        }


        /// <summary>
        /// Loads every custom property row for data's customer as an ID, attribute name and text
        /// value. It needs data.CustomerNumber.ID already filled in, which pipFillCustomerData does
        /// before calling it.
        /// </summary>
        public static void _pipLoadCustomProperties(pipCustomerData data)
        {
            try
            {

                SQLString ss = new SQLString();
                ss.Append("SELECT CustomerCustomPropertyID [ID], AttributeName [Name], TextVal[Value]  FROM ARCustomers c  INNER JOIN ARCustomerCustomProperties cc ON cc.CustomerID = c.CustomerID  INNER JOIN ShAttributes sha ON sha.ShAttributeID = cc.ShAttributeID  WHERE c.CustomerID = [@CustomerID] ");
                ss.addInt("@CustomerID", data.CustomerNumber.ID.Value);

                Results rs;
                if (Connection.ExecuteSQLStringWithRs(ss, out rs))
                {
                    ArrayList CustomPropertyList = new ArrayList();
                    while (rs.HasMoreRecords())
                    {
                        pipCustomProperty p = new pipCustomProperty();
                        p.ID = rs.FieldValueID("ID");
                        p.Name = rs.FieldValueString("Name");
                        p.Value = rs.FieldValue("Value").ToString();
                        CustomPropertyList.Add(p);
                        rs.MoveNext();
                    }
                    // CustomProperties is replaced only when the query succeeds. A customer with
                    // no properties gets an empty array, while a failed query leaves the field as
                    // it was.
                    data.CustomProperties = (pipCustomProperty[])CustomPropertyList.ToArray(typeof(pipCustomProperty));
                }
                Connection.CloseResults(rs);
            }
            catch (Exception e)
            {
                throw new Exception("WS_Customer._LoadCustomProperties, " + e.Message);
            }
        }

        /// <summary>
        /// Returns the full record of the customer linked to the main branch (MainBranch = 1) in
        /// GLBranches, or null when no such row gives a valid ID. If several main branches exist,
        /// the last row read decides.
        /// </summary>
        public static pipCustomerData pipGetCompanyCustomer()
        {
            pipCustomerData rc = null;

            SQLString ss = new SQLString();
            ss.Append("select c.CustomerID, c.CustomerNumber from GLBranches b inner join ARCustomers c on b.CustomerID = c.CustomerID where MainBranch = 1");

            Results rs;
            eaCodeType cn = new eaCodeType();
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                cn = new eaCodeType();
                while (rs.HasMoreRecords())
                {
                    pipUtils.FilleaCode(ref cn, rs, "CustomerID", "CustomerNumber");
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            // The second lookup goes through pipGetCustomer, so the result carries every field and
            // custom property rather than just the ID and number read here.
            if (cn.ID.Valid)
            {
                rc = pipGetCustomer(cn);
            }
            return rc;


        }
        /// <summary>
        /// Save or Update the custom properties for a Customer
        /// </summary>
        /// <param name="Customer"></param>
        public static void pipSaveCustomProperties(string userID, pipCustomerData Customer)
        {
            // Check for CustomProperties
            if (Customer.CustomProperties == null
                || Customer.CustomProperties.Length == 0)
            {
                // Returns with nothing to write when the customer carries no properties. Rows
                // already in the database are left alone, because this method only inserts or
                // updates.
                return;
            }

            // Loop through them
            foreach (pipCustomProperty e in Customer.CustomProperties)
            {

                // Build our Insert/Update statement for each attribute set
                SQLStatement s = new SQLStatement("ARCustomerCustomProperties");
                // Each property gets its own statement, with its text value trimmed before it is
                // stored.
                s.addString("TextVal", e.Value.Trim());

                // Make sure we have the Attribute ID before going any farther
                eaCodeType attribute =
                    new eaCodeType() { Code = new String_ex() { Valid = true, Value = e.Name } };

                // An ID of zero or less means the row is not known yet. The attribute is resolved
                // from its name, and the ID of an existing row for this customer and attribute, or
                // 0 if there is none, is written back into e. Fields are assigned through the
                // foreach variable, so pipCustomProperty must be a class, and the found ID stays
                // in the caller's array.
                if (e.ID <= 0)
                {
                    pipUtils.ensureShAttribute(ref attribute);

                    // Check to see if it exists, and if so, Update - does not check the Value
                    e.ID = pipCheckForExistingCustomerCustomProperty(Customer.CustomerNumber.ID.Value, attribute.ID.Value);

                }

                // A positive ID, whether given or found, updates TextVal on that row only. The
                // attribute is not resolved in that case, because the update does not need it.
                if (e.ID > 0)
                {
                    s.Where.Append("CustomerCustomPropertyId=[@CustomerCustomPropertyId]");
                    s.Where.addInt("@CustomerCustomPropertyId", e.ID);
                    Connection.ExecuteStatement(s, SQLStatement.StatementType.Update);
                }
                else
                {
                    // Store our Attribute Id
                    s.addInt("SHAttributeId", attribute.ID.Value);
                    // A new row links the resolved attribute to the customer ID, which must
                    // already be resolved, and records userID as its creator.
                    s.addInt("CustomerId", Customer.CustomerNumber.ID.Value);
                    s.addString("CreatorId", userID);
                    Connection.ExecuteStatement(s, SQLStatement.StatementType.Insert);
                }
            }
        }

        /// <summary>
        /// Returns the ID of the property row for this customer and attribute, or 0 when none is
        /// read; a value of 0 or below is also reported as 0. pipSaveCustomProperties uses the
        /// result to choose between an update and an insert.
        /// </summary>
        public static int pipCheckForExistingCustomerCustomProperty(int customerId, int attributeId)
        {
            int rints = 0;

            SQLString ss = new SQLString();
            ss.Append("SELECT CustomerCustomPropertyID FROM ARCustomerCustomProperties WHERE CustomerID = [@CustomerID] and SHAttributeId = [@AttributeID]");
            ss.addInt("@CustomerID", customerId);
            ss.addInt("@AttributeID", attributeId);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(ss, out rs))
            {
                if (rs.FieldValueInt("CustomerCustomPropertyID") > 0)
                {
                    rints = rs.FieldValueInt("CustomerCustomPropertyId");
                }
            }
            Connection.CloseResults(rs);

            return rints;
        }

        /// <summary>
        /// Pass in a customerNumber, and if it is valid in the DB, then
        /// the return value will be true. Otherwise, false
        /// </summary>
        /// <param name="CustomerNumber"></param>
        /// <returns></returns>
        public static bool pipCustomerExists(eaCodeType Customer)
        {
            bool rb = false;
            try
            {
                // Existence is judged by whether ensureCustomerID can resolve the code. Any
                // exception it throws, whatever the cause, is reported as false.
                pipUtils.ensureCustomerID(ref Customer);
                rb = true;
            }
            catch (Exception)
            {
                rb = false;
            }
            return rb;
        }

        /// <summary>
        /// Build list of customers to work with for Asset Direct FMA...
        /// </summary>
        /// <param name="OnlyWithMetersDue"></param>
        /// <param name="IncludeNewEquipment"></param>
        /// <returns></returns>
        public static pipFMACustomerList pipGetFMACustomerList(Bool_ex OnlyWithMetersDue, Bool_ex IncludeNewEquipment)
        {
            // Failures are reported through Status and StatusDescription rather than thrown. The
            // result starts as SUCCESS with an empty description and switches to FAILURE with the
            // exception message if any step fails.
            pipFMACustomerList p = new pipFMACustomerList();
            p.StatusDescription = String.Empty;
            p.Status = ResStrings.SUCCESS;

            try
            {
                if (OnlyWithMetersDue)
                {
                    p.Customers = pipGetMeterDueCustomerList();
                    // New-equipment customers are added only alongside the meter-due list, never
                    // on their own, and each one is appended unless a customer with the same code
                    // is already present. For example, meter-due customers A and B plus
                    // new-equipment customers B and C give A, B and C.
                    if (IncludeNewEquipment)
                    {
                        pipCustomerListData cl = new pipCustomerListData();
                        cl = pipGetNewEquipmentCustomerList();
                        if (cl.Details != null)
                        {
                            foreach (pipCustomerListDetail cl2 in cl.Details)
                            {
                                bool found = false;
                                if (p.Customers.Details != null)
                                foreach (pipCustomerListDetail cl3 in p.Customers.Details)
                                {
                                    // Duplicates are matched by customer number code.
                                    if (cl3.CustomerNumber.Code.Value == cl2.CustomerNumber.Code.Value)
                                    {
                                        found = true;
                                        break;
                                    }
                                }
                                if (!found)
                                {
                                    p.Customers.addDetail(cl2);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without the meter-due option, the list holds the customers pipGetList
                    // returns for an empty stamp.
                    p.Customers = pipGetList("");
                }
            }
            catch (Exception e)
            {
                p.Status = ResStrings.FAILURE;
                p.StatusDescription = e.Message;
            }
            return p;
        }
        #endregion // (Public) Static Methods
    }
} // namespace
