/*
 * Reads and writes inventory items and their related records through the DG.DB Command, SQLString,
 * SQLStatement and Connection helpers: vendors, stock locations, prices, physical counts, notes,
 * tracking links and custom properties. Lookups that take a code object first resolve it to a
 * numeric ID with a pipUtils.ensure... call, then query by that ID and map rows back with
 * pipUtils.FilleaCode. Single-item reads share one SELECT from pipGetItemSelectStatement and one
 * row mapper, pipFillItemData. Creating an item goes from pipAddItem or pipAddSupplyOrPart into
 * pipAddItem2, which inserts a bare row through a stored procedure and then hands the item to
 * pipSaveItem. pipSaveItem writes the remaining fields, history rows, note, tracking link and
 * custom properties inside one named transaction. The class holds no fields, so nothing carries
 * between calls except what the database stores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using DG.DB;
using DG.DB.Utils;

namespace SolmeNo
{
	/// <summary>
	/// Holds no fields, so every method depends only on its arguments and the database, and any
	/// instance can serve any call.
	/// </summary>
	public class pipItemUtils
	{
		public pipItemUtils()
		{
		}

		/// <summary>
		/// Returns the SELECT and FROM parts of the single-item query with no WHERE clause; each
		/// caller appends its own filter and parameters. TOP 1 caps the result at one row even when
		/// a filter matches several items. pipFillItemData reads the column aliases defined here,
		/// so renaming an alias here needs the same change there.
		/// </summary>
		private string pipGetItemSelectStatement()
		{
			// ItemType is a bit mask: 1 when an inventory code is set, 2 for an expense code and 4
			// for a sales code, ORed together. An item with inventory and sales codes gets 1|4 =
			// 5. ItemTypeDescription instead picks one label by precedence (Inventory, then
			// Expense, then Sales), so that same item reads 'Inventory'. The units and categories
			// joins are INNER, so an item with no matching UMID or CategoryID row returns nothing;
			// the other lookups are LEFT joins and leave their columns NULL.
			return
				"SELECT TOP 1" +
				" it.ItemID," +
				" it.Item," +
				" it.Description," +
				" it.Cost," +
				" it.BarCode," +
				" it.Serialized," +
				" it.WebEnabled," +
				" it.UMID," +
				" um.TextID [UnitOfMeasure]," +
				" it.CategoryID," +
				" ct.Category," +
				" it.Yield," +
				" it.SalesCodeID," +
				" ics.SalesCode," +
				" it.Weight," +
				" it.WeightUMID," +
				" umw.TextID [WeightUnitofMeasure]," +
				" it.ModelID," +
				" m.Model," +
				" m.MakeID," +
				" mk.Make," +
				" it.TaxFlag," +
				" it.OnHandQty," +
				" it.Ordered," +
				" it.Allocated," +
				" it.EnableDefaultPrice," +
				" it.DefaultPrice," +
				" it.Active," +
				" it.Remarks," +
				" it.StandardQty," +
				" it.DefectiveQty," +
				" it.UnavailableQty," +
				" it.ExpenseCodeID," +
				" (CASE" +
					" WHEN it.InventoryCodeID IS NOT NULL THEN 1" +
					" ELSE 0" +
					" END" +
					" |" +
					" CASE" +
					" WHEN it.ExpenseCodeID IS NOT NULL THEN 2" +
					" ELSE 0" +
					" END" +
					" |" +
					" CASE" +
					" WHEN it.SalesCodeID IS NOT NULL THEN 4" +
					" ELSE 0" +
					" END" +
					" )" +
				" [ItemType]," +
				" (CASE" +
				" WHEN it.InventoryCodeID IS NOT NULL THEN 'Inventory'" +
				" ELSE (CASE" +
					" WHEN it.ExpenseCodeID IS NOT NULL THEN 'Expense' ELSE (CASE" +
					" WHEN it.SalesCodeID IS NOT NULL THEN 'Sales'" +
					" ELSE 'Undefined' END) END) END)" +
				" [ItemTypeDescription]," +
				" sc.Category [ServiceCodeCategory]," +
				" it.EquipmentCodeID," +
				" ec.EquipmentCode," +
				" it.ServiceCodeID," +
				" sc.ServiceCode," +
				" it.InventoryCodeID," +
				" ic.InventoryCode," +
				" it.OEMNumber," +
				" it.IsOEMCompatibleItem," +
				" it.IsReturnable," +
				" it.PrefMfgNumber" +
				" FROM ICItems it" +
				" INNER JOIN ICUnits um ON it.UMID = um.ID" +
				" INNER JOIN ICCategories ct ON it.CategoryID = ct.CategoryID" +
				" LEFT JOIN ICSalesCodes ics on it.SalesCodeID = ics.SalesCodeID" +
				" LEFT JOIN ICUnits umw ON it.WeightUMID = umw.ID" +
				" LEFT JOIN ICModels m ON it.ModelID = m.ModelID" +
				" LEFT JOIN ICMakes mk ON m.MakeID = mk.MakeID" +
				" LEFT JOIN ICEquipmentCodes ec ON it.EquipmentCodeID = ec.EquipmentCodeID" +
				" LEFT JOIN ICServiceCodes sc ON it.ServiceCodeID = sc.ServiceCodeID" +
				" LEFT JOIN ICInventoryCodes ic ON it.InventoryCodeID = ic.InventoryCodeID";
		}

		/// <summary>
		/// Maps the current row of a result set built from pipGetItemSelectStatement into a new
		/// pipItemData; it reads that row only and does not advance the cursor. After the column
		/// mapping it issues two more single-value queries for the tracking configuration, so each
		/// call costs three round trips.
		/// </summary>
		private pipItemData pipFillItemData(Results rs)
		{
			pipItemData item = new pipItemData();

			// Each FilleaCode call pairs an ID column with its code or text column, here ItemID
			// with Item, to fill one code object.
			pipUtils.FilleaCode(ref item.Item, rs, "ItemID", "Item");
			item.Description = rs.NZFieldValueString("Description");
			// The currency value is cast to double and then converted to decimal, so it reaches
			// the decimal field with double precision.
			item.Cost = Convert.ToDecimal((double)rs.NZFieldValueCurrency("Cost"));
			item.BarCode = rs.NZFieldValueString("BarCode");
			item.Serialized = rs.FieldValueBool("Serialized");
			item.WebEnabled = rs.FieldValueBool("WebEnabled");
			pipUtils.FilleaCode(ref item.UnitOfMeasure, rs, "UMID", "UnitOfMeasure");
			item.Yield = rs.NZFieldValueInt("Yield");
			// Weight is read through an NZ accessor, so a NULL Weight column reads as zero.
			item.Weight = Convert.ToDecimal(rs.NZFieldValue("Weight"));
			pipUtils.FilleaCode(ref item.WeightUnitOfMeasure, rs, "WeightUMID", "WeightUnitOfMeasure");
			pipUtils.FilleaCode(ref item.Make, rs, "MakeID", "Make");
			pipUtils.FilleaCode(ref item.Model, rs, "ModelID", "Model");
			item.TaxFlag = rs.FieldValueInt("TaxFlag");
			item.OnHandQty = Convert.ToDecimal(rs.NZFieldValue("OnHandQty"));
			item.Ordered = Convert.ToDecimal(rs.NZFieldValue("Ordered"));
			item.Allocated = Convert.ToDecimal(rs.NZFieldValue("Allocated"));
			item.Active = rs.FieldValueBool("Active");
			item.Remarks = rs.NZFieldValueString("Remarks");
			item.StandardQty = Convert.ToDecimal(rs.NZFieldValue("StandardQty"));
			item.DefectiveQty = Convert.ToDecimal(rs.NZFieldValue("DefectiveQty"));
			item.UnavailableQty = Convert.ToDecimal(rs.NZFieldValue("UnavailableQty"));
			// ItemType holds the OR of 1, 2 and 4 computed in the query, not a single choice; 5,
			// for instance, means inventory plus sales.
			item.ItemType = rs.NZFieldValueInt("ItemType");
			item.ItemTypeDescription = rs.NZFieldValueString("ItemTypeDescription");
			item.OEMNumber = rs.NZFieldValueString("OEMNumber");
			item.OEMCompatible = rs.FieldValueBool("IsOEMCompatibleItem");
			item.PrefMfgNumber = rs.FieldValueString("PrefMfgNumber");
			item.Returnable = rs.FieldValueBool("IsReturnable");
			item.ServiceCodeCategory = rs.NZFieldValueString("ServiceCodeCategory");
			pipUtils.FilleaCode(ref item.CategoryCode, rs, "CategoryID", "Category");
			pipUtils.FilleaCode(ref item.EquipmentCode, rs, "EquipmentCodeID", "EquipmentCode");
			pipUtils.FilleaCode(ref item.InventoryCode, rs, "InventoryCodeID", "InventoryCode");
			pipUtils.FilleaCode(ref item.SalesCode, rs, "SalesCodeID", "SalesCode");
			pipUtils.FilleaCode(ref item.ServiceCode, rs, "ServiceCodeID", "ServiceCode");

			// Tracking configuration is looked up under tracking group 1, the same group
			// pipSaveItem passes to pipUpdateTrackingConfigLink, so what a save links is what is
			// read back here. The item ID is an int, so concatenation yields a condition such as
			// "ShTrackingGroupID = 1 AND LinkID = 42".
			item.TrackingConfig.ID.Value = Connection.GetSingleDBValueNZInt("ShTrackingConfigID",
				"ShTrackingConfigLinks", "ShTrackingGroupID = 1 AND LinkID = " + item.Item.ID.Value.ToString());

			// This must run after the ID lookup above, because the name is keyed by the
			// configuration ID just read.
			item.TrackingConfig.Code.Value = Connection.GetSingleDBValueNZString("TrackingConfigName",
				"ShTrackingConfigs", "ShTrackingConfigID = " + item.TrackingConfig.ID.Value.ToString());

			return item;
		}

		public bool pipAddItemCustomProperties()
		{
			pipCustomProperty WSCustomProperty = new pipCustomProperty();
			return true;
		}

		/// <summary>
		/// Creates a supply or part item from plain strings. Each code string becomes a code object
		/// with ID 0 and that text, and pipAddItem2 later resolves the valid ones to real IDs.
		/// Model and EquipmentCode are passed as freshly constructed code objects with nothing
		/// filled in.
		/// </summary>
		public pipItemData pipAddSupplyOrPart(string Item, string Description,	decimal Cost, PIPTypes.eaCodeType UnitOfMeasure, string sInventoryCode, string sCategory, string sSalesCode, string sServiceCode, AuthInfo auth)
		{
			PIPTypes.eaCodeType Model = new PIPTypes.eaCodeType();
			PIPTypes.eaCodeType InventoryCode = new PIPTypes.eaCodeType();
			// Passing 0 as the ID leaves resolution to pipAddItem2, which works from the code text
			// set here.
			pipUtils.FilleaCode(ref InventoryCode, 0, sInventoryCode);
			PIPTypes.eaCodeType Category = new PIPTypes.eaCodeType();
			pipUtils.FilleaCode(ref Category, 0, sCategory);
			PIPTypes.eaCodeType SalesCode = new PIPTypes.eaCodeType();
			pipUtils.FilleaCode(ref SalesCode, 0, sSalesCode);
			PIPTypes.eaCodeType ServiceCode = new PIPTypes.eaCodeType();
			pipUtils.FilleaCode(ref ServiceCode, 0, sServiceCode);
			PIPTypes.eaCodeType EquipmentCode = new PIPTypes.eaCodeType();

			return pipAddItem(Item, Description, Model, Cost, UnitOfMeasure, InventoryCode, Category, SalesCode, ServiceCode, EquipmentCode, auth);
		}

		/// <summary>
		/// Links an existing item to a vendor through the WS_ICItemVendorAdd procedure. Item and
		/// vendor IDs are resolved from their codes only when the ID is not already marked valid.
		/// Optional fields that are not valid are sent as empty strings or zero, so a missing lead
		/// time goes in as 0. The object is returned as passed, with nothing read back from the
		/// procedure.
		/// </summary>
		public pipItemVendorData pipAddItemVendor(pipItemVendorData itemVendor, AuthInfo auth)
		{
			try
			{
				if (!itemVendor.Item.ID.Valid)
					pipUtils.ensureItemID(ref itemVendor.Item);
				if (!itemVendor.Vendor.ID.Valid)
					pipUtils.ensureVendorID(ref itemVendor.Vendor);

				Command cmd = new Command();
				cmd.SetProcedure("WS_ICItemVendorAdd");
				cmd.AddInt("@ItemID", itemVendor.Item.ID.Value);
				cmd.AddInt("@VendorID", itemVendor.Vendor.ID.Value);
				cmd.AddString("@MfgNumber", itemVendor.VendorMfgNumber.Valid ? itemVendor.VendorMfgNumber.Value.ToString() : "");
				cmd.AddString("@PurchaseUM", itemVendor.PurchaseUM.Valid ? itemVendor.PurchaseUM.Value.ToString() : "");
				cmd.AddDecimal("@ConvFactor", itemVendor.ConvFactor.Valid ? itemVendor.ConvFactor.Value : 0);
				cmd.AddDecimal("@MinOrder", itemVendor.MinOrder.Valid ? itemVendor.MinOrder.Value : 0);
				cmd.AddInt("@LeadTime", itemVendor.LeadTime.Valid ? itemVendor.LeadTime.Value : 0);
				cmd.AddDecimal("@Cost", itemVendor.Cost.Valid ? itemVendor.Cost.Value : 0);

				Connection.ExecuteCommand(cmd);
			}
			catch (Exception ex)
			{
				// Only the inner message survives; a failure surfaces as "WS_Item.addItemVendor, "
				// followed by that message.
				throw new Exception("WS_Item.addItemVendor, " + ex.Message);
			}

			return itemVendor;
		}

		/// <summary>
		/// Checks the item number, builds a pipItemData from the loose arguments, and delegates to
		/// pipAddItem2 with addRemarksAsNote false, so no note is written. A null or empty Item
		/// throws before any database work. That throw is caught by this method's own handler, so
		/// the caller sees "WS_Item.addItem, WS_Item.addItem: Missing Parameter 'Item'." Failures
		/// inside pipAddItem2 carry both prefixes the same way.
		/// </summary>
		public pipItemData pipAddItem(string Item, string Description, PIPTypes.eaCodeType Model, decimal Cost,
			PIPTypes.eaCodeType UnitOfMeasure, PIPTypes.eaCodeType InventoryCode, PIPTypes.eaCodeType Category,
			PIPTypes.eaCodeType SalesCode, PIPTypes.eaCodeType ServiceCode, PIPTypes.eaCodeType EquipmentCode,
			AuthInfo auth)
		{
			try
			{
				if ((Item == null) || (Item.Length == 0))
					throw new Exception("WS_Item.addItem: Missing Parameter 'Item'.");

				pipItemData item = new pipItemData();

				// Only the item code, description and cost get new value objects marked valid; the
				// code objects from the caller are assigned as they are.
				item.Item = new PIPTypes.eaCodeType();
				item.Item.Code = new PIPTypes.String_ex();
				item.Item.Code.Value = Item;
				item.Item.Code.Valid = true;
				item.Description = new PIPTypes.String_ex();
				item.Description.Value = Description;
				item.Description.Valid = true;
				item.Cost = new PIPTypes.Decimal_ex();
				item.Cost.Value = Cost;
				item.Cost.Valid = true;
				item.Model = Model;
				item.UnitOfMeasure = UnitOfMeasure;
				item.InventoryCode = InventoryCode;
				item.CategoryCode = Category;
				item.SalesCode = SalesCode;
				item.ServiceCode = ServiceCode;
				item.EquipmentCode = EquipmentCode;

				return pipAddItem2(item, auth, false);
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.addItem, " + ex.Message);
			}
		}

		public pipItemData pipAddItem2(pipItemData item, AuthInfo auth, bool addRemarksAsNote)
		{
			try
			{
				if (!item.Item.Code.Valid)
					throw new Exception("WS_Item.addItem: Missing valid Item");

				if (item.InventoryCode.Valid)
					pipUtils.ensureInventoryID(ref item.InventoryCode);
				if (item.CategoryCode.Valid)
					pipUtils.ensureCategoryID(ref item.CategoryCode);
				if (item.SalesCode.Valid)
					pipUtils.ensureSalesCodeID(ref item.SalesCode);
				if (item.ServiceCode.Valid)
					pipUtils.ensureServiceCodeID(ref item.ServiceCode);
				// The unit of measure is resolved unconditionally, unlike the optional codes
				// around it, so a new item must carry a resolvable unit.
				pipUtils.ensureUnitID(ref item.UnitOfMeasure);
				if (item.EquipmentCode.Valid)
					pipUtils.ensureEquipmentCodeID(ref item.EquipmentCode);
				if (item.Model.Valid)
					pipUtils.ensureModelID(ref item.Model);

				// If ensureItemID succeeds, the number is already taken. Any exception from it is
				// taken to mean the item is absent, and only then does the insert go ahead.
				bool itemExists = true;
				try
				{
					pipUtils.ensureItemID(ref item.Item);
				}
				catch (Exception)
				{
					itemExists = false;
				}

				if (itemExists)
					throw new Exception("Item already exists. Item Number (" + item.Item.Code.Value.ToString()
						+ ") may not be added.");

				Command cmd = new Command();
				cmd.SetProcedure("WS_ICItemAdd_Ext");
				// @ItemID is declared as an output parameter and read back after execution through
				// ParameterInt.
				cmd.AddInt("@ItemID", 0, Command.ParameterDirection.Output);
				cmd.AddString("@Item", item.Item.Code.Value.ToString());
				cmd.AddString("@Description", item.Description.Valid ? item.Description.Value.ToString() : "");
				// Inventory code and category IDs are sent as they stand. The sales, service and
				// equipment codes below fall back to Basic.IDNull when they were not resolved.
				cmd.AddInt("@InventoryCodeID", item.InventoryCode.ID.Value);
				cmd.AddInt("@CategoryID", item.CategoryCode.ID.Value);
				cmd.AddZNInt("@SalesCodeID", (item.SalesCode.ID.Valid) ? item.SalesCode.ID.Value : Basic.IDNull);
				cmd.AddZNInt("@ServiceCodeID", (item.ServiceCode.ID.Valid) ? item.ServiceCode.ID.Value : Basic.IDNull);
				cmd.AddZNInt("@EquipmentCodeID", (item.EquipmentCode.Valid) ? item.EquipmentCode.ID.Value : Basic.IDNull);
				cmd.AddZNInt("@ModelID", (item.EquipmentCode.Valid) ? item.Model.ID.Value : Basic.IDNull);
				cmd.AddDecimal("@Cost", item.Cost.Valid ? item.Cost.Value : 0);
				cmd.AddInt("@UMID", item.UnitOfMeasure.ID.Value);
				cmd.AddString("@UserID", auth.User);
				cmd.AddBool("@Serialized", item.Serialized.Valid ? item.Serialized.Value : false);

				Connection.ExecuteCommand(cmd);

				// The new ID is copied into the item and marked valid, so pipSaveItem's
				// ensureItemID call and its WHERE clauses target the row just inserted.
				item.Item.ID.Value = cmd.ParameterInt("@ItemID");
				item.Item.ID.Valid = true;

				// pipSaveItem writes every valid field again through its UPDATE, including those
				// the procedure already set. It also adds the OEM history, note, tracking link and
				// custom properties.
				pipSaveItem(item, auth, addRemarksAsNote);

				return item;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.addItem, " + ex.Message);
			}
		}

		/// <summary>
		/// Returns items whose LastUpdate falls between the time decoded from lastTimeStamp and
		/// now, together with a new stamp for that "now". A caller that passes the stamp back on
		/// the next call receives only later changes. BETWEEN includes both ends, so a row stamped
		/// exactly at a boundary time can appear in two consecutive results. Each row yields only
		/// the item's ID/code pair and its Active flag.
		/// </summary>
		public pipItemListData pipGetItemList(string lastTimeStamp)
		{
			pipItemListData itemList = new pipItemListData();

			// endTime is captured once and used both as the query's upper bound and as the
			// returned stamp, so the next window starts where this one ended.
			DateTime endTime = DateTime.Now;
			DateTime startTime = pipUtils.TimeFromStamp(lastTimeStamp);

			SQLString sql = new SQLString();
			sql.Append("SELECT ItemID, Item, Active ");
			sql.Append("FROM ICItems ");
			sql.Append(" WHERE LastUpdate BETWEEN [@StarTime] AND [@EndTime] ");

			sql.addDateTime("@StarTime", startTime);
			sql.addDateTime("@EndTime", endTime);

			Results rs = null;
			if (Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				while (rs.HasMoreRecords())
				{
					pipItemListDetail itlDetail = new pipItemListDetail();
					pipPopulateListDetail(ref itlDetail, rs);
					itemList.addDetail(itlDetail);

					rs.MoveNext();
				}
			}
			// Closed after the if, so the result set is released whether or not rows came back.
			Connection.CloseResults(rs);

			itemList.TimeStamp = pipUtils.StampFromTime(endTime);

			return itemList;
		}

		/// <summary>
		/// Searches items by one number, matched against the item number, the preferred
		/// manufacturer number or any manufacturer number recorded for the item. The search can be
		/// widened to items whose model and make contain given text. DISTINCT collapses the
		/// repeated item rows the manufacturer-number join produces when an item has several
		/// numbers. Unlike pipGetItemList, the query has no LastUpdate filter, and the returned
		/// stamp is the time of this call.
		/// </summary>
		public pipItemListDataEx pipGetItemListEx(string OEMVendorNum, string make, string model, string lastTimeStamp)
		{
			pipItemListDataEx itemList = new pipItemListDataEx();
			DateTime endTime = DateTime.Now;
			DateTime startTime = pipUtils.TimeFromStamp(lastTimeStamp);

			Results rs;
			SQLString sql = new SQLString();
			sql.Append("SELECT DISTINCT it.ItemID, it.Item, it.Active, it.OEMNumber, mk.MakeID, mk.Make, m.ModelID, m.Model");
			sql.Append(", it.Description, it.PrefMfgNumber ");
			sql.Append(" FROM ICItems it");
			sql.Append(" LEFT JOIN ICModels m ON it.ModelID = m.ModelID");
			sql.Append(" LEFT JOIN ICMakes mk ON m.MakeID = mk.MakeID");
			sql.Append(" LEFT JOIN ICItemVendorMfgNumbers ivn ON ivn.ItemID = it.ItemID");
			sql.Append(" WHERE" +
				" (it.Item = [@OEMVendor]) OR (it.PrefMfgNumber = [@OEMVendor])" +
				" OR (ivn.MfgNumber = [@OEMVendor])");

			// The make/model clause is joined with OR, so it widens the match rather than
			// narrowing it. It is added only when both strings are non-empty; make "ABC" with an
			// empty model leaves the number search alone. The LIKE patterns match substrings, so
			// model "200" matches "X200B".
			if (!string.IsNullOrEmpty(make) && !string.IsNullOrEmpty(model))
			{
				sql.Append(" OR (m.Model LIKE '%'+[@Model]+'%'" +
					" AND mk.Make LIKE '%'+[@Make]+'%')");
				sql.addString("@Model", model);
				sql.addString("@Make", make);
			}

			// @OEMVendor is added in every case because all three number comparisons use it.
			sql.addString("@OEMVendor", OEMVendorNum);

			if (Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				while (rs.HasMoreRecords())
				{
					pipItemListDetailEx itlDetail = new pipItemListDetailEx();
					pipUtils.FilleaCode(ref itlDetail.Item, rs, "ItemID", "Item");
					pipUtils.FilleaCode(ref itlDetail.Make, rs, "MakeID", "Make");
					pipUtils.FilleaCode(ref itlDetail.Model, rs, "ModelID", "Model");
					itlDetail.OEMNumber = (PIPTypes.String_ex)rs.FieldValueString("OEMNumber");
					itlDetail.Description = (PIPTypes.String_ex)rs.FieldValueString("Description");
					itlDetail.PrefMfgNumber = (PIPTypes.String_ex)rs.FieldValueString("PrefMfgNumber");
					itlDetail.Active = (PIPTypes.Bool_ex)rs.FieldValueBool("Active");
					itemList.addDetail(itlDetail);

					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);

			itemList.TimeStamp = pipUtils.StampFromTime(endTime);

			return itemList;
		}

		/// <summary>
		/// Fills a list row from the current record with the item's ID/code pair and its Active
		/// flag; the cursor is moved by the caller.
		/// </summary>
		private void pipPopulateListDetail(ref pipItemListDetail dt, Results rs)
		{
			pipUtils.FilleaCode(ref dt.Item, rs, "ItemID", "Item");
			dt.Active = (PIPTypes.Bool_ex)rs.FieldValueBool("Active");
		}

		/// <summary>
		/// Returns the first item (TOP 1) found by make, model and preferred manufacturer number,
		/// or null when nothing matches. SQL AND binds tighter than OR, so the second clause reads
		/// as (model and make match) or (preferred number matches). The whole condition is then
		/// ANDed with PrefMfgNumber &lt;&gt; '', which also drops rows whose PrefMfgNumber is NULL.
		/// An item with matching model and make but an empty preferred number is therefore not
		/// returned.
		/// </summary>
		public pipItemData pipGetItemByMakeModelOEMVendorNum(string make, string model, string OEMVendorNum)
		{
			try
			{
				SQLString sql = new SQLString();

				sql.Append(pipGetItemSelectStatement());
				sql.Append(" WHERE" +
					" ((m.Model = [@Model] AND mk.Make = [@Make] AND it.PrefMfgNumber = [@OEMVendor])" +
					" OR (m.Model = [@Model] AND mk.Make = [@Make] OR it.PrefMfgNumber = [@OEMVendor]))");
				sql.Append(" AND it.PrefMfgNumber <> ''");

				sql.addString("@Model", model);
				sql.addString("@Make", make);
				sql.addString("@OEMVendor", OEMVendorNum);

				// ws stays null when no row comes back, so callers get null rather than an empty
				// object.
				pipItemData ws = null;
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					ws = pipFillItemData(rs);
				}
				Connection.CloseResults(rs);

				return ws;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getItemByMakeModelOEMVendorNum, " + ex.Message);
			}
		}

		/// <summary>
		/// Looks up an item by model name, ignoring case through lower() on both sides, so "x200"
		/// finds model "X200". Returns null when nothing matches, and only the first row when
		/// several items share the model.
		/// </summary>
		public pipItemData pipGetItemByModel(string model)
		{
			try
			{
				SQLString sql = new SQLString();

				sql.Append(pipGetItemSelectStatement());
				sql.Append(" WHERE lower(m.Model) = lower([@Model])");

				sql.addString("@Model", model);

				pipItemData ws = null;
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					ws = pipFillItemData(rs);
				}
				Connection.CloseResults(rs);

				return ws;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getItemByModel, " + ex.Message);
			}
		}

		/// <summary>
		/// Loads one item by code or ID. ensureItemID resolves the code first, and a failure there
		/// is rethrown with the "WS_Item.getItem, " prefix. If the ID resolves but the select
		/// returns no row, for example because the INNER joins find no unit or category, the caller
		/// gets an empty pipItemData. This differs from the make/model lookups, which return null.
		/// </summary>
		public pipItemData pipGetItem(PIPTypes.eaCodeType Item)
		{
			try
			{
				pipUtils.ensureItemID(ref Item);

				int itemID = (int)Item.ID;

				SQLString sql = new SQLString();

				sql.Append(pipGetItemSelectStatement());
				sql.Append(" WHERE it.ItemID = [@ItemID]");

				sql.addInt("@ItemID", itemID);

				pipItemData item = new pipItemData();
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					item = pipFillItemData(rs);
				}
				Connection.CloseResults(rs);

				return item;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getItem, " + ex.Message);
			}
		}

		/// <summary>
		/// Builds an item's inventory summary in two queries. The first reads the item's on-hand,
		/// ordered and allocated totals. The second adds one detail per ICInventory row, with
		/// warehouse, bin, quantity and serial number. If the item row is missing, the totals keep
		/// whatever a new summary holds, while details are still collected.
		/// </summary>
		public pipItemInventorySummary pipGetItemInventorySummary(PIPTypes.eaCodeType Item)
		{
			try
			{
				pipUtils.ensureItemID(ref Item);

				int itemID = (int)Item.ID;

				SQLString sql = new SQLString();

				sql.Append("SELECT it.ItemID, it.Item, it.Description, it.Serialized, it.OnHandQty, it.Ordered, it.Allocated ");
				sql.Append(" FROM ICItems it WHERE it.ItemID = [@ItemID] ");

				sql.addInt("@ItemID", itemID);

				pipItemInventorySummary item = new pipItemInventorySummary();
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					item.Allocated = Convert.ToDecimal(rs.NZFieldValue("Allocated"));
					item.OnHandQty = Convert.ToDecimal(rs.NZFieldValue("OnHandQty"));
					item.Ordered = Convert.ToDecimal(rs.NZFieldValue("Ordered"));
				}
				Connection.CloseResults(rs);

				// The same SQLString is reset and reused for the detail query, and @ItemID is
				// added again for the new text.
				sql.Reset();
				sql.Append("SELECT it.ItemID, it.Item, it.Serialized, inv.SerialNumber, inv.WarehouseID, w.Warehouse" +
					", inv.BinID, b.Bin, inv.Quantity ");
				sql.Append(" FROM ICInventory inv" +
					" INNER JOIN ICWarehouses w ON inv.WarehouseID = w.WarehouseID" +
					" INNER JOIN ICBins b ON inv.BinID = b.BinID" +
					" INNER JOIN ICItems it ON inv.ItemID = it.ItemID" +
					" WHERE inv.ItemID = [@ItemID] ");

				sql.addInt("@ItemID", itemID);

				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					while (rs.HasMoreRecords())
					{
						pipInventoryDetail iDetail = new pipInventoryDetail();
						pipUtils.FilleaCode(ref iDetail.Item, rs, "ItemID", "Item");
						iDetail.Serialized = (PIPTypes.Bool_ex)rs.FieldValueBool("Serialized");
						pipUtils.FilleaCode(ref iDetail.Warehouse, rs, "WarehouseID", "Warehouse");
						pipUtils.FilleaCode(ref iDetail.Bin, rs, "BinID", "Bin");
						// This is an unboxing cast, so the Quantity field value must already be a
						// decimal; the totals above go through Convert.ToDecimal instead.
						iDetail.Quantity = (decimal)rs.NZFieldValue("Quantity");
						iDetail.SerialNumber = rs.NZFieldValueString("SerialNumber");
						item.addDetail(iDetail);

						rs.MoveNext();
					}
				}
				Connection.CloseResults(rs);

				return item;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getItemInventorySummary, " + ex.Message);
			}
		}

		/// <summary>
		/// Runs the same two-step summary as pipGetItemInventorySummary, with the detail query also
		/// limited to one warehouse; the item totals still cover all locations. Both codes are
		/// resolved before any query, so an unknown item or warehouse throws first. The totals here
		/// use unboxing casts rather than Convert.ToDecimal, so those columns must come back as
		/// decimal values.
		/// </summary>
		public pipItemInventorySummary pipGetItemInventorySummaryForWarehouse(PIPTypes.eaCodeType Item,
			PIPTypes.eaCodeType Warehouse)
		{
			try
			{
				pipUtils.ensureItemID(ref Item);
				pipUtils.ensureWarehouseID(ref Warehouse);

				int itemID = (int)Item.ID;
				int warehouseID = (int)Warehouse.ID;

				SQLString sql = new SQLString();

				sql.Append("SELECT it.ItemID, it.Item, it.Description, it.Serialized, it.OnHandQty, it.Ordered, it.Allocated ");
				sql.Append(" FROM ICItems it WHERE it.ItemID = [@ItemID]");

				sql.addInt("@ItemID", itemID);

				pipItemInventorySummary item = new pipItemInventorySummary();
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					item.Allocated = (decimal)rs.NZFieldValue("Allocated");
					item.OnHandQty = (decimal)rs.NZFieldValue("OnHandQty");
					item.Ordered = (decimal)rs.NZFieldValue("Ordered");
				}
				Connection.CloseResults(rs);

				sql.Reset();
				sql.Append("SELECT it.ItemID, it.Item, it.Serialized, inv.SerialNumber, inv.WarehouseID, w.Warehouse, inv.BinID, b.Bin" +
					", inv.Quantity ");
				sql.Append(" FROM ICInventory inv INNER JOIN ICWarehouses w ON inv.WarehouseID = w.WarehouseID" +
					" INNER JOIN ICBins b ON inv.BinID = b.BinID" +
					" INNER JOIN ICItems it ON it.ItemID = inv.ItemID" +
					" WHERE inv.ItemID = [@ItemID]" +
					" AND w.WarehouseID = [@WarehouseID] ");
				sql.addInt("@ItemID", itemID);
				sql.addInt("@WarehouseID", warehouseID);

				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					while (rs.HasMoreRecords())
					{
						pipInventoryDetail iDetail = new pipInventoryDetail();
						pipUtils.FilleaCode(ref iDetail.Item, rs, "ItemID", "Item");
						iDetail.Serialized = (PIPTypes.Bool_ex)rs.FieldValueBool("Serialized");
						pipUtils.FilleaCode(ref iDetail.Warehouse, rs, "WarehouseID", "Warehouse");
						pipUtils.FilleaCode(ref iDetail.Bin, rs, "BinID", "Bin");
						iDetail.Quantity = (decimal)rs.NZFieldValue("Quantity");
						iDetail.SerialNumber = rs.NZFieldValueString("SerialNumber");
						item.addDetail(iDetail);

						rs.MoveNext();
					}
				}
				Connection.CloseResults(rs);

				return item;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getItemInventorySummaryForWarehouse, " + ex.Message);
			}
		}

		/// <summary>
		/// Returns stock summed per item, warehouse, bin and stock type across all warehouses.
		/// Serial numbers are not grouped on, so serial rows in the same bin merge: three serial
		/// rows of quantity 1 in one bin come back as one detail with Quantity 3. Rows are gathered
		/// in an ArrayList and copied to a typed array at the end, and no matches give an empty
		/// array. There is no try/catch, so errors reach the caller unwrapped.
		/// </summary>
		public pipGroupedInventoryDetail[] pipGetGroupedInventoryInfo()
		{
			ArrayList list = new ArrayList();

			SQLString sql = new SQLString();

			sql.Append("SELECT inv.ItemID, it.Item, it.Serialized, inv.WarehouseID, w.Warehouse" +
				", inv.BinID, b.Bin, SUM(inv.Quantity) [Quantity], st.StockTypeID, st.StockType " +
				"FROM ICInventory inv INNER JOIN ICWarehouses w ON inv.WarehouseID = w.WarehouseID" +
				" INNER JOIN ICBins b ON inv.BinID = b.BinID INNER JOIN ICItems it ON it.ItemID = inv.ItemID" +
				" INNER JOIN ICStockTypes st ON b.StockTypeID = st.StockTypeID" +
				" GROUP BY inv.ItemID, it.Item, it.Serialized, inv.WarehouseID, w.Warehouse, inv.BinID, b.Bin" +
				", st.StockTypeID, st.StockType");

			Results rs;
			if (Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				while (rs.HasMoreRecords())
				{
					pipGroupedInventoryDetail iDetail = new pipGroupedInventoryDetail();
					pipUtils.FilleaCode(ref iDetail.Item, rs, "ItemID", "Item");
					iDetail.Serialized = (PIPTypes.Bool_ex)rs.FieldValueBool("Serialized");
					pipUtils.FilleaCode(ref iDetail.Warehouse, rs, "WarehouseID", "Warehouse");
					pipUtils.FilleaCode(ref iDetail.Bin, rs, "BinID", "Bin");
					iDetail.Quantity = rs.NZFieldValueDouble("Quantity");
					pipUtils.FilleaCode(ref iDetail.StockType, rs, "StockTypeID", "StockType");

					list.Add(iDetail);

					rs.MoveNext();
				}
			}
			Connection.CloseResults(rs);

			return (pipGroupedInventoryDetail[])list.ToArray(typeof(pipGroupedInventoryDetail));
		}

		/// <summary>
		/// Uses the same grouping as pipGetGroupedInventoryInfo, filtered to one warehouse before
		/// grouping, after the warehouse code is resolved. Failures are rethrown with the
		/// "WS_Item.getGroupedInventoryInfoForWarehouse, " prefix.
		/// </summary>
		public pipGroupedInventoryDetail[] pipGetGroupedInventoryInfoForWarehouse(PIPTypes.eaCodeType Warehouse)
		{
			try
			{
				pipUtils.ensureWarehouseID(ref Warehouse);

				int warehouseID = (int)Warehouse.ID;

				ArrayList list = new ArrayList();

				SQLString sql = new SQLString();

				sql.Append("SELECT inv.ItemID, it.Item, it.Serialized, inv.WarehouseID, w.Warehouse" +
					", inv.BinID, b.Bin, SUM(inv.Quantity) [Quantity], st.StockTypeID, st.StockType " +
					"FROM ICInventory inv INNER JOIN ICWarehouses w ON inv.WarehouseID = w.WarehouseID" +
					" INNER JOIN ICBins b ON inv.BinID = b.BinID INNER JOIN ICItems it ON it.ItemID = inv.ItemID" +
					" INNER JOIN ICStockTypes st ON b.StockTypeID = st.StockTypeID" +
					" WHERE inv.WarehouseID = [@WarehouseID]" +
					" GROUP BY inv.ItemID, it.Item, it.Serialized, inv.WarehouseID, w.Warehouse, inv.BinID, b.Bin" +
					", st.StockTypeID, st.StockType");

				sql.addInt("@WarehouseID", warehouseID);

				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					while (rs.HasMoreRecords())
					{
						pipGroupedInventoryDetail iDetail = new pipGroupedInventoryDetail();
						pipUtils.FilleaCode(ref iDetail.Item, rs, "ItemID", "Item");
						iDetail.Serialized = (PIPTypes.Bool_ex)rs.FieldValueBool("Serialized");
						pipUtils.FilleaCode(ref iDetail.Warehouse, rs, "WarehouseID", "Warehouse");
						pipUtils.FilleaCode(ref iDetail.Bin, rs, "BinID", "Bin");
						iDetail.Quantity = rs.NZFieldValueDouble("Quantity");
						pipUtils.FilleaCode(ref iDetail.StockType, rs, "StockTypeID", "StockType");

						list.Add(iDetail);

						rs.MoveNext();
					}
				}
				Connection.CloseResults(rs);

				return (pipGroupedInventoryDetail[])list.ToArray(typeof(pipGroupedInventoryDetail));
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getGroupedInventoryInfoForWarehouse, " + ex.Message);
			}
		}

		public pipItemVendorListData pipGetItemVendorList(PIPTypes.eaCodeType Item, string lastTimeStamp)
		{
			try
			{
				pipUtils.ensureItemID(ref Item);

				pipItemVendorListData itemVendorList = new pipItemVendorListData();

				DateTime endTime = DateTime.Now;
				DateTime startTime = pipUtils.TimeFromStamp(lastTimeStamp);

				SQLString sql = new SQLString();
				sql.Append("SELECT ap.VendorID, ap.VendorNumber, ap.VendorName, itv.MfgNumber, ap.Active" +
					", itv.Cost ");
				sql.Append("FROM ICItems it, ICItemVendors itv, APVendors ap ");
				sql.Append("WHERE it.Item = [@ItemID] ");
				sql.Append("AND it.ItemID = itv.ItemID ");
				sql.Append("AND itv.VendorID = ap.VendorID ");
				sql.Append("AND ap.LastUpdate BETWEEN [@StartTime] AND [@EndTime]");

				sql.addDateTime("@StartTime", startTime);
				sql.addDateTime("@EndTime", endTime);
				sql.addString("@ItemID", Item.Code.Value.ToString());

				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					while (rs.HasMoreRecords())
					{
						pipItemVendorListDetail itlDetail = new pipItemVendorListDetail();
						pipUtils.FilleaCode(ref itlDetail.VendorID, rs, "VendorID", "VendorNumber");
						itlDetail.VendorName = (PIPTypes.String_ex)rs.NZFieldValueString("VendorName");
						itlDetail.MfgNumber = (PIPTypes.String_ex)rs.NZFieldValueString("MfgNumber");
						itlDetail.Active = (PIPTypes.Bool_ex)rs.FieldValueBool("Active");
						itlDetail.Cost = rs.FieldValueDouble("Cost");
						itemVendorList.addDetail(itlDetail);

						rs.MoveNext();
					}
				}
				Connection.CloseResults(rs);

				itemVendorList.TimeStamp = pipUtils.StampFromTime(endTime);

				return itemVendorList;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Items.getItemVendorList, " + ex.Message);
			}
		}

		/// <summary>
		/// Returns the branch of a technician's agent record as an ID/number pair. When no row
		/// matches, the freshly constructed code object comes back unfilled.
		/// </summary>
		public PIPTypes.eaCodeType pipGetTechnicianBranch(PIPTypes.eaCodeType Technician)
		{
			try
			{
				pipUtils.ensureTechnicianID(ref Technician);
				int technicianID = (int)Technician.ID;

				SQLString sql = new SQLString();

				sql.Append("SELECT a.BranchID, b.BranchNumber FROM SHAgents a " +
					"INNER JOIN GLBranches b ON a.BranchID = b.BranchID " +
					"WHERE a.AgentID = [@AgentID]");

				sql.addInt("@AgentID", technicianID);

				PIPTypes.eaCodeType branch = new PIPTypes.eaCodeType();
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					pipUtils.FilleaCode(ref branch, rs, "BranchID", "BranchNumber");
				}
				Connection.CloseResults(rs);

				return branch;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getTechnicianBranch, " + ex.Message);
			}
		}

		/// <summary>
		/// Returns the default warehouse of the technician's branch. Unlike pipGetTechnicianBranch,
		/// finding no row is an error. The exception is thrown inside the try and reaches the
		/// caller as "WS_Item.getTechnicianBranchWarehouse, Technician's Branch has no default
		/// warehouse specified."
		/// </summary>
		public PIPTypes.eaCodeType pipGetTechnicianBranchWarehouse(PIPTypes.eaCodeType Technician)
		{
			try
			{
				pipUtils.ensureTechnicianID(ref Technician);
				int technicianID = (int)Technician.ID;

				SQLString sql = new SQLString();

				sql.Append(" SELECT w.WarehouseID, w.Warehouse " +
					"FROM SHAgents a " +
					"INNER JOIN GLBranches b ON a.BranchID = b.BranchID " +
					"INNER JOIN ICWarehouses w ON w.WarehouseID = b.DefaultWarehouseID " +
					"WHERE a.AgentID = [@AgentID]");

				sql.addInt("@AgentID", technicianID);

				PIPTypes.eaCodeType warehouse = new PIPTypes.eaCodeType();
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					pipUtils.FilleaCode(ref warehouse, rs, "WarehouseID", "Warehouse");
				}
				else
				{
					throw new Exception("Technician's Branch has no default warehouse specified.");
				}
				Connection.CloseResults(rs);

				return warehouse;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getTechnicianBranchWarehouse, " + ex.Message);
			}
		}

		public pipeaInventoryLocation pipGetTechnicianBin(PIPTypes.eaCodeType Technician)
		{
			try
			{
				pipUtils.ensureTechnicianID(ref Technician);
				int technicianID = (int)Technician.ID;

				SQLString sql = new SQLString();

				sql.Append("SELECT w.WarehouseID, w.Warehouse, b.BinID, b.Bin " +
					"FROM SCTechnicians t " +
					"INNER JOIN ICBins b ON b.BinID = t.BinID " +
					"INNER JOIN ICWarehouses w ON w.WarehouseID = b.WarehouseID " +
					"WHERE t.TechnicianID = [@AgentID]");

				sql.addInt("@AgentID", technicianID);

				pipeaInventoryLocation location = new pipeaInventoryLocation();
				Results rs;
				if (Connection.ExecuteSQLStringWithRs(sql, out rs))
				{
					pipUtils.FilleaCode(ref location.Bin, rs, "BinID", "Bin");
					pipUtils.FilleaCode(ref location.Warehouse, rs, "WarehouseID", "Warehouse");
				}
				Connection.CloseResults(rs);

				return location;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getTechnicianBin, " + ex.Message);
			}
		}

		public pipItemPriceData pipGetPriceForItem(PIPTypes.eaCodeType Item, PIPTypes.eaCodeType optCustomerNumber,
			PIPTypes.eaCodeType optEquipmentNumber, PIPTypes.Int_ex optQuantity)
		{
			try
			{
				pipUtils.ensureItemID(ref Item);

				if (optCustomerNumber.Valid)
					pipUtils.ensureCustomerID(ref optCustomerNumber);
				else
					optCustomerNumber.ID = 0;

				if (optEquipmentNumber.Valid)
					pipUtils.ensureEquipmentID(ref optEquipmentNumber);
				else
					optEquipmentNumber.ID = 0;

				if (!optQuantity.Valid)
					optQuantity.Value = 1;

				// Extract ID's and values into local scope
				int quantity = optQuantity.Value;
				int itemID = (int)Item.ID;
				int customerID = (int)optCustomerNumber.ID;
				int equipmentID = (int)optEquipmentNumber.ID;

				Command cmd = new Command();
				cmd.SetProcedure("Web_SOCalculateItemPrice");

				cmd.AddInt("@CustomerID", customerID);
				cmd.AddInt("@EquipmentID", equipmentID);
				cmd.AddInt("@ItemID", itemID);
				// The quantity is an int locally but is passed as a double parameter.
				cmd.AddDouble("@Quantity", quantity);
				cmd.AddDouble("@Price", 0.0, Command.ParameterDirection.Output);
				cmd.AddInt("@ContractID", 0, Command.ParameterDirection.Output);

				Connection.ExecuteCommand(cmd);

				pipItemPriceData itemPrice = new pipItemPriceData();
				itemPrice.Price = cmd.ParameterDouble("@Price");
				itemPrice.Item.ID = itemID;

				return itemPrice;
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.getPriceForItem, " + ex.Message);
			}
		}

		/// <summary>
		/// Overwrites the cost on an item-vendor link. Both codes are resolved first, so an unknown
		/// vendor or item throws before the UPDATE. If the pair has no ICItemVendors row, the
		/// UPDATE matches nothing. Exceptions are not wrapped here.
		/// </summary>
		public void pipSetVendorItemCost(PIPTypes.eaCodeType Vendor,
			PIPTypes.eaCodeType Item, PIPTypes.Double_ex Cost)
		{
			pipUtils.ensureVendorID(ref Vendor);
			pipUtils.ensureItemID(ref Item);

			SQLString sql = new SQLString();
			sql.Append("UPDATE ICItemVendors SET Cost = [@Cost] " +
				"WHERE ItemID = [@ItemID] AND VendorID = [@VendorID]");
			sql.addDouble("@Cost", (double)Cost);
			sql.addInt("@ItemID", (int)Item.ID);
			sql.addInt("@VendorID", (int)Vendor.ID);

			Connection.ExecuteSQLString(sql);
		}

		/// <summary>
		/// Lists physical inventory lists, either all of them or only those with status 'Open',
		/// each with its detail lines. Every list row triggers an IC_GetPhysicalInventory call, so
		/// N lists cost N+1 queries. A list is added only when its detail call returns rows. Both
		/// loops are do-while, so a row is read first whenever ExecuteSQLStringWithRs returns true.
		/// </summary>
		public pipPhysicalInventorySummary[] pipGetPhysicalInventorySummary(pipPhysicalInventorySummaryFilter Filter)
		{
			SQLString sql = new SQLString();

			sql.Append("SELECT p.PhysicalInventoryListID, p.PhysicalInventoryNo, p.Description, b.BranchID, b.BranchName" +
				", ps.StatusID, ps.Status, ic.AdjustmentCodeID, ic.AdjustmentCode, p.CreateDate " +
				"FROM ICPhysicalInventoryLists p " +
				"INNER JOIN GLBranches b ON b.BranchID = p.BranchID " +
				"INNER JOIN ICPhysicalInventoryListStatuses ps ON p.StatusID = ps.StatusID " +
				"INNER JOIN ICAdjustmentCodes ic ON ic.AdjustmentCodeID = p.AdjustmentCodeID ");
			// Only StatusOpen adds a filter; any other Filter value returns lists of every status.
			if (Filter == pipPhysicalInventorySummaryFilter.StatusOpen)
				sql.Append("WHERE ps.Status='Open'");

			List<pipPhysicalInventorySummary> summaries = new List<pipPhysicalInventorySummary>();

			Results rs;
			if (Connection.ExecuteSQLStringWithRs(sql, out rs))
			{
				do
				{
					pipPhysicalInventorySummary sw = new pipPhysicalInventorySummary();

					int physicalInventoryListID = rs.NZFieldValueInt("PhysicalInventoryListID");
					sw.PhysicalInventoryNo = rs.NZFieldValueString("PhysicalInventoryNo");
					sw.PhysicalInventoryDescription = rs.NZFieldValueString("Description");
					sw.Adjustment = rs.FieldValueString("AdjustmentCode");
					// DateTime.ToString() formats CreateDate with the server's current culture.
					sw.CreateDate = rs.FieldValueDateTime("CreateDate").ToString();

					List<pipPhysicalInventoryDetail> details = new List<pipPhysicalInventoryDetail>();

					// The outer query text is not needed once rs is open, so sql is reset and
					// reused for the detail call.
					sql.Reset();
					// The list ID is an int, so the statement reads, for example, "EXEC
					// IC_GetPhysicalInventory 12,''".
					sql.Append("EXEC IC_GetPhysicalInventory " + physicalInventoryListID.ToString() + ",''");
					Results details_rs;
					if (Connection.ExecuteSQLStringWithRs(sql, out details_rs))
					{
						do
						{
							pipPhysicalInventoryDetail detail = new pipPhysicalInventoryDetail();
							detail.Warehouse = details_rs.FieldValueString("WarehouseNumber");
							detail.Bin = details_rs.FieldValueString("BinNumber");
							detail.Item = details_rs.FieldValueString("Item");
							detail.Serialized = details_rs.FieldValueBool("Serialized");
							detail.SerialNumber = details_rs.FieldValueString("SerialNumber");
							detail.Unit = details_rs.FieldValueString("UnitTextID");
							details.Add(detail);

							details_rs.MoveNext();
						}
						while (details_rs.HasMoreRecords());
						sw.Details = details.ToArray();
						summaries.Add(sw);
					}
					Connection.CloseResults(details_rs);
					rs.MoveNext();
				}
				while (rs.HasMoreRecords());
			}
			Connection.CloseResults(rs);

			return summaries.ToArray();
		}

		/// <summary>
		/// Records physical counts for many lines in one named transaction. Any failure rolls back
		/// every line written so far and rethrows the original exception. Serialized lines send one
		/// procedure call per serial number with quantity 1; other lines send one call with the
		/// counted quantity. A serialized line with serials S1, S2 and S3 makes three calls, each
		/// counting 1 for its serial.
		/// </summary>
		public void pipSetPhysicalInventoryCounts(string User, pipPhysicalInventoryCount[] Counts)
		{
			try
			{
				Command cmd = new Command();
				cmd.SetProcedure("WS_ICPhysicalInventoryListDetail_Save ");

				Connection.BeginTrans("setPhysicalInventoryCounts");

				foreach (pipPhysicalInventoryCount count in Counts)
				{
					if (count.bSerialized)
						foreach (string serial in count.SerialNums)
						{
							// The one Command object is shared across all calls, so its parameters
							// are cleared first and each execution starts from an empty list.
							cmd.ClearParameters();

							cmd.AddString("@vs_PhysicalInventoryNo", count.PhysicalInventoryList);
							cmd.AddString("@vs_Item", count.Item);
							cmd.AddString("@vs_Warehouse", count.Warehouse);
							cmd.AddString("@vs_Bin", count.Bin);
							cmd.AddString("@vs_User", User);
							cmd.AddDouble("@vd_QuantityCounted", 1);
							cmd.AddString("@vs_SerialNumber", serial);
							cmd.AddBool("@rb_Successful", false);
							cmd.AddString("@rs_ErrorMsg", "");

							Connection.ExecuteCommand(cmd);
						}
					else
					{
						cmd.ClearParameters();

						cmd.AddString("@vs_PhysicalInventoryNo", count.PhysicalInventoryList);
						cmd.AddString("@vs_Item", count.Item);
						cmd.AddString("@vs_Warehouse", count.Warehouse);
						cmd.AddString("@vs_Bin", count.Bin);
						cmd.AddString("@vs_User", User);
						cmd.AddDouble("@vd_QuantityCounted", count.Count);
						// Non-serialized counts pass an empty serial number.
						cmd.AddString("@vs_SerialNumber", "");
						cmd.AddBool("@rb_Successful", false);
						cmd.AddString("@rs_ErrorMsg", "");

						Connection.ExecuteCommand(cmd);
					}
				}

				// The commit comes only after every line has executed without an exception.
				Connection.CommitTrans("setPhysicalInventoryCounts");
			}
			catch
			{
				Connection.RollbackTrans("setPhysicalInventoryCounts");
				throw;
			}
		}

		/// <summary>
		/// Returns true when ensureItemID resolves the item and false when it throws for any
		/// reason, so a database error also reads as false.
		/// </summary>
		public bool pipItemExists(PIPTypes.eaCodeType Item)
		{
			bool exists = false;
			try
			{
				pipUtils.ensureItemID(ref Item);
				exists = true;
			}
			catch(Exception)
			{
				exists = false;
			}

			return exists;
		}

        /// <summary>
        /// Loads an item by its number alone. The code object gets ID 0 and the number, and
        /// pipGetItem resolves it, so an unknown number throws with the "WS_Item.getItem, " prefix.
        /// </summary>
        public pipItemData pipGenericItemForSalesSetting(string ItemNumber)
        {
            PIPTypes.eaCodeType ItemCode = new PIPTypes.eaCodeType();
            pipUtils.FilleaCode(ref ItemCode, 0, ItemNumber);

            return pipGetItem(ItemCode);
        }

		/// <summary>
		/// Writes an existing item's changes. Only fields whose Valid flag is set go into the
		/// UPDATE, so unset fields keep their stored values. The item ID is resolved before the
		/// "saveItem" transaction starts, so an unknown item throws without opening one. Inside the
		/// transaction the steps run in order: archive the old OEM number, update ICItems, record
		/// the new OEM number, update the tracking link, save custom properties, commit. Any
		/// exception rolls all of it back and is rethrown unchanged.
		/// </summary>
		public pipItemData pipSaveItem(pipItemData item, AuthInfo auth, bool addRemarksAsNote)
		{
			pipUtils.ensureItemID(ref item.Item);

			try
			{
				Connection.BeginTrans("saveItem");

				// Save Item OEM Number Difference if necessary
				if (item.OEMNumber.Valid)
				{
					Results rs;
					SQLString sql = new SQLString();
					// A changed OEM number is kept as a vendor-less row in ICItemVendorMfgNumbers.
					// Suppose the stored value is "A", there are no history rows, and the new
					// value is "B". This check finds "A" absent, the next query reads "A", and
					// because it is non-empty and differs from "B" it is inserted. After the
					// update, the second check below finds "B" absent and inserts it too, leaving
					// history rows "A" and "B". The old value is read here, before the UPDATE
					// replaces it in ICItems.
					sql.Append(
						"SELECT DISTINCT OEMNumber FROM ICItems " +
						"WHERE ItemID = [@ItemID] " +
						// check whether the current OEM# is stored already
						"AND OEMNumber IN (SELECT MfgNumber FROM ICItemVendorMfgNumbers WHERE ItemID = [@ItemID] and VendorID IS NULL)"
						);
					sql.addInt("@ItemID", item.Item.ID.Value);

					// the current OEM# isn't stored yet
					if (!Connection.ExecuteSQLStringWithRs(sql, out rs))
					{
						// The empty result is closed before rs is reused for the next query.
						Connection.CloseResults(rs);
						sql.Reset();
						sql.Append(
							"SELECT OEMNumber FROM ICItems " +
							"WHERE ItemID = [@ItemID] "
						);
						sql.addInt("@ItemID", item.Item.ID.Value);

						if (Connection.ExecuteSQLStringWithRs(sql, out rs))
						{
							// there is an old OEMNumber to save
							if (rs.FieldValueString("OEMNumber").Length > 0
								&& rs.FieldValueString("OEMNumber") != item.OEMNumber.Value)
							{
								// CreateDate and LastUpdate are sent as DateTime.Now.ToString()
								// text, so the server's culture format must be one the database
								// accepts.
								SQLStatement sqlState1 = new SQLStatement("ICItemVendorMfgNumbers");
								sqlState1.addString("MfgNumber", rs.FieldValueString("OEMNumber"));
								sqlState1.addInt("ItemID", item.Item.ID.Value);
								sqlState1.addString("CreatorID", auth.User);
								sqlState1.addString("UpdatorID", auth.User);
								sqlState1.addString("CreateDate", System.DateTime.Now.ToString());
								sqlState1.addString("LastUpdate", System.DateTime.Now.ToString());
								Connection.ExecuteStatement(sqlState1, SQLStatement.StatementType.Insert, false);
							}
						}
						Connection.CloseResults(rs);
					}
				}

				pipUtils.ensureItemID(ref item.Item);

				// Each add call below adds one column to a single UPDATE keyed by ItemID. Each
				// code is resolved to its ID just before that ID is added.
				SQLStatement sqlState2 = new SQLStatement("ICItems");
				if (item.Active.Valid)
					sqlState2.addBool("Active", item.Active.Value);
				if (item.BarCode.Valid)
					sqlState2.addString("BarCode", item.BarCode.Value);
				if (item.CategoryCode.Valid)
				{
					pipUtils.ensureCategoryID(ref item.CategoryCode);
					sqlState2.addInt("CategoryID", item.CategoryCode.ID.Value);
				}
				if (item.Cost.Valid)
					sqlState2.addDouble("Cost", Convert.ToDouble(item.Cost.Value));
				if (item.Description.Valid)
					sqlState2.addString("Description", item.Description.Value);
				if (item.EquipmentCode.Valid)
				{
					pipUtils.ensureEquipmentCodeID(ref item.EquipmentCode);
					sqlState2.addInt("EquipmentCodeID", item.EquipmentCode.ID.Value);
				}
				if (item.InventoryCode.Valid)
				{
					pipUtils.ensureInventoryID(ref item.InventoryCode);
					sqlState2.addInt("InventoryCodeID", item.InventoryCode.ID.Value);
				}
				if (item.Model.Valid)
				{
					pipUtils.ensureModelID(ref item.Model);
					sqlState2.addInt("ModelID", item.Model.ID.Value);
				}
				if (item.OEMCompatible.Valid)
					sqlState2.addBool("IsOEMCompatibleItem", item.OEMCompatible.Value);
				if (item.OEMNumber.Valid)
					sqlState2.addString("OEMNumber", item.OEMNumber.Value);

				if (addRemarksAsNote)
				{
					// If item has stored note, save, even if it becomes null
					if ((item.Remarks.Valid && !string.IsNullOrEmpty(item.Remarks.Value)) || item.NoteID != Basic.IDNull)
					{
						// This note path runs only when addRemarksAsNote is set and there is
						// either non-empty remark text or an existing note ID. It reloads NoteID,
						// the stored Remarks and NoteCount from ICItems, overwriting what the item
						// carried. It sets NoteFlag to 1 for non-empty remarks and 0 otherwise,
						// raises NoteCount by one, and lets pipSaveNote create or update the note.
						// A stored NoteCount of 2 with new remarks "Check seal" writes NoteFlag 1
						// and NoteCount 3.
						string previousNote = string.Empty;

						SQLString sqlNote = new SQLString();
						sqlNote.Append("SELECT NoteID, Remarks, NoteCount FROM ICItems WHERE ItemID =  [@ItemID]");
						sqlNote.addInt("@ItemID", item.Item.ID.Value);

						Results rs;
						if (Connection.ExecuteSQLStringWithRs(sqlNote, out rs))
						{
							item.NoteID = rs.NZFieldValueID("NoteID");
							previousNote = rs.NZFieldValue("Remarks").ToString();
							item.NoteCount = rs.NZFieldValueInt("NoteCount");
						}

						sqlState2.addInt("NoteFlag",
							(string.IsNullOrEmpty((string)item.Remarks)) ? 0 : 1);
						sqlState2.addInt("NoteCount", item.NoteCount + 1);

						pipSaveNote(previousNote, auth.User, ref item);

						// A positive NoteID, either reloaded or just created by pipSaveNote
						// through the ref parameter, is written back to ICItems.
						if (item.NoteID > 0)
							sqlState2.addInt("NoteID", item.NoteID);
					}
				}

				// Remarks are written to ICItems whenever they are valid, whether or not the note
				// path ran.
				if (item.Remarks.Valid)
					sqlState2.addString("Remarks", item.Remarks.Value);
				if (item.Returnable.Valid)
					sqlState2.addBool("IsReturnable", item.Returnable.Value);
				if (item.SalesCode.Valid)
				{
					pipUtils.ensureSalesCodeID(ref item.SalesCode);
					sqlState2.addInt("SalesCodeID", item.SalesCode.ID.Value);
				}
				if (item.Serialized.Valid)
					sqlState2.addBool("Serialized", item.Serialized.Value);
				if (item.ServiceCode.Valid)
				{
					pipUtils.ensureServiceCodeID(ref item.ServiceCode);
					sqlState2.addInt("ServiceCodeID", item.ServiceCode.ID.Value);
				}
				if (item.UnitOfMeasure.Valid)
				{
					pipUtils.ensureUnitID(ref item.UnitOfMeasure);
					sqlState2.addInt("UMID", item.UnitOfMeasure.ID.Value);
				}
				if (item.WebEnabled.Valid)
					sqlState2.addBool("WebEnabled", item.WebEnabled.Value);
				if (item.Weight.Valid)
					sqlState2.addDouble("Weight", Convert.ToDouble(item.Weight.Value));
				if (item.WeightUnitOfMeasure.Valid)
				{
					pipUtils.ensureUnitID(ref item.WeightUnitOfMeasure);
					sqlState2.addInt("WeightUMID", item.WeightUnitOfMeasure.ID.Value);
				}
				if (item.Yield.Valid)
					sqlState2.addInt("Yield", item.Yield.Value);
				sqlState2.Where.Append("ItemID=[@ItemID]");
				sqlState2.Where.addInt("@ItemID", item.Item.ID.Value);
				Connection.ExecuteStatement(sqlState2, SQLStatement.StatementType.Update);

				// The history insert below and the tracking and custom-property saves run inside
				// the same transaction, which is committed once at the end.
				if (item.OEMNumber.Valid)
				{
					// After the UPDATE, the new OEM number is added to the vendor-less history
					// unless the query finds it already listed there for this item.
					SQLString sqlOEMCheck = new SQLString();
					sqlOEMCheck.Append(
						"SELECT DISTINCT OEMNumber FROM ICItems " +
						"WHERE ItemID = [@ItemID] " +
						// make sure there aren't any vendors with the new OEM# already
						"AND [@OEMNumber] IN (SELECT MfgNumber FROM ICItemVendorMfgNumbers WHERE ItemID = [@ItemID] and VendorID IS NULL)"
						);
					sqlOEMCheck.addInt("@ItemID", item.Item.ID.Value);
					sqlOEMCheck.addString("@OEMNumber", item.OEMNumber.Value);

					// there aren't any vendors with the new OEM# already
					Results rs;
					if (!Connection.ExecuteSQLStringWithRs(sqlOEMCheck, out rs))
					{
						SQLStatement sqlState1 = new SQLStatement("ICItemVendorMfgNumbers");
						sqlState1.addString("MfgNumber", item.OEMNumber.Value);
						sqlState1.addInt("ItemID", item.Item.ID.Value);
						sqlState1.addString("CreatorID", auth.User);
						sqlState1.addString("UpdatorID", auth.User);
						sqlState1.addString("CreateDate", System.DateTime.Now.ToString());
						sqlState1.addString("LastUpdate", System.DateTime.Now.ToString());
						Connection.ExecuteStatement(sqlState1, SQLStatement.StatementType.Insert, false);
					}
					Connection.CloseResults(rs);
				}

				// Group 1 matches the group pipFillItemData reads, and the item's TrackingConfig
				// ID is sent as it is.
				pipUpdateTrackingConfigLink(item.TrackingConfig.ID.Value, item.Item.ID.Value, 1);

                // Custom properties are saved inside the same transaction, so a failure here also
                // undoes the UPDATE and history rows.
                pipSaveCustomProperties(item, auth);

				Connection.CommitTrans("saveItem");

				return item;
			}
			catch (Exception)
			{
				Connection.RollbackTrans("saveItem");
				throw;
			}
		}

		/// <summary>
		/// Creates or updates the ICItemNotes row for the item's remarks. previousNote, the text
		/// stored in ICItems before this save, decides whether anything changed. When NoteID is
		/// Basic.IDNull, a new note is inserted and its ID is stored back on the item through the
		/// ref parameter. An existing note whose text differs is first copied into
		/// ICItemNoteDetails with TypeID 1 and then overwritten; identical text writes nothing.
		/// Timestamps come from the database's GetDate().
		/// </summary>
		private void pipSaveNote(string previousNote, string user, ref pipItemData item)
		{
			try
			{
				SQLString sqlNote = new SQLString();
				SQLStatement sqlState = new SQLStatement();

				if ((item.Remarks.Valid && !string.IsNullOrEmpty(item.Remarks.Value)) || item.NoteID != Basic.IDNull)
				{
					sqlState.Reset("ICItemNotes");
					sqlState.addString("Note", item.Remarks.Value);
					sqlState.addString("UpdatorID", user);
					sqlState.addPreparedString("LastUpdate", "GetDate()");

					if (item.NoteID == Basic.IDNull)
					{
						// This is a new note; add it.
						sqlState.addString("CreatorID", user);
						sqlState.addPreparedString("CreateDate", "GetDate()");
						item.NoteID = Connection.ExecuteStatement(sqlState, SQLStatement.StatementType.Insert, true);
					}
					else if (!previousNote.Equals(item.Remarks.Value))
					{
						// save old data to detail table
						if (!string.IsNullOrEmpty(previousNote))
						{
							// The old text is copied only when it is non-empty, so an empty
							// previous note leaves no detail row. The copy reuses the note's
							// LastUpdate as both of the detail row's dates.
							SQLString sqlPreserveNote = new SQLString();
							sqlPreserveNote.Append("INSERT INTO ICItemNoteDetails" +
								" (NoteID, Note, TypeID, CreatorID, CreateDate, UpdatorID, LastUpdate) ");
							sqlPreserveNote.Append("SELECT NoteID, Note, 1 [TypeID]" +
								", CreatorID, LastUpdate, UpdatorID, LastUpdate " +
								"FROM ICItemNotes WHERE NoteID = [@NoteID]");
							sqlPreserveNote.addInt("@NoteID", item.NoteID);
							Connection.ExecuteSQLString(sqlPreserveNote);
						}

						// This is an old note
						sqlState.Where.Append("NoteID = [@NoteID]");
						sqlState.Where.addInt("@NoteID", item.NoteID);
						Connection.ExecuteStatement(sqlState, SQLStatement.StatementType.Update, false);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("WS_Item.SaveNote, " + ex.Message);
			}
		}

		/// <summary>
		/// Calls SH_TGUpdateLinks to link a tracking configuration to a record within a tracking
		/// group; pipSaveItem passes the item ID as the link and 1 as the group.
		/// </summary>
		private void pipUpdateTrackingConfigLink(int lTrackingConfigID, int lLinkID, int lTrackingGroupID)
		{
			Command cmd = new Command();

			cmd.SetProcedure("SH_TGUpdateLinks", 4);

			cmd.AddDouble("@ShTrackingConfigLinkID", 0, Command.ParameterDirection.Output);
			cmd.AddID("@ShTrackingConfigID", lTrackingConfigID);
			cmd.AddID("@LinkID", lLinkID);
			cmd.AddID("@ShTrackingGroupID", lTrackingGroupID);

			Connection.ExecuteCommand(cmd);
		}

		/// <summary>
		/// Updates an item-vendor link inside a "saveItemVendor" transaction, after first recording
		/// a changed manufacturer number in ICItemVendorMfgNumbers. Comparisons ignore case, so a
		/// stored "ab-1" and a new "AB-1" count as the same number and add no row. Only valid
		/// fields go into the UPDATE, keyed by both item and vendor IDs. Any exception rolls back
		/// and is rethrown unchanged.
		/// </summary>
		public pipItemVendorData pipSaveItemVendor(pipItemVendorData itemVendor, AuthInfo auth)
		{
			try
			{
				Connection.BeginTrans("saveItemVendor");

				pipUtils.ensureItemID(ref itemVendor.Item);
				pipUtils.ensureVendorID(ref itemVendor.Vendor);

				// Save itemVendor MFG# Diff if necessary
				if (itemVendor.VendorMfgNumber.Valid)
				{
					Results rs;
					SQLString sql = new SQLString();
					// This query returns a row when the link's current MfgNumber already appears
					// in the item/vendor history, and only when it returns none is the history
					// read. If the history row read then has a non-empty number that differs from
					// the new value, the new value, not the old one, is inserted. When the history
					// holds no row for this pair, nothing is inserted.
					sql.Append(
						"SELECT DISTINCT MfgNumber FROM ICItemVendors " +
						"WHERE ItemID = [@ItemID] and VendorID = [@VendorID] " +
						// check whether the current MFG# is stored already
						"AND UPPER(MfgNumber) IN (SELECT UPPER(MfgNumber) FROM ICItemVendorMfgNumbers " +
							"WHERE ItemID = [@ItemID] and VendorID = [@VendorID])");
					sql.addInt("@ItemID", itemVendor.Item.ID.Value);
					sql.addInt("@VendorID", itemVendor.Vendor.ID.Value);

					// the current MFG# isn't stored yet
					if (!Connection.ExecuteSQLStringWithRs(sql, out rs))
					{
						// The empty result is closed before rs is reused for the history query.
						Connection.CloseResults(rs);
						sql.Reset();
						sql.Append(
							"SELECT MfgNumber FROM ICItemVendorMfgNumbers " +
							"WHERE ItemID = [@ItemID] and VendorID = [@VendorID]");
						sql.addInt("@ItemID", itemVendor.Item.ID.Value);
						sql.addInt("@VendorID", itemVendor.Vendor.ID.Value);

						if (Connection.ExecuteSQLStringWithRs(sql, out rs))
						{
							// the new MfgNumber differs from the stored one
							if (rs.FieldValueString("MfgNumber").Length > 0
								&& rs.FieldValueString("MfgNumber").ToUpper() != itemVendor.VendorMfgNumber.Value.ToUpper())
							{
								SQLStatement sqlState1 = new SQLStatement("ICItemVendorMfgNumbers");
								sqlState1.addInt("ItemID", itemVendor.Item.ID.Value);
								sqlState1.addInt("VendorID", itemVendor.Vendor.ID.Value);
								sqlState1.addString("MfgNumber", itemVendor.VendorMfgNumber.Value);
								sqlState1.addString("CreatorID", auth.User);
								sqlState1.addString("UpdatorID", auth.User);
								sqlState1.addString("CreateDate", System.DateTime.Now.ToString());
								sqlState1.addString("LastUpdate", System.DateTime.Now.ToString());
								Connection.ExecuteStatement(sqlState1, SQLStatement.StatementType.Insert, false);
							}
						}
					}
					// Closes whichever result set rs holds last, on both paths through the check
					// above.
					Connection.CloseResults(rs);
				}

				SQLStatement sqlState = new SQLStatement("ICItemVendors");

				if (itemVendor.ConvFactor.Valid)
					sqlState.addDouble("ConvFactor", (double)itemVendor.ConvFactor.Value);
				if (itemVendor.Cost.Valid)
					sqlState.addDouble("Cost", (double)itemVendor.Cost.Value);
				if (itemVendor.LeadTime.Valid)
					sqlState.addInt("LeadTime", itemVendor.LeadTime.Value);
				if (itemVendor.MinOrder.Valid)
					sqlState.addDouble("MinOrder", (double)itemVendor.MinOrder.Value);
				if (itemVendor.Preferred.Valid)
					sqlState.addBool("Preferred", itemVendor.Preferred.Value);
				if (itemVendor.PurchaseUM.Valid)
					sqlState.addString("PurchaseUM", itemVendor.PurchaseUM.Value);
				if (itemVendor.VendorMfgNumber.Valid)
					sqlState.addString("MfgNumber", itemVendor.VendorMfgNumber.Value);
				sqlState.Where.Append("ItemID=[@ItemID] AND VendorID=[@VendorID]");
				sqlState.Where.addInt("@ItemID", itemVendor.Item.ID.Value);
				sqlState.Where.addInt("@VendorID", itemVendor.Vendor.ID.Value);
				Connection.ExecuteStatement(sqlState, SQLStatement.StatementType.Update);

				Connection.CommitTrans("saveItemVendor");

				return itemVendor;
			}
			catch (Exception)
			{
				Connection.RollbackTrans("saveItemVendor");
				throw;
			}
		}

		/// <summary>
		/// Saves name/value custom properties for an item; a null or empty array does nothing. A
		/// property without a positive ID is matched by name: the name is resolved to an attribute
		/// ID, and the existing ICItemCustomProperties row for this item and attribute is looked
		/// up. Saving "Color" twice therefore updates one row rather than adding two. Found rows
		/// are updated by ID; otherwise a row is inserted with attribute, item and creator. Values
		/// are trimmed before saving.
		/// </summary>
		private void pipSaveCustomProperties(pipItemData Item, AuthInfo auth)
		{
			if (Item.CustomProperties == null || Item.CustomProperties.Length == 0) return;

			foreach (pipCustomProperty WSCustomProperty in Item.CustomProperties)
			{
				SQLStatement sqlState = new SQLStatement("ICItemCustomProperties");

				sqlState.addString("TextVal", WSCustomProperty.Value.Trim());

				PIPTypes.eaCodeType Attribute = new PIPTypes.eaCodeType();
				Attribute.Code = new PIPTypes.String_ex();
				Attribute.Code.Valid = true;
				Attribute.Code.Value = WSCustomProperty.Name;

				if (WSCustomProperty.ID <= 0)
				{
					pipUtils.ensureShAttribute(ref Attribute);
					// The found ID is written onto the property object itself, so the caller's
					// array holds it after the save.
					WSCustomProperty.ID = pipCheckForExistingItemCustomProperty(Item.Item.ID.Value, Attribute.ID.Value);
				}

				if (WSCustomProperty.ID > 0)
				{
					sqlState.Where.Append("ItemCustomPropertyId=[@ItemCustomPropertyId]");
					sqlState.Where.addInt("@ItemCustomPropertyId", WSCustomProperty.ID);
					Connection.ExecuteStatement(sqlState, SQLStatement.StatementType.Update);
				}
				else
				{
					sqlState.addInt("SHAttributeId", Attribute.ID.Value);
					sqlState.addInt("ItemID", Item.Item.ID.Value);
					sqlState.addString("CreatorId", auth.User);
					Connection.ExecuteStatement(sqlState, SQLStatement.StatementType.Insert);
				}
			}
		}

		/// <summary>
		/// Returns the ICItemCustomProperties ID for an item and attribute pair, or 0 when no row
		/// exists or its ID is not positive.
		/// </summary>
		private int pipCheckForExistingItemCustomProperty(int ItemID, int AttributeID)
		{
			int ItemCustomPropertyID = 0;

			SQLString SqlStatementText = new SQLString();
			SqlStatementText.Append("SELECT ItemCustomPropertyID FROM ICItemCustomProperties " +
				"WHERE ItemID = [@ItemID] and SHAttributeId = [@AttributeID]");
			SqlStatementText.addInt("@ItemID", ItemID);
			SqlStatementText.addInt("@AttributeID", AttributeID);

			Results rs;
			if (Connection.ExecuteSQLStringWithRs(SqlStatementText, out rs) && rs.FieldValueInt("ItemCustomPropertyID") > 0)
			{
				ItemCustomPropertyID = rs.FieldValueInt("ItemCustomPropertyID");
			}
			Connection.CloseResults(rs);

			return ItemCustomPropertyID;
		}
	}
}
