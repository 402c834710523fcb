/*
 * Reads customer data through the DG.DB command and result wrappers. A stored procedure lists the
 * customers with meters due in a date range. An aging procedure and a finance-charge query
 * together build a balance report. Other queries fetch a branch's default warehouse, customer
 * aliases and a live aged balance. Each reader executes, walks rows while HasMoreRecords is true,
 * and closes the results whether or not execution succeeded; instance methods need CustomerID,
 * CustomerNumber or BranchID set first, while the static ones take their key as an argument.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DG.DB.Utils;

namespace SolmeNo
{

    /// <summary>
    /// The instance properties supply the keys for the instance queries: GetCustomerBalance uses
    /// both CustomerID and CustomerNumber, and GetDefaultWarehouse uses BranchID.
    /// </summary>
    public class ESN_Customer
    {
        public int CustomerID { get; set; }
        public string CustomerNumber { get; set; }
        public bool RequirePONumber { get; set; }
        public string BlanketPO { get; set; }
        public bool Taxable { get; set; }
        public int BranchID { get; set; }

        /// <summary>
        /// Each procedure row becomes one CustomerListDetail, added in row order. If execution
        /// fails or returns no rows, no detail is added, so the result's Details property returns
        /// null rather than an empty array.
        /// </summary>
        public CustomerListData GetMeterDueCustomerList(DateTime dtBegDate, DateTime dtEndDate)
        {
            //Returns customers that have meters due between the provided dates.
            CustomerListData retVal = new CustomerListData();

            DG.DB.Command cm = new DG.DB.Command();
            cm.SetProcedure("JALDETIX_GetMeterDueCustomers"); 
            cm.AddDate("@dt_begDate", dtBegDate);
            cm.AddDate("@dt_endDate", dtEndDate);

            DG.DB.Results rs;

            if (DG.DB.Connection.ExecuteCommandWithRs(cm, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    CustomerListDetail dt = new CustomerListDetail();
                    dt.CustomerID = rs.NZFieldValueID("CustomerID");
                    dt.CustomerNumber = rs.NZFieldValueString("CustomerNumber");
                    dt.CustomerName = rs.NZFieldValueString("CustomerName");
                    dt.Active = rs.NZFieldValueBool("Active");

                    retVal.AddDetail(dt);

                    rs.MoveNext();
                }
            }

            // Sits outside the if so it runs on both the success and the failure path.
            DG.DB.Connection.CloseResults(rs);
            
            return retVal;
        }

        /// <summary>
        /// Combines two sources keyed differently: AccountBalance comes from the aging procedure by
        /// CustomerID, and FinanceCharge from a query by CustomerNumber. Both properties must
        /// therefore refer to the same customer.
        /// </summary>
        public ESN_CustomerBalanceReport GetCustomerBalance()
        {
            var balanceReport = new ESN_CustomerBalanceReport();
            balanceReport.AccountBalance = GetCustomerAccountBalance(this.CustomerID);

            // Sums Due over the invoices with Source 'FC' and TransactionTypeID 4, 5 or 6 that are
            // billed to customers with this number, grouped per BillToID.
            DG.DB.SQLString sql = new DG.DB.SQLString(@"SELECT SUM(i.Due) [TotalFinanceCharges] ");
            sql.Append("FROM ARInvoices i ");
            sql.Append("INNER JOIN ARCustomers c ON c.CustomerID = i.BillToID ");
            sql.Append("WHERE Source = 'FC'  ");
            sql.Append("AND TransactionTypeID in (4,5,6) ");
            sql.Append("AND c.CustomerNumber = [@CustomerNumber] ");
            sql.Append("GROUP BY i.BillToID ");
            sql.addString("@CustomerNumber", this.CustomerNumber);

            DG.DB.Results rs;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords())
            {
                // When no invoice matches, no row comes back and FinanceCharge keeps its default
                // of 0.
                balanceReport.FinanceCharge = (double)rs.FieldValueCurrency("TotalFinanceCharges");
            }
            
            balanceReport.CustomerNumber = this.CustomerNumber;

            DG.DB.Connection.CloseResults(rs);

            return balanceReport;
        }

        /// <summary>
        /// Runs the aging procedure with five output parameters but returns only the current amount
        /// plus the past-due amount. For example, 250.00 current and 75.50 past due give 325.50.
        /// </summary>
        public static double GetCustomerAccountBalance(int iCustomerID)
        {
            DG.DB.Command cm = new DG.DB.Command();
            cm.SetProcedure("AR_AgingCurrentForCustomer");
            cm.AddInt("@vi_CustomerID", iCustomerID);
            cm.AddCurrency("@vm_AmountCurrent", 0, DG.DB.Command.ParameterDirection.Output);
            cm.AddCurrency("@vm_Amount1To30", 0, DG.DB.Command.ParameterDirection.Output);
            cm.AddCurrency("@vm_Amount31To60", 0, DG.DB.Command.ParameterDirection.Output);
            cm.AddCurrency("@vm_Amount61Plus", 0, DG.DB.Command.ParameterDirection.Output);
            cm.AddCurrency("@vm_AmountPastDue", 0, DG.DB.Command.ParameterDirection.Output);
            DG.DB.Connection.ExecuteCommand(cm);

            return (double)((cm.NZParameterCurrency("@vm_AmountCurrent")) + (cm.NZParameterCurrency("@vm_AmountPastDue")));
        }

        /// <summary>
        /// Looks up DefaultWarehouseID for the branch by BranchID. It returns Basic.IDNull when no
        /// branch row matches or the query fails.
        /// </summary>
        public int GetDefaultWarehouse()
        {
            int defaultWarehouseID = DG.DB.Utils.Basic.IDNull;
            
            DG.DB.SQLString sql = new DG.DB.SQLString("SELECT DefaultWarehouseID FROM GLBranches WHERE BranchID=[@BranchID]");
            sql.addInt("@BranchID", BranchID);
            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs) && rs.HasMoreRecords())
            {
                defaultWarehouseID = rs.FieldValueInt(0);
            }

            DG.DB.Connection.CloseResults(rs);

            return defaultWarehouseID;
        }

        /// <summary>
        /// OBJECT_ID with type 'U' is non-null only for an existing user table, so the query
        /// returns 1 or 0. GetCustomerAliases joins dbo.ARCustomerAliases, so this check lets
        /// callers skip that query where the table is absent.
        /// </summary>
        public static bool CustomerAliasTableExist()
        {
            DG.DB.SQLString sql = new DG.DB.SQLString("SELECT CASE WHEN OBJECT_ID(\'dbo.ARCustomerAliases\', \'U\') IS NOT NULL THEN 1 ELSE 0 END as ARCustomerAliases");

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                if (rs.NZFieldValueInt("ARCustomerAliases") == 1)
                {
                    // Results are closed here because the early return skips the close below.
                    DG.DB.Connection.CloseResults(rs);
                    return true;
                }
            }
            DG.DB.Connection.CloseResults(rs);
            return false;

        }

        /// <summary>
        /// Returns every alias row for the customer number. An unknown number or a failed query
        /// gives an empty list, never null.
        /// </summary>
        public static List<ESN_CustomerAliases> GetCustomerAliases(string customerNumber)
        {
            var aliases = new List<ESN_CustomerAliases>();
            DG.DB.SQLString sql = new DG.DB.SQLString("SELECT arca.Alias FROM ARCustomers arc inner join ARCustomerAliases arca on arc.CustomerID = arca.CustomerID where arc.CustomerNumber = [@CustomerNumber]");
            sql.addString("@CustomerNumber", customerNumber);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    var customerAlias = new ESN_CustomerAliases();
                    customerAlias.CustomerAlias = rs.NZFieldValueString("Alias");
                    aliases.Add(customerAlias);

                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return aliases;
        }
      
        /// <summary>
        /// Reads two result sets from the procedure: the first supplies the aging buckets, and the
        /// second the total, the dates, the last payment, open credits and the credit limit.
        /// </summary>
        public static ESN_ARCustomerBalance GetLiveARCustomerBalance(int iCustomerID)
        {
            var customerBalance = new ESN_ARCustomerBalance();

            DG.DB.Command cm = new DG.DB.Command();
            cm.SetProcedure("_jaldetix.JALDETIX_GetLiveARCustomerBalance");
            cm.AddInt("@CustomerID", iCustomerID);

            DG.DB.Results rs;
            if (DG.DB.Connection.ExecuteCommandWithRs(cm, out rs))
            {
                // Each row overwrites the same fields, so the last row wins; with no rows the
                // buckets stay 0.
                while (rs.HasMoreRecords())
                {
                    customerBalance.Due30Days = Convert.ToDecimal(rs.NZFieldValueDouble("Due30Days"));
                    customerBalance.Due60Days = Convert.ToDecimal(rs.NZFieldValueDouble("Due60Days"));
                    customerBalance.Due90Days = Convert.ToDecimal(rs.NZFieldValueDouble("Due90Days"));
                    customerBalance.Due120Days = Convert.ToDecimal(rs.NZFieldValueDouble("Due120Days"));
                    customerBalance.DueOver120Days = Convert.ToDecimal(rs.NZFieldValueDouble("DueOver120Days"));
                    rs.MoveNext();
                }
                // Advances to the second result set before the summary fields are read.
                rs.NextResults();
                // With no summary row, the amounts stay 0 and both dates stay DateTime.MinValue.
                while (rs.HasMoreRecords())
                {                    
                    customerBalance.TotalDue = Convert.ToDecimal(rs.NZFieldValueDouble("TotalDue"));
                    customerBalance.LastPaymentDate = rs.NZFieldValueDateTime("LastPaymentDate");
                    customerBalance.LastSaleDate = rs.NZFieldValueDateTime("LastSaleDate");
                    customerBalance.LastPaymentAmount = Convert.ToDecimal(rs.NZFieldValueDouble("LastPaymentAmount"));
                    customerBalance.OpenCredits = Convert.ToDecimal(rs.NZFieldValueDouble("OpenCredits"));
                    customerBalance.CreditLimit = Convert.ToDecimal(rs.NZFieldValueDouble("CreditLimit"));
                    rs.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(rs);

            return customerBalance;
        }
            
    }

    /// <summary>
    /// WebFeatures is an int kept beside the bool flags, and nothing here converts between them.
    /// </summary>
    public class ESN_CustomerContactWebRights
    {
        public int WebFeatures { get; set; }        
        public bool Equipment { get; set; }
        public bool SalesOrders { get; set; }
        public bool ServiceCalls { get; set; }
        public bool MeterEntry { get; set; }
        public bool AccountHistory { get; set; }
        public bool ServiceHistory { get; set; }
        public bool OrderByCategory { get; set; }
        public bool UserManagement { get; set; }
        public bool PropagateToLocations { get; set; }

    }

    public class CustomerSalesRep { 
        public string CustomerNumber { get; set; }
        public string SalesRep { get; set; }
        public string EmailAddress { get; set; }
        public string Name { get; set; }
        public string SalesRepPosition { get; set; }

    }
}
