/*
 * Reads general-ledger reference rows into model lists: departments, distribution codes, accounts
 * and branches. It also offers three existence checks and one cashbook ID lookup. Each list reader
 * builds an EXEC text with bracketed placeholders, binds each one from the filter object with
 * addString, and runs it through Connection.ExecuteSQLStringWithRs. It then copies every row into
 * a new model and closes the result set with Connection.CloseResults. The existence checks run a
 * COUNT(*) query and compare its first column with zero. The class keeps no fields, so calls share
 * no state and need no particular order.
 */
using DG.DB;
using System.Collections.Generic;
using System.Linq;
using SyviZo.Filters;
using SyviZo.Models;

namespace SolmeNo
{
    /// <summary>
    /// Static holder with no fields; every method reaches the database only through SQLString,
    /// Results and Connection, and each one opens and closes its own result set.
    /// </summary>
    public static class GLUtils
    {


        #region Get Depts
        /// <summary>
        /// Returns one ESN_Dept per row the procedure yields. If execution reports failure, the
        /// list comes back empty rather than null, so callers can iterate it without a null check.
        /// </summary>
        public static List<ESN_Dept> GetDepts(DeptFilters filters)
        {
            List<ESN_Dept> tests = new List<ESN_Dept>();
            // Accumulates the statement text and the bound values together; the same object is
            // passed to the executor below.
            SQLString sql = new SQLString();

            // The text is built in pieces, and every piece but the last ends with a comma so the
            // parameter list stays well formed. Each [@Name] marker is paired with the addString
            // call of the same name below, so renaming one means renaming both.
            sql.Append("EXEC _esn.ESN_GetDepts ");
            sql.Append("@vs_DeptNumber =  [@DeptNumber], ");
            sql.Append("@vs_DeptName =  [@DeptName], ");
            sql.Append("@vs_Remarks =  [@Remarks], ");
            sql.Append("@vd_CreateDate =  [@CreateDate], ");
            sql.Append("@vd_LastUpdate =  [@LastUpdate], ");
            sql.Append("@vs_Active = [@Active]");

            // The two date filters and the Active flag go through addString exactly like the text
            // filters; placeholder names here must match those in the EXEC text character for
            // character.
            sql.addString("@DeptNumber", filters.DeptNumber);
            sql.addString("@DeptName", filters.DeptName);
            sql.addString("@Remarks", filters.Remarks);
            sql.addString("@CreateDate", filters.CreateDate);
            sql.addString("@LastUpdate", filters.LastUpdate);
            sql.addString("@Active", filters.Active);

            // Declared without a value because the executor assigns it as an out argument, which
            // is what makes the later CloseResults call legal on every path.
            Results rs;
            // ExecuteSQLStringWithRs reports success through its return value and hands back the
            // rows through rs; on false the loop is skipped and the empty list is returned.
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Each field is read by column name from the current row, so renaming a column
                    // in the procedure's output means changing the string here. Both dates pass
                    // through Utils.SetDateTimeToNullIfDateTimeMin before they reach the model.
                    ESN_Dept test = new ESN_Dept
                    {
                        DeptID = rs.NZFieldValueID("DeptID"),
                        DeptNumber = rs.NZFieldValueString("DeptNumber"),
                        DeptName = rs.NZFieldValueString("DeptName"),
                        Remarks = rs.NZFieldValueString("Remarks"),
                        NoteID = rs.NZFieldValueID("NoteID"),
                        NoteCount = rs.NZFieldValueInt("NoteCount"),
                        Active = rs.NZFieldValueBool("Active"),
                        CreateDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("CreateDate")),
                        LastUpdate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("LastUpdate"))
                    };
                    tests.Add(test);
                    // MoveNext is the only call in the loop that advances rs, so the
                    // HasMoreRecords test relies on it being reached after every Add.
                    rs.MoveNext();
                }
            }
            // Sits outside the if, so the result set is closed whether or not execution reported
            // success.
            Connection.CloseResults(rs);
            return tests;
        }
        #endregion

        #region Get Distribution Codes
        /// <summary>
        /// Same build, bind, execute and copy sequence as GetDepts, with five filters; unlike
        /// departments, these rows carry no NoteID or NoteCount.
        /// </summary>
        public static List<ESN_DistributionCode> GetDistributionCodes(DistributionCodeFilters filters)
        {
            List<ESN_DistributionCode> tests = new List<ESN_DistributionCode>();
            SQLString sql = new SQLString();

            sql.Append("EXEC _esn.ESN_GetDistributionCodes ");
            sql.Append("@vs_DistributionCode =  [@DistributionCode], ");
            sql.Append("@vs_Description =  [@Description], ");
            sql.Append("@vd_CreateDate =  [@CreateDate], ");
            sql.Append("@vd_LastUpdate =  [@LastUpdate], ");
            sql.Append("@vs_Active = [@Active]");

            sql.addString("@DistributionCode", filters.DistributionCode);
            sql.addString("@Description", filters.Description);
            sql.addString("@CreateDate", filters.CreateDate);
            sql.addString("@LastUpdate", filters.LastUpdate);
            sql.addString("@Active", filters.Active);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_DistributionCode test = new ESN_DistributionCode
                    {
                        DistributionCodeID = rs.NZFieldValueID("DistributionCodeID"),
                        DistributionCode = rs.NZFieldValueString("DistributionCode"),
                        Description = rs.NZFieldValueString("Description"),
                        Active = rs.NZFieldValueBool("Active"),
                        CreateDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("CreateDate")),
                        LastUpdate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("LastUpdate"))
                    };
                    tests.Add(test);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return tests;
        }
        #endregion

        #region Get Account
        /// <summary>
        /// Same sequence as GetDepts with eight filters. The filter and procedure parameter use the
        /// name AcctProtectionType, while the column read back is AccountProtectionType, so keep
        /// the two spellings apart when editing.
        /// </summary>
        public static List<ESN_Account> GetAccounts(AccountFilters filters)
        {
            List<ESN_Account> tests = new List<ESN_Account>();
            SQLString sql = new SQLString();

            sql.Append("EXEC _esn.ESN_GetGLAccounts ");
            sql.Append("@vs_AccountNumber =  [@AccountNumber], ");
            sql.Append("@vs_AccountName =  [@AccountName], ");
            sql.Append("@vs_AccountType =  [@AccountType], ");
            sql.Append("@vs_AcctProtectionType =  [@AcctProtectionType], ");
            sql.Append("@vs_Remarks =  [@Remarks], ");
            sql.Append("@vd_CreateDate =  [@CreateDate], ");
            sql.Append("@vd_LastUpdate =  [@LastUpdate], ");
            sql.Append("@vs_Active = [@Active]");

            sql.addString("@AccountNumber", filters.AccountNumber);
            sql.addString("@AccountName", filters.AccountName);
            sql.addString("@AccountType", filters.AccountType);
            sql.addString("@AcctProtectionType", filters.AcctProtectionType);
            sql.addString("@Remarks", filters.Remarks);
            sql.addString("@CreateDate", filters.CreateDate);
            sql.addString("@LastUpdate", filters.LastUpdate);
            sql.addString("@Active", filters.Active);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_Account test = new ESN_Account
                    {
                        AccountID = rs.NZFieldValueID("AccountID"),
                        AccountNumber = rs.NZFieldValueString("AccountNumber"),
                        AccountName = rs.NZFieldValueString("AccountName"),
                        AccountType = rs.NZFieldValueString("AccountType"),
                        AccountProtectionType = rs.NZFieldValueString("AccountProtectionType"),
                        Remarks = rs.NZFieldValueString("Remarks"),
                        NoteID = rs.NZFieldValueID("NoteID"),
                        NoteCount = rs.NZFieldValueInt("NoteCount"),
                        Active = rs.NZFieldValueBool("Active"),
                        CreateDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("CreateDate")),
                        LastUpdate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("LastUpdate"))
                    };
                    tests.Add(test);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);
            return tests;
        }
        #endregion

        #region Get Branch
        /// <summary>
        /// Same sequence as GetDepts, plus a MainBranch filter and fourteen optional related
        /// entities on each row.
        /// </summary>
        public static List<ESN_Branch> GetBranches(BranchFilters filters)
        {
            List<ESN_Branch> tests = new List<ESN_Branch>();
            SQLString sql = new SQLString();

            sql.Append("EXEC _esn.ESN_GetBranches ");
            sql.Append("@vs_BranchNumber =  [@BranchNumber], ");
            sql.Append("@vs_BranchName =  [@BranchName], ");
            sql.Append("@vs_BranchNameExternal =  [@BranchNameExternal], ");
            sql.Append("@vs_Remarks =  [@Remarks], ");
            sql.Append("@vd_CreateDate =  [@CreateDate], ");
            sql.Append("@vd_LastUpdate =  [@LastUpdate], ");
            // MainBranch follows Active, so the trailing comma in this piece is what separates the
            // two parameters; its value is the last addString bind below.
            sql.Append("@vs_Active = [@Active],"); 
            sql.Append("@vs_MainBranch = [@MainBranch]");

            sql.addString("@BranchNumber", filters.BranchNumber);
            sql.addString("@BranchName", filters.BranchName);
            sql.addString("@BranchNameExternal", filters.BranchNameExternal);
            sql.addString("@Remarks", filters.Remarks);
            sql.addString("@CreateDate", filters.CreateDate);
            sql.addString("@LastUpdate", filters.LastUpdate);
            sql.addString("@Active", filters.Active);
            sql.addString("@MainBranch", filters.MainBranch); 

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sql, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Each related entity is built only when its ID column is nonzero and is null
                    // otherwise. For example, CustomerID 0 gives Customer = null, while CustomerID
                    // 42 gives a RelatedEntity with id 42, Code from CustomerNumber and
                    // Description from CustomerName. The ID column is read twice per entity, once
                    // for the test and once for id.
                    ESN_Branch test = new ESN_Branch
                    {
                        BranchID = rs.NZFieldValueID("BranchID"),
                        BranchNumber = rs.NZFieldValueString("BranchNumber"),
                        BranchName = rs.NZFieldValueString("BranchName"),
                        BranchNameExternal = rs.NZFieldValueString("BranchNameExternal"),
                        Address = rs.NZFieldValueString("Address"),
                        City = rs.NZFieldValueString("City"),
                        State = rs.NZFieldValueString("State"),
                        Zip = rs.NZFieldValueString("Zip"),
                        Country = rs.NZFieldValueString("Country"),
                        County = rs.NZFieldValueString("County"),
                        Phone1 = rs.NZFieldValueString("Phone1"),
                        Phone2 = rs.NZFieldValueString("Phone2"),
                        Fax = rs.NZFieldValueString("Fax"),
                        EIN = rs.NZFieldValueString("EIN"),
                        Customer = rs.NZFieldValueID("CustomerID") != 0 ? new RelatedEntity 
                                                                            { 
                                                                                id = rs.NZFieldValueID("CustomerID"),
                                                                                Code = rs.NZFieldValueString("CustomerNumber"),
                                                                                Description = rs.NZFieldValueString("CustomerName")
                                                                            } : null,
                        BillCode = rs.NZFieldValueID("BillCodeID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("BillCodeID"),
                            Code = rs.NZFieldValueString("BillCode"),
                            Description = rs.NZFieldValueString("BillCodeDescription")
                        } : null,
                        DefaultARBranch = rs.NZFieldValueID("DefaultARBranchID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultARBranchID"),
                            Code = rs.NZFieldValueString("DefaultARBranchNumber"),
                            Description = rs.NZFieldValueString("DefaultARBranchName")

                        } : null,
                        DefaultAPBranch = rs.NZFieldValueID("DefaultAPBranchID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultAPBranchID"),
                            Code = rs.NZFieldValueString("DefaultAPBranchNumber"),
                            Description = rs.NZFieldValueString("DefaultAPBranchName")
                        } : null,
                        DefaultPORemitBranch = rs.NZFieldValueID("DefaultPORemitBranchID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultPORemitBranchID"),
                            Code = rs.NZFieldValueString("DefaultPORemitBranchNumber"),
                            Description = rs.NZFieldValueString("DefaultPORemitBranchName")
                        } : null,
                        DefaultWarehouse = rs.NZFieldValueID("DefaultWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DefaultWarehouseID"),
                            Code = rs.NZFieldValueString("DefaultWarehouseNumber"),
                            Description = rs.NZFieldValueString("DefaultWarehouseDescription")
                        } : null,
                        PreAssemblyWarehouse = rs.NZFieldValueID("PreAssemblyWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("PreAssemblyWarehouseID"),
                            Code = rs.NZFieldValueString("PreAssemblyWarehouseNumber"),
                            Description = rs.NZFieldValueString("PreAssemblyWarehouseDescription")
                        } : null,
                        PostAssemblyWarehouse = rs.NZFieldValueID("PostAssemblyWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("PostAssemblyWarehouseID"),
                            Code = rs.NZFieldValueString("PostAssemblyWarehouseNumber"),
                            Description = rs.NZFieldValueString("PostAssemblyWarehouseDescription")
                        } : null,
                        DropShipWarehouse =	 rs.NZFieldValueID("DropShipWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DropShipWarehouseID"),
                            Code = rs.NZFieldValueString("DropShipWarehouseNumber"),
                            Description = rs.NZFieldValueString("DropShipWarehouseDescription")
                        } : null,
                        ReturnsWarehouse = rs.NZFieldValueID("ReturnsWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("ReturnsWarehouseID"),
                            Code = rs.NZFieldValueString("ReturnsWarehouseNumber"),
                            Description = rs.NZFieldValueString("ReturnsWarehouseDescription")
                        } : null,
                        ReturnsUVWarehouse = rs.NZFieldValueID("ReturnsUVWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("ReturnsUVWarehouseID"),
                            Code = rs.NZFieldValueString("ReturnsUVWarehouseNumber"),
                            Description = rs.NZFieldValueString("ReturnsUVWarehouseDescription")
                        } : null,
                        RTVWarehouse = rs.NZFieldValueID("RTVWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("RTVWarehouseID"),
                            Code = rs.NZFieldValueString("RTVWarehouseNumber"),
                            Description = rs.NZFieldValueString("RTVWarehouseDescription")
                        } : null,
                        DisposalWarehouse = rs.NZFieldValueID("DisposalWarehouseID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("DisposalWarehouseID"),
                            Code = rs.NZFieldValueString("DisposalWarehouseNumber"),
                            Description = rs.NZFieldValueString("DisposalWarehouseDescription")
                        } : null,
                        SLACode = rs.NZFieldValueID("SLACodeID") != 0 ? new RelatedEntity
                        {
                            id = rs.NZFieldValueID("SLACodeID"),
                            Code = rs.NZFieldValueString("SLACode"),
                            Description = rs.NZFieldValueString("SLACodeDescription")
                        } : null,
                        Remarks = rs.NZFieldValueString("Remarks"),
                        NoteID = rs.NZFieldValueID("NoteID"),
                        NoteCount = rs.NZFieldValueInt("NoteCount"),
                        Active = rs.NZFieldValueBool("Active"),
                        CreateDate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("CreateDate")),
                        LastUpdate = Utils.SetDateTimeToNullIfDateTimeMin(rs.NZFieldValueDateTime("LastUpdate")),
                        MainBranch = rs.NZFieldValueBool("MainBranch")
                    };
                    tests.Add(test);
                    rs.MoveNext();
                }
            }
            // Closed on both the success and failure paths, as in the other readers.
            Connection.CloseResults(rs);
            return tests;
        }
        #endregion

        #region GLAccountExists

        /// <summary>
        /// Counts GLAccounts rows whose AccountNumber equals the argument and reports true for any
        /// count above zero; 0 gives false, while 1, or a duplicate count of 2, gives true.
        /// </summary>
        public static bool GLAccountExists(string account)
        {
            SQLString sql = new SQLString("SELECT COUNT(*) FROM GLAccounts WHERE AccountNumber=[@AccountNumber]");
            sql.addString("@AccountNumber", account);
            Results rs;
            // Unlike the list readers, this does not branch on the returned flag; it goes straight
            // to reading the COUNT(*) value from rs.
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            // COUNT(*) is the only column selected, so index 0 holds it; for example a count of 3
            // makes 0 < 3 true.
            bool exists = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);
            return exists;
        }

        #endregion

        #region AccountTypeExists

        /// <summary>
        /// Same COUNT(*) test as GLAccountExists, against the AccountType column of GLAccountTypes.
        /// </summary>
        public static bool AccountTypeExists(string accountType)
        {
            SQLString sql = new SQLString("SELECT COUNT(*) FROM GLAccountTypes WHERE AccountType=[@AccountType]");
            sql.addString("@AccountType", accountType);
            Results rs;
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            bool exists = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);
            return exists;
        }

        #endregion


        #region AccountProtectionTypeExists

        /// <summary>
        /// Same COUNT(*) test, against GLAcctProtectionTypes; the table, column and placeholder all
        /// use the Acct spelling.
        /// </summary>
        public static bool AccountProtectionTypeExists(string accountProtectionType)
        {
            SQLString sql = new SQLString("SELECT COUNT(*) FROM GLAcctProtectionTypes WHERE AcctProtectionType=[@AcctProtectionType]");
            sql.addString("@AcctProtectionType", accountProtectionType);
            Results rs;
            Connection.ExecuteSQLStringWithRs(sql, out rs);
            bool exists = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);
            return exists;
        }

        #endregion

        #region GetCashbookAccountIDFromNumber

        /// <summary>
        /// Finds the AccountID for a GL account number, but only for accounts that also have a
        /// CBAccounts row, because of the inner join; returns 0 when the lookup throws.
        /// </summary>
        public static int GetCashbookAccountIDFromNumber(string accountNumber)
        {
            int id;
            SQLString sql = new SQLString();
            // Matches with LIKE rather than the = used by the existence checks; a value with no
            // wildcard characters behaves essentially as an equality test.
            sql.Append("SELECT cba.AccountID FROM CBAccounts cba INNER JOIN GLAccounts gla ON cba.AccountID = gla.AccountID " +
                            "WHERE gla.AccountNumber LIKE [@AccountNumber]");
            sql.addString("@AccountNumber", accountNumber);
            try
            {
                // Receives the text from getSQLString rather than the SQLString object the readers
                // pass, and no result set is opened or closed here.
                id = Connection.GetSingleDBValueInt(sql.getSQLString());
            }
            catch
            {
                // Any exception becomes 0, so callers see 0 both for a failed query and for a
                // lookup that produced 0.
                id = 0;
            }

            return id;
        }

        #endregion
    }
}
