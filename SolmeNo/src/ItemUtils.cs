/*
 * Looks up inventory records (items, models, makes, categories, codes, units, warehouses, bins,
 * expense codes) by their text keys or IDs and maps result rows onto small entity objects, giving
 * back null, 0, false or an empty list when nothing is found. Most methods follow one sequence:
 * build a SQLString with bracketed [@Name] placeholders, bind values with add* calls, run it
 * through DG.DB.Connection, read the current row by column name or index, then CloseResults. No
 * state is kept between calls. GetPreviousItemByOEMNumber chains into GetItem for its second step.
 * One method runs a catalog stored procedure, writes the rows to a CSV, zips and uploads it over
 * SFTP, and reports the outcome in a status object instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DG.DB;

namespace SolmeNo
{
    /// <summary>
    /// Static helpers only; the class holds no fields, and each method builds, runs and closes its
    /// own query or command.
    /// </summary>
    public class ItemUtils
    {
        /// <summary>
        /// Loads the basic item fields (ID, item number, description, tax flag) for an exact item
        /// number. When the execute call returns true the current row is mapped into a new
        /// ESN_Item; otherwise null comes back. GetPreviousItemByOEMNumber uses this for its final
        /// lookup.
        /// </summary>
        public static ESN_Item GetItem(string sItem)
        {
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_Item oItem;


            oSQLString.Append("SELECT ItemID, Item, Description, TaxFlag FROM ICItems ");
            oSQLString.Append("WHERE Item = [@Item] ");
            oSQLString.addString("@Item", sItem);

            DG.DB.Results oResults;

            // The field reads take values from the open result set, so CloseResults has to come
            // after them, not before.
            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oItem = new ESN_Item();

                oItem.ItemID = oResults.FieldValueID("ItemID");
                oItem.Item = oResults.FieldValueString("Item");
                oItem.Description = oResults.FieldValueString("Description");
                oItem.TaxFlag = oResults.FieldValueInt("TaxFlag");

                DG.DB.Connection.CloseResults(oResults);

                return oItem;
            }
            else
            {
                // The false branch still closes oResults before returning null.
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Loads the full item picture for an exact item number: codes, category, units, cost and
        /// price, quantity on hand, notes and the linked model with its make and model category.
        /// Nested objects such as ItemCategory, Model, Model.Make and UnitOfMeasure are written
        /// through member access, so they must already exist on a new ESN_Item or these assignments
        /// throw NullReferenceException. Null comes back when the execute call returns false.
        /// </summary>
        public static ESN_Item GetItemExtended(string sItem)
        {
            SQLString oSQLString = new SQLString();
            Results oResults;

            // ICUnits and ICCategories are inner-joined, so an item with no matching unit or
            // category row produces no row; every other join is LEFT, leaving NULL columns when
            // model, make, codes, weight unit or note are absent. ItemType is a bit mask:
            // InventoryCodeID sets 1, ExpenseCodeID sets 2, SalesCodeID sets 4, so an item with
            // inventory and sales codes gets 1|4 = 5. ItemTypeDescription instead picks one name
            // by precedence Inventory, Expense, Sales, so that same item reads 'Inventory'; with
            // none of the three it reads 'Undefined'.
            oSQLString.Append("SELECT TOP 1" +
                                 "it.ItemID, " +
                                 "it.Item, " +
                                 "it.Description, " +
                                 "it.Cost, " +
                                 "it.BarCode, " +
                                 "it.Serialized, " +
                                 "it.WebEnabled, " +
                                 "it.UMID, " +
                                 "um.TextID [UnitOfMeasure], " +
                                 "it.CategoryID, " +
                                 "ct.Category,  " +
                                 "it.Yield, " +
                                 "it.SalesCodeID, " +
                                 "ics.SalesCode, " +
                                 "it.Weight, " +
                                 "it.WeightUMID, " +
                                 "umw.TextID [WeightUnitofMeasure], " +
                                 "it.ModelID, " +
                                 "m.Model, " +
                                 "m.MakeID, " +
                                 "mk.Make, " +
                                 "it.TaxFlag, " +
                                 "it.OnHandQty, " +
                                 "it.Ordered, " +
                                 "it.Allocated, " +
                                 "it.EnableDefaultPrice, " +
                                 "it.DefaultPrice, " +
                                 "it.Active, " +
                                 "it.Remarks, " +
                                 "it.StandardQty, " +
                                 "it.DefectiveQty, " +
                                 "it.UnavailableQty, " +
                                 "it.ExpenseCodeID, " +
                                 "(CASE WHEN it.InventoryCodeID IS NOT NULL THEN 1 ELSE 0 END | " +
                                 "CASE WHEN it.ExpenseCodeID IS NOT NULL THEN 2 ELSE 0 END | " +
                                 "CASE WHEN it.SalesCodeID IS NOT NULL THEN 4 ELSE 0 END) " +
                                 " [ItemType], " +
                                 "(CASE WHEN it.InventoryCodeID IS NOT NULL THEN 'Inventory' ELSE " +
                                 "(CASE WHEN it.ExpenseCodeID IS NOT NULL THEN 'Expense' ELSE " +
                                 "(CASE WHEN it.SalesCodeID IS NOT NULL THEN 'Sales' ELSE " +
                                 "'Undefined' " +
                                 "END) " +
                                 "END) " +
                                 "END) " +
                                 " [ItemTypeDescription], " +
                                 "sc.Category [ServiceCodeCategory], " +
                                 "it.EquipmentCodeID, " +
                                 "ec.EquipmentCode, " +
                                 "it.ServiceCodeID, " +
                                 "sc.ServiceCode, " +
                                 "it.InventoryCodeID, " +
                                 "ic.InventoryCode, " +
                                 "it.OEMNumber, " +
                                 "it.IsOEMCompatibleItem, " +
                                 "it.IsReturnable, " +
                                 "it.PrefMfgNumber, " +
                                 "m.Active [ModelActive], " +
                                 "m.Description [ModelDescription], " +
                                 "m.IsHost [ModelIsHost], " +
                                 "m.IsAccessory [ModelIsAccessory], " +
                                 "m.ModelCategoryID, " +
                                 "mc.ModelCategory, " +
                                 "m.IsMetered, " +
                                 "m.IntroductionDate, " +
                                 "m.MfgDiscontinuedDate, " +
                                 "m.ServiceDiscontinuedDate, " +
                                 "it.NoteID, " +
                                 "notes.Note, " +
                                 "it.NoteCount " +
                                 " FROM ICItems it " +
                                 "INNER JOIN ICUnits um ON it.UMID = um.ID " +
                                 "INNER JOIN ICCategories ct ON it.CategoryID = ct.CategoryID " +
                                 "LEFT JOIN ICSalesCodes ics on it.SalesCodeID = ics.SalesCodeID " +
                                 "LEFT JOIN ICUnits umw ON it.WeightUMID = umw.ID " +
                                 "LEFT JOIN ICModels m ON it.ModelID = m.ModelID " + 
                                 "LEFT JOIN ICMakes mk ON m.MakeID = mk.MakeID " +
                                 "LEFT JOIN ICEquipmentCodes ec ON it.EquipmentCodeID = ec.EquipmentCodeID " +
                                 "LEFT JOIN ICServiceCodes sc ON it.ServiceCodeID = sc.ServiceCodeID " +
                                 "LEFT JOIN ICInventoryCodes ic ON it.InventoryCodeID = ic.InventoryCodeID " +
                                 "LEFT JOIN ICModelCategories mc ON m.ModelCategoryID = mc.ModelCategoryID " + 
                                 "LEFT JOIN ICItemNotes notes ON it.NoteID = notes.NoteID");

            oSQLString.Append(" WHERE it.Item = [@Item]");
            oSQLString.addString("@Item", sItem);

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                ESN_Item oItem = new ESN_Item();

                // ItemID uses the plain reader, while the remaining columns, many of which can be
                // NULL through the LEFT JOINs, go through the NZ-prefixed readers.
                oItem.ItemID = oResults.FieldValueID("ItemID");
                oItem.Item = oResults.NZFieldValueString("Item");
                oItem.ItemCategory.CategoryID = oResults.NZFieldValueID("CategoryID");
                oItem.ItemCategory.Category = oResults.NZFieldValueString("Category");
                oItem.EquipmentCode.ID = oResults.NZFieldValueID("EquipmentCodeID");
                oItem.EquipmentCode.Code = oResults.NZFieldValueString("EquipmentCode");
                oItem.InventoryCode.ID = oResults.NZFieldValueID("InventoryCodeID");
                oItem.InventoryCode.Code = oResults.NZFieldValueString("InventoryCode");
                oItem.SalesCode.ID = oResults.NZFieldValueID("SalesCodeID");
                oItem.SalesCode.Code = oResults.NZFieldValueString("SalesCode");
                oItem.ServiceCode.ID = oResults.NZFieldValueID("ServiceCodeID");
                oItem.ServiceCode.Code = oResults.NZFieldValueString("ServiceCode");
                oItem.BarCode = oResults.NZFieldValueString("BarCode");
                // Cost and DefaultPrice come from the currency reader and OnHandQty and Weight
                // from the untyped reader; Convert.ToDecimal turns each into a decimal.
                // DefaultPrice is stored as Price.
                oItem.Cost = Convert.ToDecimal(oResults.NZFieldValueCurrency("Cost"));
                oItem.Description = oResults.NZFieldValueString("Description");
                oItem.ItemType = oResults.NZFieldValueInt("ItemType");
                oItem.ItemTypeDescription = oResults.NZFieldValueString("ItemTypeDescription");
                oItem.OEMNumber = oResults.NZFieldValueString("OEMNumber");
                oItem.IsOEMCompatible = oResults.NZFieldValueBool("IsOEMCompatibleItem");
                oItem.OnHandQty = Convert.ToDecimal(oResults.NZFieldValue("OnHandQty"));
                oItem.Price = Convert.ToDecimal(oResults.NZFieldValueCurrency("DefaultPrice"));
                oItem.Active = oResults.NZFieldValueBool("Active");
                oItem.Remarks = oResults.NZFieldValueString("Remarks");
                oItem.NoteID = oResults.NZFieldValueID("NoteID");
                // FullNote is the text from ICItemNotes matched on NoteID, while NoteCount comes
                // from the item row itself.
                oItem.FullNote = oResults.NZFieldValueString("Note");
                oItem.NoteCount = oResults.NZFieldValueInt("NoteCount");
                oItem.Returnable = oResults.NZFieldValueBool("IsReturnable");
                oItem.Serialized = oResults.NZFieldValueBool("Serialized");
                oItem.ServiceCodeCategory = oResults.NZFieldValueString("ServiceCodeCategory");
                oItem.TaxFlag = oResults.NZFieldValueInt("TaxFlag");
                oItem.UnitOfMeasure.ID = oResults.NZFieldValueID("UMID");
                oItem.UnitOfMeasure.TextID = oResults.NZFieldValueString("UnitOfMeasure");
                oItem.Weight = Convert.ToDecimal(oResults.NZFieldValue("Weight"));
                oItem.WeightUnitOfMeasure.ID = oResults.NZFieldValueID("WeightUMID");
                oItem.WeightUnitOfMeasure.TextID = oResults.NZFieldValueString("WeightUnitOfMeasure");
                oItem.Yield = oResults.NZFieldValueInt("Yield");
                oItem.WebEnabled = oResults.NZFieldValueBool("WebEnabled");
                oItem.Model.Model = oResults.NZFieldValueString("Model");
                oItem.Model.Make.MakeID = oResults.NZFieldValueID("MakeID");
                oItem.Model.Make.Make = oResults.NZFieldValueString("Make");
                oItem.Model.Metered = oResults.NZFieldValueBool("IsMetered");
                oItem.Model.Active = oResults.NZFieldValueBool("ModelActive");
                oItem.Model.Description = oResults.NZFieldValueString("ModelDescription");
                oItem.Model.IsHost = oResults.NZFieldValueBool("ModelIsHost");
                oItem.Model.IsAccessory = oResults.NZFieldValueBool("ModelIsAccessory");
                oItem.Model.ModelCategory.ModelCategoryID = oResults.NZFieldValueID("ModelCategoryID");
                oItem.Model.ModelCategory.ModelCategory = oResults.NZFieldValueString("ModelCategory");
                oItem.Model.IntroductionDate = oResults.NZFieldValueDateTime("IntroductionDate");
                oItem.Model.MfgDiscontinuedDate = oResults.NZFieldValueDateTime("MfgDiscontinuedDate");
                oItem.Model.ServiceDiscontinuedDate = oResults.NZFieldValueDateTime("ServiceDiscontinuedDate");

                DG.DB.Connection.CloseResults(oResults);

                return oItem;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Finds the item this bill-to customer most recently ordered under a given OEM number,
        /// then reloads it through GetItem. The first query returns only the item number of the
        /// newest matching SOOrderDetails row by CreateDate; its result set is closed before
        /// GetItem opens its own, so the two never hold results at the same time. Null comes back
        /// when the first execute returns false, and GetItem can also return null.
        /// </summary>
        public static ESN_Item GetPreviousItemByOEMNumber(string OEMNumber, int billToID)
        {
            // Create a SQLString.
            SQLString _sqlString = new SQLString("SELECT TOP 1" + Environment.NewLine +
                                                 "       i.Item" + Environment.NewLine +
                                                 "FROM   SOOrderDetails d" + Environment.NewLine +
                                                 "JOIN   SOOrders       o ON d.SOID=o.SOID" + Environment.NewLine +
                                                 "JOIN   ICItems        i ON d.ItemID=i.ItemID" + Environment.NewLine +
                                                 "WHERE  o.BillToID=[@BillToID]" + Environment.NewLine +
                                                 "AND    i.OEMNumber=[@OEMNumber]" + Environment.NewLine +
                                                 "ORDER BY d.CreateDate DESC");

            // Add the necessary parameters to the SQLString.
            _sqlString.addInt("@BillToID", billToID);
            _sqlString.addString("@OEMNumber", OEMNumber);

            Results _results;

            // Execute the SQLString to get the results to figure out the previous item part number associated with the OEM number.
            if (Connection.ExecuteSQLStringWithRs(_sqlString, out _results))
            {
                // Get the previous item part number associated with the OEM number.
                string prevItemPartNumber = _results.FieldValueString(0);

                // Close the result set.
                Connection.CloseResults(_results);

                // Return the associated item.
                return GetItem(prevItemPartNumber);
            }
            else
            {
                // No results found.
                Connection.CloseResults(_results);
                return null;
            }
        }

        /// <summary>
        /// Resolves an OEM number to one item, loading only ID, item number and tax flag. One match
        /// returns that item, the false branch returns null, and more than one match throws an
        /// ApplicationException whose message is the MULTIPLE_ITEMS_WITH_OEM_NUMBER resource text
        /// with its [OEMNUMBER] token replaced by the number searched; for example two items
        /// sharing OEM number 'A1' throw with 'A1' in the message.
        /// </summary>
        public static ESN_Item GetItemByOEMNumber(string OEMNumber)
        {
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_Item oItem;


            oSQLString.Append("SELECT ItemID, Item, TaxFlag FROM ICItems ");
            oSQLString.Append("WHERE OEMNumber = [@OEMNumber] ");
            oSQLString.addString("@OEMNumber", OEMNumber);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                // The result set is closed before throwing, so the exception does not leave it
                // open.
                if (oResults.RecordCount() > 1)
                {
                    DG.DB.Connection.CloseResults(oResults);
                    throw new ApplicationException(SolmeNo.Resources.ResErrors.MULTIPLE_ITEMS_WITH_OEM_NUMBER.Replace("[OEMNUMBER]", OEMNumber));
                }

                oItem = new ESN_Item();

                oItem.ItemID = oResults.FieldValueID("ItemID");
                oItem.Item = oResults.FieldValueString("Item");
                oItem.TaxFlag = oResults.FieldValueInt("TaxFlag");

                DG.DB.Connection.CloseResults(oResults);

                return oItem;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        public static List<ESN_Item> GetItemList(string sMake, string sModel, string sOEMVendorNumber)
        {
            List<ESN_Item> oItemList = new List<ESN_Item>();
            Results oResults;
            SQLString oSQLString = new SQLString();

            // DISTINCT collapses the repeats the ICItemVendorMfgNumbers LEFT JOIN produces when an
            // item has several manufacturer numbers, since no selected column comes from ivn.
            oSQLString.Append("SELECT DISTINCT it.ItemID, it.Item, it.Active, it.OEMNumber, mk.MakeID, mk.Make, m.ModelID, m.Model, it.Description, it.PrefMfgNumber " +
                              "FROM ICItems it LEFT JOIN ICModels m ON it.ModelID = m.ModelID " +
                              "LEFT JOIN ICMakes mk ON m.MakeID = mk.MakeID " +
                              "LEFT JOIN ICItemVendorMfgNumbers ivn ON ivn.ItemID = it.ItemID " +
                              "WHERE (((it.Item LIKE '%'+[@OEMVendor]+'%') OR " +
                              "(it.PrefMfgNumber LIKE '%'+[@OEMVendor]+'%') OR " +
                              "(ivn.MfgNumber LIKE '%'+[@OEMVendor]+'%')) AND [@OEMVendor] <> '' )");

            // Example: make 'X', model 'Y' and an empty vendor number return only items whose
            // model is 'Y' under make 'X'; vendor number '12' with no make returns only substring
            // matches on '12'; all three empty returns an empty list.
            if (!String.IsNullOrEmpty(sMake) && !String.IsNullOrEmpty(sModel))
                oSQLString.Append(" OR (m.Model = [@Model] AND mk.Make = [@Make])");

            // All three parameters are bound whether or not the make/model clause was appended.
            oSQLString.addString("@Model", sModel);
            oSQLString.addString("@Make", sMake);
            oSQLString.addString("@OEMVendor", sOEMVendorNumber);

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                while (oResults.HasMoreRecords())
                {
                    ESN_Item oItem = new ESN_Item();

                    oItem.Item = oResults.FieldValueString("Item");
                    oItem.Active = oResults.FieldValueBool("Active");
                    oItem.Description = oResults.FieldValueString("Description");
                    oItem.OEMNumber = oResults.FieldValueString("OEMNumber");
                    oItem.Model.Make.MakeID = oResults.NZFieldValueID("MakeID");
                    oItem.Model.Make.Make = oResults.NZFieldValueString("Make");
                    oItem.Model.Model = oResults.NZFieldValueString("Model");
                    oItem.PreMfgNumber = oResults.FieldValueString("PrefMfgNumber");

                    oItemList.Add(oItem);

                    oResults.MoveNext();
                }
            }

            // CloseResults sits after the if, so it runs whether the execute call returned true or
            // false.
            DG.DB.Connection.CloseResults(oResults);

            return oItemList;
        }

        /// <summary>
        /// Exact-name lookup of a model, returning its ID and name, or null when the execute call
        /// returns false. Only the model name is matched, without its make.
        /// </summary>
        public static ESN_Model GetModel(string sModel)
        {
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_Model oModel;


            oSQLString.Append("SELECT ModelID, Model FROM ICModels ");
            oSQLString.Append("WHERE Model = [@Model] ");
            oSQLString.addString("@Model", sModel);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oModel = new ESN_Model();

                oModel.ModelID = oResults.FieldValueID("ModelID");
                oModel.Model = oResults.FieldValueString("Model");

                DG.DB.Connection.CloseResults(oResults);

                return oModel;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Exact-name lookup of a make with its description; null when the execute call returns
        /// false.
        /// </summary>
        public static ESN_Make GetMake(string sMake)
        {
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_Make oMake;


            oSQLString.Append("SELECT MakeID, Make, Description FROM ICMakes ");
            oSQLString.Append("WHERE Make = [@Make] ");
            oSQLString.addString("@Make", sMake);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oMake = new ESN_Make();

                oMake.MakeID = oResults.FieldValueID("MakeID");
                oMake.Make = oResults.FieldValueString("Make");
                oMake.Description = oResults.FieldValueString("Description");

                DG.DB.Connection.CloseResults(oResults);

                return oMake;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Exact-name lookup of a model category; same shape and null rule as GetModel.
        /// </summary>
        public static ESN_ModelCategory GetModelCategory(string sModelCategory)
        {
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_ModelCategory oModelCategory;

            oSQLString.Append("SELECT ModelCategoryID, ModelCategory FROM ICModelCategories ");
            oSQLString.Append("WHERE ModelCategory = [@ModelCategory] ");
            oSQLString.addString("@ModelCategory", sModelCategory);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oModelCategory = new ESN_ModelCategory();

                oModelCategory.ModelCategoryID = oResults.FieldValueID("ModelCategoryID");
                oModelCategory.ModelCategory = oResults.FieldValueString("ModelCategory");

                DG.DB.Connection.CloseResults(oResults);

                return oModelCategory;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Loads one expense code by numeric ID together with its department and GL account, each
        /// packed into a RelatedEntity holding id, code and description.
        /// </summary>
        public static SyviZo.Models.ESN_ExpenseCode GetExpenseCode(int expenseCodeId)
        {
            // ExpenseDept, ExpenseGL and their descriptions are column aliases in the alias =
            // expression form. GLAccounts is inner-joined, so an expense code whose ExpenseGLID
            // has no account row yields no row; GLDepts is a LEFT JOIN, so an absent department
            // leaves the three department columns NULL.
            DG.DB.SQLString oSQLString = new SQLString(
                "SELECT ec.ExpenseCodeID, ec.ExpenseCode, ec.Description, ec.Active, " +
                "ec.CreatorId, ec.UpdatorId, ec.CreateDate, ec.LastUpdate " +
                ", ec.ExpenseDeptID, ExpenseDept = d.DeptNumber, ExpenseDeptDescription = d.DeptName" +
                ", ec.ExpenseGLID, ExpenseGL = a.AccountNumber, ExpenseGLDescription = a.AccountName" +
                " FROM ICExpenseCodes ec" +
                " INNER JOIN GLAccounts a ON ec.ExpenseGLID = a.AccountID" +
                " LEFT JOIN GLDepts d ON ec.ExpenseDeptID = d.DeptID");
            oSQLString.Append(" WHERE ExpenseCodeID = [@ExpenseCodeID] ");
            oSQLString.addID("@ExpenseCodeID", expenseCodeId);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                SyviZo.Models.ESN_ExpenseCode oExpenseCode = new SyviZo.Models.ESN_ExpenseCode
                {
                    ExpenseCodeId = oResults.NZFieldValueID("ExpenseCodeId"),
                    ExpenseCode = oResults.NZFieldValueString("ExpenseCode"),
                    Description = oResults.NZFieldValueString("Description"),
                    Active = oResults.NZFieldValueBool("Active"),
                    CreatorId = oResults.NZFieldValueString("CreatorId"),
                    UpdatorId = oResults.NZFieldValueString("UpdatorId"),
                    CreateDate = oResults.NZFieldValueDateTime("CreateDate"),
                    LastUpdate = oResults.NZFieldValueDateTime("LastUpdate"),
                };
                // The nested entities are read from the same current row after the initializer;
                // all reads use the open result set, so CloseResults has to follow them.
                oExpenseCode.ExpenseDept = new SyviZo.Models.RelatedEntity
                {
                    id = oResults.NZFieldValueID("ExpenseDeptID"),
                    Code = oResults.NZFieldValueString("ExpenseDept"),
                    Description = oResults.NZFieldValueString("ExpenseDeptDescription")
                };
                oExpenseCode.ExpenseGL = new SyviZo.Models.RelatedEntity
                {
                    id = oResults.NZFieldValueID("ExpenseGLID"),
                    Code = oResults.NZFieldValueString("ExpenseGL"),
                    Description = oResults.NZFieldValueString("ExpenseGLDescription")
                };

                DG.DB.Connection.CloseResults(oResults);

                return oExpenseCode;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }


        /// <summary>
        /// Lists models with make, category and flags, optionally narrowed to one make. With Make
        /// null or empty every model is returned, including ones without a make or category,
        /// because both joins are LEFT OUTER; with a make given, the WHERE on ma.Make drops rows
        /// that have no matching make.
        /// </summary>
        public static List<ModelList2> GetModelList2(string Make)
        {
            List<ModelList2> oMakeWiseModelLst = new List<ModelList2>();
            Results oResults;
            SQLString oSQLString = new SQLString();

            // The embedded \n and \t characters only lay out the statement text; SQL treats them
            // as whitespace.
            oSQLString.Append(" SELECT mo.Active, mc.ModelCategory, mo.Description, mo.IsAccessory, mo.IsHost, mo.IsMetered, ma.Make, mo.Model  \n\t                        FROM ICModels mo \n\t                        LEFT OUTER JOIN ICMakes ma ON mo.MakeID=ma.MakeID\n                            LEFT OUTER JOIN ICModelCategories mc on mo.ModelCategoryID=mc.ModelCategoryID");

            if (!String.IsNullOrEmpty(Make))
            {
                // Here the parameter is bound only together with its clause.
                oSQLString.Append(" WHERE ma.Make=[@Make]  ");
                oSQLString.addString("@Make", Make);
            }
            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                while (oResults.HasMoreRecords())
                {
                    ModelList2 oModelList = new ModelList2();
                    // Active and the three Is flags use the plain bool reader, while text columns
                    // that can be NULL through the outer joins use the NZ-prefixed readers.
                    oModelList.Active = oResults.FieldValueBool("Active");
                    oModelList.Category = oResults.NZFieldValueString("ModelCategory");
                    oModelList.Description = oResults.NZFieldValueString("Description");
                    oModelList.IsAccessory = oResults.FieldValueBool("IsAccessory");
                    oModelList.IsHost = oResults.FieldValueBool("IsHost");
                    oModelList.IsMetered = oResults.FieldValueBool("IsMetered");
                    oModelList.Make = oResults.NZFieldValueString("Make");
                    oModelList.Model = oResults.NZFieldValueString("Model");

                    oMakeWiseModelLst.Add(oModelList);

                    oResults.MoveNext();
                }
            }

            DG.DB.Connection.CloseResults(oResults);

            return oMakeWiseModelLst;

        }

        /// <summary>
        /// Exact-name lookup of an item category in ICCategories; null when the execute call
        /// returns false.
        /// </summary>
        public static ESN_ItemCategory GetItemCategory(string sItemCategory)
        {
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_ItemCategory oItemCategory;

            oSQLString.Append("SELECT CategoryID, Category FROM ICCategories ");
            oSQLString.Append("WHERE Category = [@Category] ");
            oSQLString.addString("@Category", sItemCategory);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oItemCategory = new ESN_ItemCategory();

                oItemCategory.CategoryID = oResults.FieldValueID("CategoryID");
                oItemCategory.Category = oResults.FieldValueString("Category");

                DG.DB.Connection.CloseResults(oResults);

                return oItemCategory;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        public static ESN_ItemCode GetItemCode(string sItemCode, ESN_ItemCode.CodeType oCodeType)
        {
            // The initial 'Inventory' is also the fallback when oCodeType matches none of the four
            // cases.
            string sCodeType = "Inventory";
            DG.DB.SQLString oSQLString = new SQLString();
            ESN_ItemCode oItemCode;

            switch (oCodeType)
            {
                case ESN_ItemCode.CodeType.Inventory:
                    sCodeType = "Inventory";
                    break;
                case ESN_ItemCode.CodeType.Equipment:
                    sCodeType = "Equipment";
                    break;
                case ESN_ItemCode.CodeType.Sales:
                    sCodeType = "Sales";
                    break;
                case ESN_ItemCode.CodeType.Service:
                    sCodeType = "Service";
                    break;
            }

            // Example: CodeType.Sales builds 'SELECT SalesCodeID, SalesCode FROM ICSalesCodes
            // WHERE SalesCode = [@Code]'.
            oSQLString.Append("SELECT " + sCodeType + "CodeID, " + sCodeType + "Code FROM IC" + sCodeType + "Codes ");
            oSQLString.Append("WHERE " + sCodeType + "Code = [@Code] ");
            oSQLString.addString("@Code", sItemCode);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oItemCode = new ESN_ItemCode();

                // The column names read back use the same sCodeType prefix, so they always match
                // the selected columns.
                oItemCode.ID = oResults.FieldValueID(sCodeType + "CodeID");
                oItemCode.Code = oResults.FieldValueString(sCodeType + "Code");

                DG.DB.Connection.CloseResults(oResults);

                return oItemCode;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Looks up a unit of measure by its TextID. With bWeightOnly set, Type = 'W' is also
        /// required, so a unit text that exists only under another type returns null.
        /// </summary>
        public static ESN_UnitOfMeasure GetUnitOfMeasure(string sUnitOfMeasure, bool bWeightOnly)
        {
            SQLString oSQLString = new SQLString();
            ESN_UnitOfMeasure oUnitOfMeasure;

            oSQLString.Append("SELECT ID, TextID FROM ICUnits ");
            oSQLString.Append("WHERE TextID = [@TextID] ");
            if (bWeightOnly)
                oSQLString.Append("AND Type = 'W' ");

            oSQLString.addString("@TextID", sUnitOfMeasure);

            DG.DB.Results oResults;

            if (DG.DB.Connection.ExecuteSQLStringWithRs(oSQLString, out oResults))
            {
                oUnitOfMeasure = new ESN_UnitOfMeasure();

                oUnitOfMeasure.ID = oResults.FieldValueID("ID");
                oUnitOfMeasure.TextID = oResults.FieldValueString("TextID");

                DG.DB.Connection.CloseResults(oResults);

                return oUnitOfMeasure;
            }
            else
            {
                DG.DB.Connection.CloseResults(oResults);
                return null;
            }
        }

        /// <summary>
        /// Returns the WarehouseID for an exact warehouse name, or 0 when the execute call returns
        /// false; 0 serves as the not-found value.
        /// </summary>
        public static int GetWarehouseID(string warehouse)
        {
            int warehouseID = 0;
            SQLString _sqlString = new SQLString("SELECT WarehouseID FROM ICWarehouses WHERE Warehouse=[@Warehouse]");
            _sqlString.addString("@Warehouse", warehouse);

            Results _results;

            if (Connection.ExecuteSQLStringWithRs(_sqlString, out _results))
            {
                // Column 0 is WarehouseID, the only selected column.
                warehouseID = _results.FieldValueInt(0);
            }

            Connection.CloseResults(_results);

            return warehouseID;
        }

        /// <summary>
        /// Returns the BinID for a bin name within one warehouse, or 0 when the execute call
        /// returns false. The bin name is matched together with WarehouseID, so the same bin name
        /// in two warehouses resolves to different IDs.
        /// </summary>
        public static int GetBinID(string bin, int warehouseID)
        {
            int binID = 0;
            SQLString _sqlString = new SQLString("SELECT BinID FROM ICBins WHERE Bin=[@Bin] AND WarehouseID=[@WarehouseID]");
            _sqlString.addString("@Bin", bin);
            _sqlString.addInt("@WarehouseID", warehouseID);

            Results _results;

            if (Connection.ExecuteSQLStringWithRs(_sqlString, out _results))
            {
                binID = _results.FieldValueInt(0);
            }

            Connection.CloseResults(_results);

            return binID;
        }

        /// <summary>
        /// Reports whether a physical inventory number is already in use: the COUNT(*) query
        /// returns one row, and any count above 0 means true.
        /// </summary>
        public static bool PhysicalInventoryNumberExists(string physicalInventoryNumber)
        {
            SQLString _sqlString = new SQLString("SELECT COUNT(*) FROM ICPhysicalInventory WHERE PhysicalInventoryNo=[@PhysicalInventoryNo]");
            _sqlString.addString("@PhysicalInventoryNo", physicalInventoryNumber);

            Results _results;

            Connection.ExecuteSQLStringWithRs(_sqlString, out _results);

            bool exists = (_results.FieldValueInt(0) > 0);

            Connection.CloseResults(_results);

            return exists;
        }

        /// <summary>
        /// Call this service to generate the text file of item information for a full vendor catalog dump.
        /// This service will write the results to a .csv file, zip that file, then upload the .zip file over SFTP to the site provided in the arguments.
        /// </summary>
        /// <param name="ftpSite">The FTP site URI.</param>
        /// <param name="filename">The output filename of the data in .CSV format.</param>
        /// <param name="ftpFilePath">The FTP folder to put the .zip file into.</param>
        /// <param name="ftpLogin">The login to use to authorize to the FTP site</param>
        /// <param name="ftpPassword">The password that corresponds to the login</param>
        public static ZENDAVIAGetFullItemListStatusResponse ZENDAVIAGetFullItemList(string ftpSite, string filename, string ftpFilePath, string ftpLogin, string ftpPassword)
        {
            // The response object is filled on both paths: upload outcome on success, or IsSuccess
            // false with the exception message for any exception thrown inside the try block.
            ZENDAVIAGetFullItemListStatusResponse result = new ZENDAVIAGetFullItemListStatusResponse();

            // get the path to store the file in
            string outputPath = System.Configuration.ConfigurationManager.AppSettings["InProcessOutputPath"];

            // Example: with no InProcessOutputPath setting and the assembly in C:\App, files go to
            // C:\App\InProcess.
            if (String.IsNullOrEmpty(outputPath))
            {
                // default to the path the executing assembly is running in if the app setting isn't defined
                outputPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "InProcess");
            }

            // The .csv extension is appended unconditionally, so filename 'catalog' becomes
            // catalog.csv and the archive catalog.csv.zip, while 'catalog.csv' would become
            // catalog.csv.csv.
            filename += ".csv";

            // build out names for the files we'll create
            string outputFile = System.IO.Path.Combine(outputPath, filename);
            string zippedFile = outputFile + ".zip";

            try
            {
                // make sure the output file lands inside the output folder
                string fullOutputPath = System.IO.Path.GetFullPath(outputPath);
                // A trailing separator is forced onto the folder so the prefix test compares whole
                // folder names: C:\App\InProcess\ does not prefix C:\App\InProcessOld\x.csv, while
                // C:\App\InProcess would.
                if (!fullOutputPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    fullOutputPath += System.IO.Path.DirectorySeparatorChar;
                }
                // Both paths are expanded with GetFullPath first, so a filename such as ..\x
                // resolves to C:\App\x.csv and fails the prefix check; the comparison ignores
                // case.
                if (!System.IO.Path.GetFullPath(outputFile).StartsWith(fullOutputPath, StringComparison.OrdinalIgnoreCase))
                {
                    // This ArgumentException is caught below and returned as a failed result with
                    // this message.
                    throw new ArgumentException("The filename must refer to a file within the output folder.", "filename");
                }

                // setup and execute the data stored procedure
                DG.DB.Command oCom = new DG.DB.Command();
                oCom.SetProcedure("ESN_ZENDAVIAGetFullItemList");
                // The folder is created only after the path check passes and before the procedure
                // runs, so WriteAllText has a directory to write into.
                if (!System.IO.Directory.Exists(outputPath))
                {
                    System.IO.Directory.CreateDirectory(outputPath);
                }
                DG.DB.Results oResults;
                if (DG.DB.Connection.ExecuteCommandWithRs(oCom, out oResults))
                {
                    // write results to file
                    string fileContents = string.Empty;
                    // Each ItemRow value is appended with nothing between rows, so any line breaks
                    // in the CSV come from the values themselves; the whole file is built in
                    // memory as one string before writing.
                    while (oResults.HasMoreRecords())
                    {
                        fileContents += oResults.NZFieldValueString("ItemRow");
                        oResults.MoveNext();
                    }
                    System.IO.File.WriteAllText(outputFile, fileContents);
                }
                // CloseResults runs whether or not the execute call returned true.
                DG.DB.Connection.CloseResults(oResults);

                // zip up the file for transfer
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    // The empty directory argument places the CSV at the root of the archive
                    // rather than under its folder path.
                    zip.AddFile(outputFile, "");
                    zip.Save(zippedFile);
                }

                // now upload the file
                string response = string.Empty;
                // The remote file name is the archive's own name, e.g. catalog.csv.zip, placed in
                // ftpFilePath; the upload helper returns success as a bool and hands its message
                // back through response.
                result.IsSuccess = Utils.FileUploadUsingSftp(ftpSite, ftpLogin, ftpPassword, ftpFilePath, System.IO.Path.GetFileName(zippedFile), zippedFile, ref response);
                result.ResponseMessage = response;
                result.Filename = System.IO.Path.GetFileName(zippedFile);

                // cleanup our temp files
                System.IO.File.Delete(outputFile);
                // Both temporary files are deleted after the upload call returns, whatever
                // IsSuccess is.
                System.IO.File.Delete(zippedFile);

                return result;
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.ResponseMessage = ex.Message;

                // return the error
                return result;
            }
        }

        /// <summary>
        /// Runs the _esn.ESN_GetRelatedItems procedure for one customer and equipment ID and maps
        /// each returned row into an EquipmentRelatedItem. The list is empty, not null, when the
        /// procedure returns nothing or the execute call returns false.
        /// </summary>
        public static List<EquipmentRelatedItem> GetEquipmentRelatedItemInfo(int equipmentId, int customerId)
        {
            var oEqRelatedItemList = new List<EquipmentRelatedItem>();
            Command command = new Command();
            command.SetProcedure("_esn.ESN_GetRelatedItems");
            command.AddID("@vi_CustomerID", customerId);
            command.AddID("@vi_EquipmentID", equipmentId);
            Results results;
            // The three date columns pass through SetDateTimeToNullIfDateTimeMin before
            // assignment, and the QuanityShipped column strings must match the procedure's result
            // column names exactly, spelling included, or those reads fail.
            if (DG.DB.Connection.ExecuteCommandWithRs(command, out results))
            {
                while (results.HasMoreRecords())
                {
                    oEqRelatedItemList.Add(new EquipmentRelatedItem()
                    {
                        Item = results.NZFieldValueString("Item"),
                        UM = results.NZFieldValueString("UOM"),
                        ItemDescription = results.NZFieldValueString("ItemDescription"),
                        ItemCategory = results.NZFieldValueString("ItemCategory"),
                        ItemCategoryDescription = results.NZFieldValueString("ItemCategoryDescription"),
                        Price = results.NZFieldValueCurrency("Price"),
                        Allowed = results.NZFieldValueBool("Allowed"),
                        WebEnabled = results.NZFieldValueBool("WebEnabled"),
                        Active = results.NZFieldValueBool("Active"),
                        LastOrdered = results.NZFieldValueDateTime("LastOrdered").SetDateTimeToNullIfDateTimeMin(),
                        LastShipped = results.NZFieldValueDateTime("LastShipped").SetDateTimeToNullIfDateTimeMin(),
                        MostRecentOpenOrdered = results.NZFieldValueDateTime("MostRecentOpenOrdered").SetDateTimeToNullIfDateTimeMin(),
                        QuanityShippedLast1Month = results.NZFieldValueInt("QuanityShippedLast1Month"),
                        QuanityShippedLast3Months = results.NZFieldValueInt("QuanityShippedLast3Months"),
                        QuanityShippedLast6Months = results.NZFieldValueInt("QuanityShippedLast6Months"),
                    });

                    results.MoveNext();
                }
            }
            Connection.CloseResults(results);
            return oEqRelatedItemList;
        }

        /// <summary>
        /// Determines whether or not the given item exists in the database.
        /// </summary>
        /// <param name="item">The Item number.</param>
        /// <returns>True if the item exists; otherwise false.</returns>
        public static bool ItemExists(string item)
        {
            // Same COUNT(*) pattern as PhysicalInventoryNumberExists: true when at least one
            // ICItems row has exactly this item number.
            SQLString _sqlString = new SQLString("SELECT COUNT(*) FROM ICItems WHERE Item=[@Item]");
            _sqlString.addString("@Item", item);

            Results _results;

            Connection.ExecuteSQLStringWithRs(_sqlString, out _results);

            bool exists = (_results.FieldValueInt(0) > 0);

            Connection.CloseResults(_results);

            return exists;
        }

        /// <summary>
        /// Determines whether or not the given make exists in the database.
        /// </summary>
        /// <param name="make">The Make.</param>
        /// <returns>True if the make exists; otherwise false.</returns>
        public static bool MakeExists(string make)
        {
            // True when any ICMakes row has exactly this make name.
            SQLString _sqlString = new SQLString("SELECT COUNT(*) FROM ICMakes WHERE Make=[@Make]");
            _sqlString.addString("@Make", make);

            Results _results;

            Connection.ExecuteSQLStringWithRs(_sqlString, out _results);

            bool exists = (_results.FieldValueInt(0) > 0);

            Connection.CloseResults(_results);

            return exists;
        }

        /// <summary>
        /// Determines whether or not the given model exists in the database.
        /// </summary>
        /// <param name="model">The Model.</param>
        /// <param name="make">The Make that the Model belongs to.</param>
        /// <returns>True if the model exists; otherwise false.</returns>
        public static bool ModelExists(string model, string make)
        {
            // A model only counts when it sits under the named make: the inner join ties ICModels
            // to ICMakes, so model 'Y' stored under make 'X' returns false when asked with make
            // 'Z'.
            SQLString _sqlString = new SQLString("SELECT COUNT(*) FROM ICModels md INNER JOIN ICMakes mk ON md.MakeID = mk.MakeID " +
                                                 "WHERE md.Model=[@Model] AND mk.Make = [@Make]");
            _sqlString.addString("@Model", model);
            _sqlString.addString("@Make", make);

            Results _results;

            Connection.ExecuteSQLStringWithRs(_sqlString, out _results);

            bool exists = (_results.FieldValueInt(0) > 0);

            Connection.CloseResults(_results);

            return exists;
        }

        /// <summary>
        /// Determines whether or not the given warehouse exists in the database.
        /// </summary>
        /// <param name="warehouse">The Warehouse.</param>
        /// <returns>True if the warehouse exists; otherwise false.</returns>
        public static bool WarehouseExists(string warehouse)
        {
            // True when a warehouse with this exact name exists; GetWarehouseID returns its ID.
            SQLString _sqlString = new SQLString("SELECT COUNT(*) FROM ICWarehouses WHERE Warehouse=[@Warehouse]");
            _sqlString.addString("@Warehouse", warehouse);

            Results _results;

            Connection.ExecuteSQLStringWithRs(_sqlString, out _results);

            bool exists = (_results.FieldValueInt(0) > 0);

            Connection.CloseResults(_results);

            return exists;
        }

        /// <summary>
        /// Determines whether or not the given inventory request number exists in the database.
        /// </summary>
        /// <param name="requestNumber">The inventory request number.</param>
        /// <returns>True if the inventory request number exists; otherwise false.</returns>
        public static bool InventoryRequestExists(string requestNumber)
        {
            // Same counting pattern, applied to ICRequests.RequestNumber.
            SQLString _sqlString = new SQLString("SELECT COUNT(*) FROM ICRequests WHERE RequestNumber=[@RequestNumber]");
            _sqlString.addString("@RequestNumber", requestNumber);

            Results _results;

            Connection.ExecuteSQLStringWithRs(_sqlString, out _results);

            bool exists = (_results.FieldValueInt(0) > 0);

            Connection.CloseResults(_results);

            return exists;
        }
    }
}
