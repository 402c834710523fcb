// Stand-in for the ERP's business layer (DG.EA.BL), which is not served.
// Used by SolmeNo (ARUtils.ValidatePayment, Payment.cs, JALDETIX_VendorPayment.cs, pipCustomerUtils)
// and by the tax engines of quateMex (the A/R invoice's lines and ship-to, the customer's tax number).
// Only the members those callers use. Number lookups and invoice loading read the ERP database
// through DG.DB; saving a customer is the ERP's own work and is refused.
using System;
using DG.DB;
using DG.DB.Utils;

namespace DG.EA.BL
{
    internal static class Lookup
    {
        // The ID of the row whose number column equals number, or Basic.IDNull when none does.
        internal static int IdForNumber(string table, string idColumn, string numberColumn, string number)
        {
            SQLString sq = new SQLString("SELECT [@IDColumn] FROM [@Table] WHERE [@NumberColumn] = [@Number]");
            sq.addPreparedString("@IDColumn", idColumn);
            sq.addPreparedString("@Table", table);
            sq.addPreparedString("@NumberColumn", numberColumn);
            sq.addString("@Number", number);
            Results rs = null;
            try
            {
                return Connection.ExecuteSQLStringWithRs(sq, out rs) ? rs.FieldValueID(0) : Basic.IDNull;
            }
            finally
            {
                Connection.CloseResults(rs);
            }
        }

        internal static NotSupportedException NotHere(string what)
        {
            return new NotSupportedException(what + " needs the ERP's business layer (DG.EA.BL); this stand-in does not do it.");
        }
    }

    public class CoARInvoice : CoARInvoiceBase
    {
        public int InvoiceID { get; set; }
        public currency Due { get; set; }
        public CoARAPReceivablePayable ReceivablePayable { get; } = new CoARAPReceivablePayable();
        public CoARInvoiceDetails Details { get; } = new CoARInvoiceDetails();
        public double DiscountRate { get; set; }
        public int FreightTaxFlag { get; set; }
        public int FreightTaxFlagID { get; set; }
        public int Period { get; set; }
        public string ShipToName;
        public string ShipToAddress;
        public string ShipToCity;
        public string ShipToState;
        public string ShipToCountry;
        public string ShipToZip;

        public static int GetIdForNumber(string invoiceNumber)
        {
            return Lookup.IdForNumber("ARInvoices", "InvoiceID", "InvoiceNumber", invoiceNumber);
        }

        public void Load(int invoiceID)
        {
            SQLString sq = new SQLString("SELECT InvoiceID, BillToID, Due FROM ARInvoices WHERE InvoiceID = [@InvoiceID]");
            sq.addID("@InvoiceID", invoiceID);
            Results rs = null;
            try
            {
                if (!Connection.ExecuteSQLStringWithRs(sq, out rs))
                    throw new ApplicationException("Invoice " + invoiceID + " not found.");
                InvoiceID = rs.FieldValueID("InvoiceID");
                BillToID = rs.NZFieldValueID("BillToID");
                Due = rs.FieldValueCurrency("Due");
            }
            finally
            {
                Connection.CloseResults(rs);
            }
        }
    }

    public class CoARAPReceivablePayable
    {
        public currency OpenAmount { get; set; }
    }

    public class CoGLAccount
    {
        public static int GetIDForNumber(string accountNumber)
        {
            return Lookup.IdForNumber("GLAccounts", "AccountID", "AccountNumber", accountNumber);
        }
    }

    public class CoARCustomer
    {
        public static int GetIdForNumber(string customerNumber)
        {
            return Lookup.IdForNumber("ARCustomers", "CustomerID", "CustomerNumber", customerNumber);
        }

        public void Load(object connection, int customerID) { throw Lookup.NotHere("Loading a customer record"); }
        public void Save() { throw Lookup.NotHere("Saving a customer"); }

        public bool Active { get; set; }
        public string Address { get; set; }
        public bool AllowAutoMeterRequests { get; set; }
        public bool AllowAutoOnHoldUpdates { get; set; }
        public int ARContactID { get; set; }
        public string Attn { get; set; }
        public int BillToID { get; set; }
        public int BranchID { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
        public string County { get; set; }
        public string CustomerName { get; set; }
        public int DecisionContactID { get; set; }
        public string Email { get; set; }
        public int EquipmentContactID { get; set; }
        public string Fax { get; set; }
        public int LocationID { get; set; }
        public int MeterContactID { get; set; }
        public int OnHoldCodeID { get; set; }
        public string Phone1 { get; set; }
        public string Phone2 { get; set; }
        public bool Prospect { get; set; }
        public string Remarks { get; set; }
        public bool RequirePONum { get; set; }
        public int SalesRepID { get; set; }
        public int ShipMethodID { get; set; }
        public string State { get; set; }
        public int TaxCodeID { get; set; }
        public bool Taxable { get; set; }
        public string WebSite { get; set; }
        public int CustomerID { get; set; }
        public string CustomerNumber { get; set; }
        public string TaxNumber { get; set; }
        public int TaxExemptCodeID { get; set; }
        public string Zip { get; set; }
    }
}
