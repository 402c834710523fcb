/*
 * Reads and writes accounts-payable data through the DG.DB connection layer. The static APUtils
 * methods build parameterized SQL or stored-procedure commands, run them through Connection, and
 * copy result rows into plain carrier classes such as APInvoiceList, VendorData and
 * GLJournalEntries. Most of these methods follow the same steps: execute, read rows while records
 * remain, advance with MoveNext, then release the result set with Connection.CloseResults before
 * returning. ESN_Vendor carries vendor fields and saves itself, inserting or updating an APVendors
 * row inside a named transaction and reporting the outcome in an AddOrUpdateVendorResponse.
 * APUtils has no fields, so each call stands alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.DB;
using DG.DB.Utils;
namespace SolmeNo
{
    /// <summary>
    /// Static helpers for vendor, voucher, receipt and ledger lookups; each method opens and closes
    /// its own result set.
    /// </summary>
    public class APUtils
    {
        /// <summary>
        /// Sums the amount still due across the given vendor invoice numbers, counting only
        /// invoice-type vouchers that are not on hold. For example, invoice numbers A and B with
        /// Due values of 100 and 40 give 140, and an empty list returns 0.
        /// </summary>
        public static currency CheckVouchersDue(int VendorID, List<string> VendorInvoiceNumbers)
        {
            currency invoicesDue = 0;
           
            foreach (string VendorInvoiceNumber in VendorInvoiceNumbers)
            {
                // Declared inside the loop and set to null so the finally block can close whatever
                // result set this iteration opened, even when building or running the query
                // throws.
                Results rs = null;
                try
                {
                    SQLString sql = new SQLString();
                    // LTRIM/RTRIM lets a Type stored with padding, such as 'I ', still match, and
                    // any row carrying a hold code is left out of the sum.
                    sql.Append("SELECT v.Due\n" +
                        "                        FROM APVouchers v\n" +
                        "                        WHERE v.VendorID = [@VendorID]\n" +
                        "                            AND v.InvoiceNumber = [@VendorInvoiceNumber]\n" +
                        "                            AND v.OnHoldCodeID IS NULL\n" +
                        "                            AND LTRIM(RTRIM(v.Type)) = 'I'");

                    sql.addID("@VendorID", VendorID);
                    sql.addString("@VendorInvoiceNumber", VendorInvoiceNumber);

                    if (Connection.ExecuteSQLStringWithRs(sql, out rs))
                    {
                        // Only the current record's Due is read and there is no MoveNext, so when
                        // several vouchers share the vendor and invoice number, just one of them
                        // adds to the total.
                        invoicesDue += rs.FieldValueCurrency("Due");
                    }
                }
                finally
                { Connection.CloseResults(rs); }
            }

            return invoicesDue;
        }//End(CheckVouchersDue)

        /// <summary>
        /// Looks up a voucher by vendor number and vendor invoice number and returns it as a single
        /// APInvoiceList. When nothing matches, the method returns a blank record with default
        /// field values rather than null.
        /// </summary>
        public static APInvoiceList CheckVoucher(string vendorNumber, string vendorInvoiceNumber)
        {
            APInvoiceList apInvoiceListRecord = new APInvoiceList();

            SQLString sql = new SQLString();
            sql.Append(" SELECT v.VoucherNumber, v.InvoiceNumber, vdr.VendorName, vdr.VendorNumber, t.TransactionType, v.Description, v.Total, v.Due, v.DueDate, v.OnHoldCodeID, LTRIM(RTRIM(v.Type)) as Type\n" +
	                        "\t                        FROM APVouchers v \n" +
	                        "\t                        INNER JOIN APVendors vdr ON v.VendorID = vdr.VendorID\n" +
	                        "\t                        INNER JOIN SHTransactionTypes t ON v.TransactionTypeID = t.TransactionTypeID ");

            sql.Append("WHERE VendorNumber = [@VendorNumber] ");
            sql.addString("@VendorNumber", vendorNumber);

            sql.Append(" AND v.InvoiceNumber = [@VendorInvoiceNumber] ");
            sql.addString("@VendorInvoiceNumber", vendorInvoiceNumber);
            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                // Every row overwrites the same object, so when several vouchers match, the fields
                // from the last row read are the ones returned.
                while (rs.HasMoreRecords())
                {
                    // InvoiceNumber receives the voucher number, while VendorInvoiceNumber
                    // receives the vendor's own invoice number, the same mapping GetAPInvoiceList
                    // uses.
                    apInvoiceListRecord.InvoiceNumber = rs.NZFieldValueString("VoucherNumber");
                    apInvoiceListRecord.VendorName = rs.NZFieldValueString("VendorName");
                    apInvoiceListRecord.VendorNumber = rs.NZFieldValueString("VendorNumber");
                    apInvoiceListRecord.VendorInvoiceNumber = rs.NZFieldValueString("InvoiceNumber");
                    apInvoiceListRecord.TransactionType = rs.NZFieldValueString("TransactionType");
                    apInvoiceListRecord.Description = rs.NZFieldValueString("Description");
                    apInvoiceListRecord.InvoiceTotal = rs.NZFieldValueDouble("Total");
                    apInvoiceListRecord.AmountDue = rs.NZFieldValueDouble("Due");
                    apInvoiceListRecord.DueDate = rs.NZFieldValueDateTime("DueDate");
                    // OnHoldCodeID and the trimmed Type are filled here but not in
                    // GetAPInvoiceList, so callers that need hold status or voucher type must use
                    // this method.
                    apInvoiceListRecord.OnHoldCodeID = rs.NZFieldValueDouble("OnHoldCodeID");
                    apInvoiceListRecord.Type = rs.NZFieldValueString("Type");
                    rs.MoveNext();
                }
            }
            // Called after both outcomes of the execute, so the result set is released whether or
            // not the query ran.
            Connection.CloseResults(rs);

            return apInvoiceListRecord;
        }

        /// <summary>
        /// Returns the vendor's ID, number and name, or null when the query does not execute. Every
        /// other ESN_Vendor property stays unset, including the nested Contact, Term, ShipMethod
        /// and OnHoldCode objects.
        /// </summary>
        public static ESN_Vendor GetVendor(string sVendorNumber)
        {
            SQLString sql = new SQLString("SELECT " +
                    "VendorID, VendorNumber, VendorName " +
                    "FROM APVendors ");

            sql.Append("WHERE VendorNumber = [@VendorNumber] ");
            sql.addString("@VendorNumber", sVendorNumber);

            Results rs;

            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                ESN_Vendor vendor = new ESN_Vendor();

                // Fields come from the current record with no HasMoreRecords check, so the first
                // matching row is the one used.
                vendor.VendorID = rs.FieldValueID("VendorID");
                vendor.VendorNumber = rs.FieldValueString("VendorNumber");
                vendor.VendorName = rs.FieldValueString("VendorName");

                // The result set is closed on each return path before the method leaves.
                Connection.CloseResults(rs);

                return vendor;
            }

            Connection.CloseResults(rs);

            return null;
        }

        /// <summary>
        /// Builds a flat VendorData and joins in the ship method, term and hold code names from
        /// their lookup tables. The LEFT JOINs keep a vendor whose ShipMethodID, TermID or
        /// OnHoldCodeID is null or unmatched; that lookup simply has no name. A vendor number that
        /// does not match still returns a VendorData with default values.
        /// </summary>
        public static VendorData GetVendorDetail(string vendorNumber)
        {
            SQLString sql = new SQLString();
            sql.Append("SELECT v.*, sm.ShipMethod, tm.Term, hc.OnHoldCode " +
                " FROM APVendors v " +
                " LEFT JOIN SHShipMethods sm ON sm.ShipMethodID = v.ShipMethodID " +
                " LEFT JOIN SHTerms tm ON tm.TermID = v.TermID " +
                " LEFT JOIN SHOnHoldCodes hc ON hc.OnHoldCodeID = v.OnHoldCodeID " +
                "WHERE VendorNumber = [@VendorNumber] ");

            sql.addString("@VendorNumber", vendorNumber);

            Results rs;
            VendorData vendor= new VendorData();

            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                vendor.VendorID = rs.FieldValueID("VendorID");
                vendor.VendorNumber = rs.FieldValueString("VendorNumber");
                vendor.VendorName = rs.NZFieldValueString("VendorName");
                vendor.Address = rs.NZFieldValueString("Address");
                vendor.City = rs.NZFieldValueString("City");
                vendor.State =rs.NZFieldValueString("State");
                vendor.Zip =rs.NZFieldValueString("Zip");
                vendor.Country = rs.NZFieldValueString("Country");
                // Phone and ContactPhone both come from the same Phone column: Phone uses the
                // plain read and ContactPhone uses the NZ read.
                vendor.Phone = rs.FieldValueString("Phone");
                vendor.WebSite = rs.NZFieldValueString("WebSite");
                vendor.VendorAccountNumber = rs.NZFieldValueString("VendorAccountNumber");
                vendor.CreditLimit = rs.NZFieldValueDouble("CreditLimit");
                vendor.Do1099 = rs.NZFieldValueBool("Do1099");
                vendor.EIN = rs.NZFieldValueString("EIN");
                // The APVendors Contact column maps to ContactName, the same column
                // AddOrUpdateVendor fills from Contact.PrefFullName.
                vendor.ContactName = rs.NZFieldValueString("Contact");
                vendor.ContactPhone = rs.NZFieldValueString("Phone");
                vendor.ContactEmail = rs.NZFieldValueString("Email");
                vendor.ContactFax = rs.NZFieldValueString("Fax");
                vendor.PurchaseContactName = rs.NZFieldValueString("PurchaseContact");
                vendor.PurchaseContactFax = rs.NZFieldValueString("PurchaseFax");
                vendor.PurchaseContactPhone = rs.NZFieldValueString("PurchasePhone");
                vendor.PurchaseContactEmail = rs.NZFieldValueString("PurchaseEmail");
                vendor.Hold = rs.NZFieldValueBool("Hold");
                vendor.OnHoldCode = rs.NZFieldValueString("OnHoldCode");
                vendor.ShipMethod = rs.NZFieldValueString("ShipMethod");
                vendor.Terms = rs.NZFieldValueString("Term");
                vendor.Remarks = rs.NZFieldValueString("Remarks");
                vendor.Active = rs.NZFieldValueBool("Active");
            }

            Connection.CloseResults(rs);

            return vendor;
        }

        public static bool VendorInvoiceExists(string invoiceNumber, string invoiceType, string vendorNumber)
        {
            SQLString sql = new SQLString("SELECT 1 FROM APVouchers v INNER JOIN APVendors ap ON v.VendorID = ap.VendorID WHERE v.VoidID IS NULL AND Type = [@InvoiceType] AND InvoiceNumber = [@InvoiceNumber] AND VendorNumber = [@VendorNumber]");

            sql.addString("@InvoiceNumber", invoiceNumber);
            sql.addString("@VendorNumber", vendorNumber);
            sql.addString("@InvoiceType", invoiceType);

            Results rs;

            // Short-circuit evaluation means HasMoreRecords is checked only when the query ran;
            // either way the result set is closed before returning.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords())
            {
                Connection.CloseResults(rs);
                return true;
            }
            Connection.CloseResults(rs);
            return false;
        }

        /// <summary>
        /// Returns the receipt's Unvouchered amount. Any exception from the lookup is swallowed and
        /// returned as 0, so to the caller a failed lookup looks the same as a receipt with nothing
        /// left to voucher.
        /// </summary>
        public static currency GetReceiptUnvoucheredAmount(string receiptNumber)
        {
            SQLString sql = new SQLString();

            sql.Append("SELECT Unvouchered FROM POReceipts WHERE ReceiptNumber = [@ReceiptNumber]");
            sql.addString("@ReceiptNumber", receiptNumber);

            try
            {
                return Connection.GetSingleDBValueCurrency(sql.getSQLString());
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Lists vouchers ordered by due date, optionally filtered by a last-update cutoff, a
        /// vendor number and an open or closed status.
        /// </summary>
        public static List<APInvoiceList> GetAPInvoiceList(string vendorNumber, string invoiceStatus, DateTime dateTime)
        {
            List<APInvoiceList> apInvoiceList = new List<APInvoiceList>();
            Results result;
            SQLString sql = new SQLString();
            sql.Append(" SELECT v.VoucherNumber, v.InvoiceNumber, vdr.VendorName, vdr.VendorNumber, t.TransactionType, v.Description, v.Total, v.Due, v.DueDate  \n" +
	                        "\t                        FROM APVouchers v \n" +
	                        "\t                        INNER JOIN APVendors vdr ON v.VendorID = vdr.VendorID\n" +
	                        "\t                        INNER JOIN SHTransactionTypes t ON v.TransactionTypeID = t.TransactionTypeID ");

            // The filters below start with AND and there is no WHERE, so they extend the ON
            // condition of the last INNER JOIN; for an inner join, that removes rows just as a
            // WHERE would. Passing DateTime.MinValue, or any time on that same day, skips the date
            // filter.
            if (dateTime.Date != DateTime.MinValue.Date)
            {
                sql.Append(" AND (v.LastUpdate >= [@DateTime]) ");
                sql.addDateTime("@DateTime",dateTime);
            }

            // A null, empty or whitespace vendor number returns vouchers for every vendor.
            if (!string.IsNullOrWhiteSpace(vendorNumber))
            {
                sql.Append(" AND vdr.VendorNumber = [@VendorNumber] ");
                sql.addString("@VendorNumber", vendorNumber);
            }

            // Status is compared case-insensitively through ToUpper. "open" keeps vouchers with a
            // nonzero Due, "Closed" keeps those with a Due of 0, and any other value such as "ALL"
            // adds no Due filter.
            if ("OPEN".Equals(invoiceStatus.ToUpper()))
            {
                sql.Append(" AND (v.Due <> 0) ");
            }

            if ("CLOSED".Equals(invoiceStatus.ToUpper()))
            {
                sql.Append(" AND (v.Due = 0) ");
            }
            // ORDER BY has to come after every optional condition, because those conditions are
            // appended to the join clause above it.
            sql.Append(" ORDER BY DueDate ");
            if (Connection.ExecuteSQLStringWithRs(sql, out result))
            {
                while (result.HasMoreRecords())
                {
                    // A new record is created per row, unlike in CheckVoucher, so every matching
                    // voucher appears in the list.
                    APInvoiceList apInvoiceListRecord = new APInvoiceList();
                    apInvoiceListRecord.InvoiceNumber = result.NZFieldValueString("VoucherNumber");
                    apInvoiceListRecord.VendorName = result.NZFieldValueString("VendorName");
                    apInvoiceListRecord.VendorNumber = result.NZFieldValueString("VendorNumber");
                    apInvoiceListRecord.VendorInvoiceNumber = result.NZFieldValueString("InvoiceNumber");
                    apInvoiceListRecord.TransactionType = result.NZFieldValueString("TransactionType");
                    apInvoiceListRecord.Description = result.NZFieldValueString("Description");
                    apInvoiceListRecord.InvoiceTotal = result.NZFieldValueDouble("Total");
                    apInvoiceListRecord.AmountDue = result.NZFieldValueDouble("Due");
                    apInvoiceListRecord.DueDate = result.NZFieldValueDateTime("DueDate");
                    apInvoiceList.Add(apInvoiceListRecord);
                    result.MoveNext();
                }
            }
            Connection.CloseResults(result);

            return apInvoiceList;
        }

        /// <summary>
        /// Runs a stored procedure for one vendor invoice and returns one APInvoiceDetails per
        /// result row, or an empty list when the command does not execute. Result columns are read
        /// by names containing spaces, so they must match the procedure's output exactly.
        /// </summary>
        public static List<APInvoiceDetails> GetAPInvoiceDetails(string vendorNumber, string vendorInvoiceNumber)
        {
            List<APInvoiceDetails> apInvoiceDetails = new List<APInvoiceDetails>();
            Command command = new Command();
            command.SetProcedure("JALDETIX_GetAPInvoiceDetails");
            command.AddString("@vs_VendorNumber", vendorNumber);
            command.AddString("@vs_VendorInvoiceNumber", vendorInvoiceNumber);
            Results result; 
            if (Connection.ExecuteCommandWithRs(command, out result))
            {
                while (result.HasMoreRecords())
                {
                    APInvoiceDetails apInvoiceDetail = new APInvoiceDetails();
                    apInvoiceDetail.InvoiceNumber = result.NZFieldValueString("Invoice Number");
                    apInvoiceDetail.InvoiceDate = result.NZFieldValueDateTime("Invoice Date");
                    apInvoiceDetail.TransactionType = result.NZFieldValueString("Transaction Type");
                    apInvoiceDetail.Description = result.NZFieldValueString("Description");
                    apInvoiceDetail.DueByDate = result.NZFieldValueDateTime("Due by Date");
                    apInvoiceDetail.InvoiceTotal = result.NZFieldValueDouble("Invoice Total");
                    // On Hold is the only column in this method read without the NZ variant.
                    apInvoiceDetail.OnHold = result.FieldValueBool("On Hold");
                    apInvoiceDetail.ChargeDescription = result.NZFieldValueString("Charge Description");
                    apInvoiceDetail.Amount = result.NZFieldValueDouble("Amount");
                    apInvoiceDetail.GLAccountNumber = result.NZFieldValueString("GL Account Number");
                    apInvoiceDetails.Add(apInvoiceDetail);
                    result.MoveNext();
                }
            }
            Connection.CloseResults(result);
            return apInvoiceDetails;
        }

        /// <summary>
        /// Calls the ledger procedure for a date range and returns one GLJournalEntries per row.
        /// Blank strings and -1 are passed for the source, period, reference, operator, transaction
        /// type, journal and branch parameters, so only the dates and module vary between calls.
        /// </summary>
        public static List<GLJournalEntries> GetGLJournalEntries(DateTime fromDate, DateTime toDate, string module)
        {
            List<GLJournalEntries> glJournalEntries = new List<GLJournalEntries>();
            Command command = new Command();
            command.SetProcedure("JALDETIX_GetGLLedgerEntries");
            command.AddDateTime("@vd_FromDate", fromDate);
            command.AddDateTime("@vd_ToDate", toDate);
            command.AddString("@vs_FromSource", "");
            command.AddString("@vs_ToSource", "");
            command.AddInt("@vi_FromPeriod", -1);
            command.AddInt("@vi_ToPeriod", -1);
            command.AddString("@vs_FromReference", "");
            command.AddString("@vs_ToReference", "");
            command.AddString("@vs_Operator", "");
            // A null module and an empty module are both sent as an empty string, so callers can
            // pass either.
            if (!string.IsNullOrEmpty(module))
            {
                command.AddString("@vs_Module", module);
            }
            else
            {
                command.AddString("@vs_Module", "");
            }
            command.AddString("@vs_TransactionType", "");
            command.AddInt("@vi_JournalID", -1);
            command.AddString("@vs_Branch_Where", "");

            Results glLedgerResult; 
            if (Connection.ExecuteCommandWithRs(command, out glLedgerResult))
            {
                while (glLedgerResult.HasMoreRecords())
                {
                    GLJournalEntries glJournalEntry = new GLJournalEntries();
                    // Most columns here use the plain reads; only Source, TransactionType and
                    // BranchNumber use the NZ reads.
                    glJournalEntry.JournalID = glLedgerResult.FieldValueInt("JournalID");
                    glJournalEntry.TransactionDate = glLedgerResult.FieldValueDateTime("Date");
                    glJournalEntry.PostingPeriod = glLedgerResult.FieldValueInt("Period");
                    glJournalEntry.Module = glLedgerResult.FieldValueString("Module");
                    glJournalEntry.Source = glLedgerResult.NZFieldValueString("Source");
                    glJournalEntry.JournalDescription = glLedgerResult.FieldValueString("Description");
                    glJournalEntry.DetailDescription = glLedgerResult.FieldValueString("DetailDescription");
                    glJournalEntry.Amount = glLedgerResult.FieldValueDouble("Amount");
                    glJournalEntry.DeptNumber = glLedgerResult.FieldValueString("DeptNumber");
                    glJournalEntry.DeptName = glLedgerResult.FieldValueString("DeptName");
                    glJournalEntry.AccountNumber = glLedgerResult.FieldValueString("AccountNumber");
                    glJournalEntry.AccountName = glLedgerResult.FieldValueString("AccountName");
                    glJournalEntry.TransactionType = glLedgerResult.NZFieldValueString("TransactionType");
                    glJournalEntry.ReferenceNumber = glLedgerResult.FieldValueString("Reference");
                    glJournalEntry.BranchNumber = glLedgerResult.NZFieldValueString("BranchNumber");
                    glJournalEntries.Add(glJournalEntry);
                    glLedgerResult.MoveNext();
                }
            }
            Connection.CloseResults(glLedgerResult);
            return glJournalEntries;
        }

        /// <summary>
        /// This function will validate the module syscode.
        /// </summary>
        /// <param name="module">comodulesyscodes</param>
        public static bool ValidateCoModuleSysCode(string module)
        {
            SQLString sql = new SQLString("select * From cosystemcodes where codetype='comodulesyscodes' and CodeName = [@Module]");

            sql.addString("@Module", module);

            Results rs;

            // True only when the query runs and at least one cosystemcodes row of type
            // comodulesyscodes has that CodeName.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                bool result = rs.HasMoreRecords();
                Connection.CloseResults(rs);
                return result;
            }
            Connection.CloseResults(rs);
            return false;
        }
    }// End(APUtils)

    /// <summary>
    /// Holds one voucher row as read by CheckVoucher and GetAPInvoiceList; only CheckVoucher fills
    /// OnHoldCodeID and Type.
    /// </summary>
    public class APInvoiceList
    {
        public string InvoiceNumber;
        public string TransactionType;
        public string VendorNumber;
        public string VendorName;
        public string VendorInvoiceNumber;
        public string Description;
        public double InvoiceTotal;
        public double AmountDue;
        public DateTime DueDate;
        /// <summary>
        /// Stored as a double because CheckVoucher fills it through the double read.
        /// </summary>
        public double OnHoldCodeID;
        public string Type;
    } // End(APInvoiceList)

    /// <summary>
    /// Holds one row of the invoice-details procedure as read by GetAPInvoiceDetails.
    /// </summary>
    public class APInvoiceDetails
    {
        public string TransactionType;
        public string Description;
        public string InvoiceNumber;
        public DateTime InvoiceDate;
        public double InvoiceTotal;
        public DateTime DueByDate;
        public bool OnHold;
        public string ChargeDescription;
        public double Amount;
        public string GLAccountNumber;
    } // End(APInvoiceDetails)

    /// <summary>
    /// Holds one ledger row as read by GetGLJournalEntries.
    /// </summary>
    public class GLJournalEntries
    {
        public int JournalID;
        public DateTime TransactionDate;
        public int PostingPeriod;
        public string Module;
        public string Source;
        public string JournalDescription;
        public string DetailDescription;
        public double Amount;
        public string DeptNumber;
        public string DeptName;
        public string AccountNumber;
        public string AccountName;
        public string TransactionType;
        public string BalanceSheetGroupNumber;
        public string DivisionNumber;
        public string ReferenceNumber;
        public string BranchNumber;
    } //GLJournalEntries

    /// <summary>
    /// Flattened vendor record filled by GetVendorDetail, with terms, ship method and hold code
    /// held as names rather than objects.
    /// </summary>
    public class VendorData
    {
        public int VendorID { get; set; }
        public string VendorNumber { get; set; }
        public string VendorName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public string ContactName { get; set; }
        public string ContactPhone { get; set; }
        public string ContactFax { get; set; }
        public string ContactEmail { get; set; }
        public string PurchaseContactName { get; set; }
        public string PurchaseContactPhone { get; set; }
        public string PurchaseContactFax { get; set; }
        public string PurchaseContactEmail { get; set; }
        public string Country { get; set; }
        public string WebSite { get; set; }
        public bool Active { get; set; }
        public string Terms { get; set; }
        public string ShipMethod { get; set; }
        public string EIN { get; set; }
        public string VendorAccountNumber { get; set; }
        public double CreditLimit{ get; set; }
        public bool Do1099 { get; set; }
        public bool Hold { get; set; }
        public string Remarks { get; set; }
        public string OnHoldCode { get; set; }
    } //VendorData

    /// <summary>
    /// Vendor with nested contact, term, ship method and hold code objects. AddOrUpdateVendor saves
    /// it to APVendors, while GetVendor fills only its ID, number and name.
    /// </summary>
    public class ESN_Vendor
    {
        public int VendorID { get; set; }
        public string VendorNumber { get; set; }
        public string VendorName { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Phone { get; set; }
        public ESN_Contact Contact {get;set;}
        public string Country { get; set; }
        public string WebSite { get; set; }
        public bool Active { get; set; }
        public ESN_Term Term { get; set; }
        public ESN_ShipMethod ShipMethod { get; set; }
        public ESN_Contact PurchaseContact { get; set; }
        public string EIN { get; set; }
        public string VendorAccountNumber { get; set; }
        public double CreditLimit { get; set; }
        public bool Do1099 { get; set; }
        public bool Hold { get; set; }
        public string Remarks { get; set; }
        public ESN_OnHoldCode OnHoldCode { get; set; }

        /// <summary>
        /// Inserts the vendor when VendorID equals Basic.IDNull and otherwise updates the existing
        /// row, all inside the AddOrUpdateVendorTrans transaction. Any exception is caught and
        /// returned as IsSuccess false with the exception message; this includes one raised by
        /// dereferencing a null Contact, PurchaseContact, Term, ShipMethod or OnHoldCode.
        /// </summary>
        public AddOrUpdateVendorResponse AddOrUpdateVendor(string sCreator)
        {
            AddOrUpdateVendorResponse response = new AddOrUpdateVendorResponse();
            // Passed by ref to BeginTrans and CommitTrans, which can change it; the finally block
            // rolls back only while it is still true after the try.
            bool bTrans = false;
            try
            {
                Connection.BeginTrans("AddOrUpdateVendorTrans", ref bTrans);
                SQLStatement sqlStatement = new SQLStatement();
                sqlStatement.Reset("APVendors");
                // UpdatorID and LastUpdate are set on both branches. LastUpdate takes the server
                // time from GetDate() as a prepared value rather than a quoted string.
                sqlStatement.addString("UpdatorID", sCreator);
                sqlStatement.addPreparedString("LastUpdate", "GetDate()");

                // The insert branch writes every column, including empty strings and false flags,
                // because the row is new.
                if (VendorID == Basic.IDNull)
                {
                    sqlStatement.addString("VendorNumber", VendorNumber);
                    sqlStatement.addString("VendorName", VendorName);
                    sqlStatement.addString("Address", Address);
                    sqlStatement.addString("City", City);
                    sqlStatement.addString("State", State);
                    sqlStatement.addString("Zip", Zip);
                    sqlStatement.addString("Country", Country);

                    sqlStatement.addZNInt("ContactID", Contact.ContactID);
                    sqlStatement.addString("Contact", Contact.PrefFullName);
                    sqlStatement.addString("Phone", Contact.Phone1);
                    sqlStatement.addString("Fax", Contact.Fax);
                    sqlStatement.addString("Email", Contact.Email);

                    sqlStatement.addString("WebSite", WebSite);

                    sqlStatement.addZNInt("PurchaseContactID", PurchaseContact.ContactID);
                    sqlStatement.addString("PurchaseContact", PurchaseContact.PrefFullName);
                    sqlStatement.addString("PurchasePhone", PurchaseContact.Phone1);
                    sqlStatement.addString("PurchaseFax", PurchaseContact.Fax);
                    sqlStatement.addString("PurchaseEmail", PurchaseContact.Email);

                    sqlStatement.addZNInt("TermID", Term.TermID);
                    sqlStatement.addZNInt("ShipMethodID", ShipMethod.ShipMethodID);

                    sqlStatement.addString("EIN", EIN);
                    sqlStatement.addString("VendorAccountNumber", VendorAccountNumber);
                    // CreditLimit is converted to currency and rounded before it is written, the
                    // same way in both branches.
                    sqlStatement.addCurrency("CreditLimit", DG.Utils.Numeric.RoundCurrency((currency)CreditLimit));
                    sqlStatement.addBool("Do1099", Do1099);
                    sqlStatement.addBool("Hold", Hold);

                    sqlStatement.addZNInt("OnHoldCodeID", OnHoldCode.OnHoldCodeID);
                    sqlStatement.addBool("Active", Active);

                    sqlStatement.addString("Remarks", Remarks);

                    // The new VendorID comes from Core.GetCounter inside the transaction and is
                    // stored on this object, so after a successful insert the caller can read the
                    // assigned ID.
                    VendorID = Core.GetCounter("APVendors", "VendorID");
                    sqlStatement.addInt("VendorID", VendorID);
                    sqlStatement.addString("CreatorID", sCreator);
                    sqlStatement.addPreparedString("CreateDate", "GETDATE()");
                    Connection.ExecuteStatement(sqlStatement, SQLStatement.StatementType.statementInsert, false);

                }//End(if (VendorID == Basic.IDNull))
                else
                {
                    // In the update branch, string fields are written only when non-empty, so an
                    // empty or null value leaves the stored column unchanged and cannot clear it.
                    sqlStatement.Where.addInt("@VendorID", VendorID);

                    if (!string.IsNullOrEmpty(VendorName))
                    {
                        sqlStatement.addString("VendorName", VendorName);
                    }

                    if (!string.IsNullOrEmpty(Address))
                    {
                        sqlStatement.addString("Address", Address);
                    }

                    if (!string.IsNullOrEmpty(City))
                    {
                        sqlStatement.addString("City", City);
                    }

                    if (!string.IsNullOrEmpty(State))
                    {
                        sqlStatement.addString("State", State);
                    }

                    if (!string.IsNullOrEmpty(Zip))
                    {
                        sqlStatement.addString("Zip", Zip);
                    }

                    if (!string.IsNullOrEmpty(Country))
                    {
                        sqlStatement.addString("Country", Country);
                    }

                    if (!string.IsNullOrEmpty(WebSite))
                    {
                        sqlStatement.addString("WebSite", WebSite);
                    }

                    if (!string.IsNullOrEmpty(EIN))
                    {
                        sqlStatement.addString("EIN", EIN);
                    }

                    if (!string.IsNullOrEmpty(VendorAccountNumber))
                    {
                        sqlStatement.addString("VendorAccountNumber", VendorAccountNumber);
                    }

                    // Zero means not supplied: a CreditLimit of 0 leaves the stored limit
                    // unchanged, while 500 or -50 overwrites it.
                    if ((CreditLimit > 0) || (CreditLimit < 0))
                    {
                        sqlStatement.addCurrency("CreditLimit", DG.Utils.Numeric.RoundCurrency((currency)CreditLimit));
                    }

                    // Do1099, Active and Hold have no not-supplied state, so they are always
                    // overwritten.
                    sqlStatement.addBool("Do1099", Do1099);
                    sqlStatement.addBool("Active", Active);

                    if (!string.IsNullOrEmpty(Remarks))
                    {
                       sqlStatement.addString("Remarks", Remarks);
                    }

                    // ContactID is written on every update, unlike the contact's name, phone, fax
                    // and email, which are written only when non-empty; PurchaseContactID below
                    // follows the same rule.
                    sqlStatement.addZNInt("ContactID", Contact.ContactID);
                    if (!string.IsNullOrEmpty(Contact.PrefFullName))
                    {
                        sqlStatement.addString("Contact", Contact.PrefFullName);
                    }

                    if (!string.IsNullOrEmpty(Contact.Phone1))
                    {
                        sqlStatement.addString("Phone", Contact.Phone1);
                    }

                    if (!string.IsNullOrEmpty(Contact.Fax))
                    {
                        sqlStatement.addString("Fax", Contact.Fax);
                    }

                    if (!string.IsNullOrEmpty(Contact.Email))
                    {
                        sqlStatement.addString("Email", Contact.Email);
                    }

                    sqlStatement.addZNInt("PurchaseContactID", PurchaseContact.ContactID);
                    if (!string.IsNullOrEmpty(PurchaseContact.PrefFullName))
                    {
                        sqlStatement.addString("PurchaseContact", PurchaseContact.PrefFullName);
                    }

                    if (!string.IsNullOrEmpty(PurchaseContact.Phone1))
                    {
                        sqlStatement.addString("PurchasePhone", PurchaseContact.Phone1);
                    }

                    if (!string.IsNullOrEmpty(PurchaseContact.Fax))
                    {
                        sqlStatement.addString("PurchaseFax", PurchaseContact.Fax);
                    }

                    if (!string.IsNullOrEmpty(PurchaseContact.Email))
                    {
                        sqlStatement.addString("PurchaseEmail", PurchaseContact.Email);
                    }

                    // TermID and ShipMethodID are written only when positive, so an ID of 0 or
                    // less keeps the current term or ship method.
                    if (Term.TermID > 0)
                    {
                        sqlStatement.addZNInt("TermID", Term.TermID);
                    }

                    if (ShipMethod.ShipMethodID > 0)
                    {
                        sqlStatement.addZNInt("ShipMethodID", ShipMethod.ShipMethodID);
                    }

                    sqlStatement.addBool("Hold", Hold);
                    // Hold false sends 0 for OnHoldCodeID. Hold true with a code of 3 writes 3,
                    // while Hold true with a code of 0 or less leaves the stored hold code as it
                    // was.
                    if (!Hold)
                    {
                        sqlStatement.addZNInt("OnHoldCodeID", 0);
                    }
                    if (OnHoldCode.OnHoldCodeID > 0 && Hold)
                    {
                        sqlStatement.addZNInt("OnHoldCodeID", OnHoldCode.OnHoldCodeID);
                    }

                    // The WHERE text is appended after all SET columns and uses the @VendorID
                    // parameter added to Where at the start of this branch.
                    sqlStatement.Where.Append("VendorID = [@VendorID]");

                    Connection.ExecuteStatement(sqlStatement, SQLStatement.StatementType.statementUpdate);

                }//End(if (VendorID == Basic.IDNull)) else

                // The success fields are set only after the commit returns, so an exception from
                // the commit itself still reports failure.
                Connection.CommitTrans("AddOrUpdateVendorTrans", ref bTrans);
                response.IsSuccess = true;
                response.ResponseMessage = string.Empty;
                // The update branch never writes VendorNumber to the row; the response just echoes
                // this object's value, and it stays null when the save fails.
                response.VendorNumber = VendorNumber;
            }//End(try)
            catch (Exception ex)
            {
                response.IsSuccess = false;
                response.ResponseMessage = ex.Message;

            }
            finally
            {
                if (bTrans)
                {
                    Connection.RollbackTrans("AddOrUpdateVendorTrans", true);
                }
            }

            return response;
        }//End(AddOrUpdateVendor)
    } // JALDETIX_Vendor

    /// <summary>
    /// Outcome of AddOrUpdateVendor: IsSuccess true with an empty message after a commit, or false
    /// with the exception message on failure.
    /// </summary>
    public class AddOrUpdateVendorResponse
    {
        public bool IsSuccess;
        public string ResponseMessage;
        public string VendorNumber;
    } // AddOrUpdateVendorResponse
}//End(namespace(SolmeNo))
