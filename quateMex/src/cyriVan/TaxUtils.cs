/*
 * Builds the data a tax calculation needs from an invoice of one of several modules, then copies
 * the calculated tax details back onto that invoice. InvoiceHeaderDataGet and
 * InvoiceHeaderTaxableDataGet fill a DORRORELTaxables with the company, customer, transaction
 * number and ship-from and ship-to addresses. InvoiceBasisesGet walks the invoice's lines, charges
 * and freight and passes each finished DORRORELTaxableLine to an IBasisHandler, which also adjusts
 * tax codes, flags and taxability along the way. InvoiceModuleGet produces the module label that
 * callers pass back into InvoiceBasisesGet. A static cache of exemption numbers is emptied at the
 * start of each InvoiceBasisesGet run and filled by TaxExemptNumber during it.
 * TaxResultsToTaxDetails replaces the invoice's tax details with one entry per returned result,
 * each filled by an IResultHandler.
 */
using System;
using DG;
using DG.DB;
using DG.DB.Utils;
using DG.EA.BL;
using DG.Exceptions;
using DG.Resources;
using DG.Utils;
using DG.Utils.Conversion;
using General = DG.Utils.Conversion.General;
using Utils = DG.DB.Utils;

namespace cyriVan
{
	/// <summary>
	/// Static helpers with no instance state; the only shared state is the static exemption-number
	/// cache, which every caller of InvoiceBasisesGet and TaxExemptNumber reads and writes.
	/// </summary>
	public class TaxUtils
	{
		/// <summary>
		/// Returns the short module label for an invoice. Each returned string is exactly one of
		/// the case labels that InvoiceBasisesGet switches on, so a label changed here must be
		/// changed there too. Anything that is not a CoDGInvoiceBase fails at the cast before the
		/// switch.
		/// </summary>
		internal static string InvoiceModuleGet(object oInvoice)
		{
			switch(TaxEngine.InvoiceTaxModuleGet((CoDGInvoiceBase)oInvoice))
			{
				case TaxEngine.TaxModule.SOF:
					return "SOF";
				case TaxEngine.TaxModule.AR:
					return "A/R";
				case TaxEngine.TaxModule.SO:
					return "S/O";
				case TaxEngine.TaxModule.SC:
					return "S/C";
				case TaxEngine.TaxModule.SCInvoice:
					return "S/C I";
				case TaxEngine.TaxModule.AP:
					return "A/P";
				case TaxEngine.TaxModule.PO:
					return "P/O";
				default:
					// A tax module value with no case here throws, so a new module needs both a
					// label here and a matching case in InvoiceBasisesGet.
					throw new ApplicationException("Unknown tax module.");
			}
		}

		/// <summary>
		/// Looks up the balance sheet group for the invoice's branch and the division from
		/// GetDivisionID, then returns that group's number as the company code.
		/// </summary>
		internal static string CompanyCode(CoDGInvoiceBase oInvoice)
		{
			int iBalanceSheetGroupID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(
				oInvoice.BranchID,
				GetDivisionID(oInvoice),
                "AvalaraTaxEngine");

			// The ID from the first lookup is resolved a second time to reach the group object,
			// because only the group carries BalanceSheetGroupNumber.
			return CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroup(iBalanceSheetGroupID).BalanceSheetGroupNumber;
		}

		/// <summary>
		/// Callback contract through which InvoiceBasisesGet hands off finished lines and lets the
		/// caller remap tax codes and flags, choose aggregation locations and adjust taxability.
		/// </summary>
		internal interface IBasisHandler
		{
			/// <summary>
			/// Receives each completed line. Every line is fully populated, including its exemption
			/// number, before this is called, except where a branch sets addresses afterwards.
			/// </summary>
			void AddBasisLine(DORRORELTaxableLine line);
			/// <summary>
			/// When false, GetDistinctWarehouseAddressForDetail returns null without touching any
			/// bins or warehouses, so lines carry no per-line ship-from address.
			/// </summary>
			bool NeedDetailSourceAddress { get; }
			/// <summary>
			/// When false, both billing address helpers return null at once, so service billing
			/// lines carry no per-line ship-to address.
			/// </summary>
			bool NeedDetailDestinationAddress { get; }
			/// <summary>
			/// Used on every line and freight line. The result is stored on the line, but it is
			/// never written back onto the source detail.
			/// </summary>
			int GetEffectiveTaxFlagID(int iLineTaxFlagID);
			/// <summary>
			/// Unlike the flag mapping, the result is written back onto the invoice, detail,
			/// distribution or charge it came from, so calling InvoiceBasisesGet changes those
			/// objects.
			/// </summary>
			int GetEffectiveTaxCodeID(int iTaxCodeID);
			/// <summary>
			/// Called after IsTaxable and the tax fields are set and, in most branches, before
			/// TaxExemptNumber reads line.IsTaxable. Any change it makes to IsTaxable therefore
			/// decides whether an exemption number is looked up.
			/// </summary>
			void HandleFlagNonTaxableAdjustment(DORRORELTaxableLine line);
			/// <summary>
			/// The returned ID becomes the last field of each service billing aggregation key.
			/// Charges at different locations that map to the same ID are merged into one line.
			/// </summary>
			int GetSCBillingAggregationLocation(int iDistributionLocationID);
			/// <summary>
			/// Called only for CoSCQBilling invoices, with true when FinalTax is false.
			/// </summary>
			void SetInfoOnly(bool bInfoOnly);
		}

		// a dictionary to cache tax exempt numbers calculated during the most recent execution
		private static System.Collections.Generic.Dictionary<string, string> _dctExemptNumbers = new System.Collections.Generic.Dictionary<string, string>();

		/// <summary>
		/// Finds a ship-to address for an aggregated misc charge line. It returns the address of
		/// the first contract misc charge whose LocationID, as text, equals the aggregation
		/// location. If none matches, it searches every equipment's misc charges in order. It
		/// returns null when the handler does not need destination addresses or when nothing
		/// matches, for example when GetSCBillingAggregationLocation returned an ID that no charge
		/// has.
		/// </summary>
		private static DORRORELTaxableAddress GetDistinctAddressForBillingMiscCharges(
			string sAggLocationID,
			CoCollection<CoSCBillingContractMiscCharge> ms, 
			CoSCBillingEquipments eqs,
			IBasisHandler handler)
		{
			// Skipping the search entirely when destination detail is not needed avoids walking
			// the collections for nothing.
			if (handler.NeedDetailDestinationAddress)
			{
				for (int a=0; a<ms.Count; ++a)
				{
					// The comparison is on strings because the key stores the location as text;
					// "12" matches a LocationID of 12.
					if (ms[a].LocationID.ToString() == sAggLocationID)
					{
						return new DORRORELTaxableAddress() { Address=ms[a].Address, City=ms[a].City, Region=ms[a].State, Zip=ms[a].Zip, Country=ms[a].Country };
					}
				}
				// Equipment misc charges are searched only after every contract-level charge fails
				// to match, so a contract-level charge wins when both share the location.
				for (int b=0; b<eqs.Count; ++b)
				{
					for (int c = 0; c < eqs[b].MiscCharges.Count; ++c)
					{
						if (eqs[b].MiscCharges[c].LocationID.ToString() == sAggLocationID)
						{
							return new DORRORELTaxableAddress() { Address = eqs[b].MiscCharges[c].Address, City = eqs[b].MiscCharges[c].City, Region = eqs[b].MiscCharges[c].State, Zip =  eqs[b].MiscCharges[c].Zip, Country = eqs[b].MiscCharges[c].Country };
						}
					}
				}
			}
			// A null result leaves line.shipTo unset.
			return null;
		}
		/// <summary>
		/// Same lookup as for misc charges, but over one distribution collection (base, lease or
		/// overage). The first distribution whose LocationID text equals the aggregation location
		/// supplies the address; null is returned when nothing matches or when destination detail
		/// is not needed.
		/// </summary>
		private static DORRORELTaxableAddress GetDistinctAddressForBillingDistributions(
			string sAggLocationID,
			CoSCBillingDistributions d,
			IBasisHandler handler)
		{
			// Returns null at once when the handler does not need destination addresses, so the
			// loop is skipped.
			if (handler.NeedDetailDestinationAddress)
			{
				for (int a=0; a<d.Count; ++a)
				{
					// The first match wins, so distributions sharing a location are assumed to
					// share an address.
					if (d[a].LocationID.ToString() == sAggLocationID)
					{
						return new DORRORELTaxableAddress() { Address=d[a].Address, City=d[a].City, Region=d[a].State, Zip=d[a].Zip, Country=d[a].Country };
					}
				}
			}
			// A null result leaves line.shipTo unset.
			return null;
		}

		/// <summary>
		/// Derives a single ship-from address for a sales line from the warehouses of its bins. It
		/// returns null when the handler does not need source addresses or when the line has no
		/// bins. Otherwise it returns the first bin's warehouse address.
		/// </summary>
		private static DORRORELTaxableAddress GetDistinctWarehouseAddressForDetail(CoSalesItemDetail d, IBasisHandler handler)
		{
			// Testing the count first keeps Bins[0] from being read on an empty collection.
			if (handler.NeedDetailSourceAddress && d.Bins.Count > 0)
			{
				// The first bin's warehouse is the reference that every other bin is compared
				// with.
				int iFirstWarehouseID = d.Bins[0].WarehouseID;
				CoICWarehouse FirstWarehouse = CoConnection.Instance.IC.Warehouses[iFirstWarehouseID];
				// The loop starts at index 1 because the first bin is the reference.
				for (int a=1; a<d.Bins.Count; ++a)
				{
					// Bins in the same warehouse as the first need no lookup. For bins in
					// warehouses 4, 4 and 7, only warehouse 7 is fetched and compared.
					if (d.Bins[a].WarehouseID != iFirstWarehouseID)
					{
						CoICWarehouse warehouse = CoConnection.Instance.IC.Warehouses[d.Bins[a].WarehouseID];
						// A different warehouse is accepted when all five address fields match the
						// first one, so two warehouse records at one address pass this check.
						if (warehouse.Address != FirstWarehouse.Address || warehouse.City != FirstWarehouse.City || warehouse.State != FirstWarehouse.State || warehouse.Zip != FirstWarehouse.Zip || warehouse.Country != FirstWarehouse.Country)
						{
							// One line can carry only one ship-from address, so a line whose bins
							// span different addresses stops the whole basis build with this
							// message.
							throw new InformationalException("Sales tax integration provider cannot support split source addresses per line item from different warehouses due to ship source address requirement.");
						}
					}
				}
				// Only the first warehouse's address is used; State maps to Region.
				return new DORRORELTaxableAddress()
				{
					Address = FirstWarehouse.Address,
					City = FirstWarehouse.City,
					Region = FirstWarehouse.State,
					Zip = FirstWarehouse.Zip,
					Country = FirstWarehouse.Country
				};
			}
			// A null result leaves line.shipFrom unset.
			return null;
		}

		/// <summary>
		/// Returns the customer tax exemption number for a line, or an empty string when the line
		/// is taxable. Results are cached per combination of exempt code, bill-to, ship-to and
		/// customer for the current InvoiceBasisesGet run, so repeated lines cost one query.
		/// </summary>
		internal static string TaxExemptNumber(bool bTaxable, int iExemptCodeID, int iBillToID, int iShipToID, int iCustomerID)
		{
			// Taxable lines return at once and never touch the cache or the database.
			if (bTaxable)
			{
				return "";
			}

			// Key example: exempt code 3, bill-to 10, ship-to 12, customer 10 gives "3-10-12-10".
			// The exempt code is part of the key because it changes which rows the query can
			// match.
			string sKey = iExemptCodeID.ToString() + "-" + iBillToID.ToString() + "-" + iShipToID.ToString() + "-" + iCustomerID.ToString();
			// Only the first request for a key runs the query; later requests read the stored
			// result, including an empty one.
			if (!_dctExemptNumbers.ContainsKey(sKey))
			{
				// When the exempt code is above zero, the query first tries the bill-to, then the
				// ship-to, then the customer, each limited to non-taxable rows with that exempt
				// code. If no number is found, it tries the same three customers again without the
				// exempt code condition. Ship-to is skipped when it equals bill-to, and customer
				// is skipped when it equals ship-to or bill-to. A null or zero exempt code skips
				// the first pass. Each non-empty hit also selects a row, and the last statement
				// selects the variable.
				SQLString ss = new SQLString(
@"
DECLARE @ls_TaxNumber VARCHAR(255)
IF COALESCE([@ExemptCodeID], 0) > 0 
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber 
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@BillToID] AND cu.TaxExemptCodeID = [@ExemptCodeID])
    IF LEN(@ls_TaxNumber) > 0 
        SELECT @ls_TaxNumber AS TaxNumber

    IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@BillToID] <> [@ShipToID]
    BEGIN
        SELECT @ls_TaxNumber=cu.TaxNumber 
        FROM ARCustomers cu
        WHERE cu.Taxable = 0 AND (cu.CustomerID = [@ShipToID] AND cu.TaxExemptCodeID = [@ExemptCodeID])
        IF LEN(@ls_TaxNumber) > 0 
            SELECT @ls_TaxNumber AS TaxNumber
    END

    IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@ShipToID] <> [@CustomerID] AND [@CustomerID] <> [@BillToID]
    BEGIN    
        SELECT @ls_TaxNumber=cu.TaxNumber 
        FROM ARCustomers cu
        WHERE cu.Taxable = 0 AND (cu.CustomerID = [@CustomerID] AND cu.TaxExemptCodeID = [@ExemptCodeID])
        IF LEN(@ls_TaxNumber) > 0 
            SELECT @ls_TaxNumber AS TaxNumber

    END
END

IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber 
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@BillToID])
    IF LEN(@ls_TaxNumber) > 0 
        SELECT @ls_TaxNumber AS TaxNumber
END

IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@BillToID] <> [@ShipToID]
BEGIN
    SELECT @ls_TaxNumber=cu.TaxNumber 
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@ShipToID])
    IF LEN(@ls_TaxNumber) > 0 
        SELECT @ls_TaxNumber AS TaxNumber
END

IF NOT LEN(COALESCE(@ls_TaxNumber,'')) > 0 AND [@ShipToID] <> [@CustomerID] AND [@CustomerID] <> [@BillToID]
BEGIN    
    SELECT @ls_TaxNumber=cu.TaxNumber 
    FROM ARCustomers cu
    WHERE cu.Taxable = 0 AND (cu.CustomerID = [@CustomerID])
    IF LEN(@ls_TaxNumber) > 0 
        SELECT @ls_TaxNumber AS TaxNumber

END

SELECT @ls_TaxNumber

");

				// The SQL refers to the parameters in brackets, so all four must be added before
				// the text is taken.
				ss.addInt("@BillToID", iBillToID);
				ss.addInt("@ShipToID", iShipToID);
				ss.addInt("@CustomerID", iCustomerID);
				// The exempt code uses addZNInt instead of addInt; the query wraps it in COALESCE
				// with 0, so the first pass runs only for a positive exempt code.
				ss.addZNInt("@ExemptCodeID", iExemptCodeID);
				// The result is stored even when it is empty, so a customer with no number is not
				// queried again in the same run.
				_dctExemptNumbers.Add(sKey, Connection.GetSingleDBValueNZString(ss.getSQLString()));
			}
			// The value is always present here, because it was either cached before or added just
			// above.
			return _dctExemptNumbers[sKey];
		}

		/// <summary>
		/// False for any object that is not a CoDGInvoiceBase, including null, rather than
		/// throwing.
		/// </summary>
		internal static bool InvoiceIsVoid(object oInvoice)
		{
			return oInvoice is CoDGInvoiceBase && (((CoDGInvoiceBase)oInvoice).IsVoid);
		}

		/// <summary>
		/// Public entry point for header data only: it resolves the invoice's branch and delegates,
		/// without filling addresses or customer fields.
		/// </summary>
		internal static void InvoiceHeaderDataGet(object objInvoice, DORRORELTaxables taxables, bool bTemporaryRefNumber)
		{
			CoDGInvoiceBase oInvoice = (CoDGInvoiceBase)objInvoice;
			// The branch is fetched here only because the private overload takes it as a
			// parameter.
			CoGLBranch sourceBranch = CoConnection.Instance.GL.Branches.GetBranch(oInvoice.BranchID);

			// The private overload throws when a temporary number is requested but the invoice has
			// no TaxDetails.
			InvoiceHeaderDataGet(oInvoice, taxables, bTemporaryRefNumber, sourceBranch);
		}
        
        /// <summary>
        /// Returns 1 for every invoice; CompanyCode uses it as the division for the balance sheet
        /// group lookup.
        /// </summary>
        internal static int GetDivisionID(CoDGInvoiceBase oInvoice)
        {
            return 1;
        }

		/// <summary>
		/// Fills the header fields shared by every module. The transaction number is the temporary
		/// reference from TaxDetails when bTemporaryRefNumber is set; otherwise it is the invoice's
		/// ReferenceNumber.
		/// </summary>
		private static void InvoiceHeaderDataGet(CoDGInvoiceBase oInvoice, DORRORELTaxables taxables, bool bTemporaryRefNumber, CoGLBranch sourceBranch)
		{
			// Stores the same label that InvoiceBasisesGet switches on, so the header and the
			// lines agree on the module.
			taxables.TransModule = InvoiceModuleGet(oInvoice);
			taxables.TransDate = oInvoice.TransDate;
			taxables.VoidTransDateOrig = oInvoice.VoidTransDateOrig;
			taxables.IsVoid = InvoiceIsVoid(oInvoice);
			// This runs the balance sheet group lookup, so an invoice whose branch has no group
			// fails here.
			taxables.Company = CompanyCode(oInvoice);
			// TaxDetails is needed only for the temporary number; the permanent reference number
			// is always on the invoice itself.
			if (oInvoice.TaxDetails != null)
			{
				// With TaxDetails present, either number can be given.
				taxables.TransNumber = bTemporaryRefNumber ? oInvoice.TaxDetails.TempTransReferenceNumber : oInvoice.ReferenceNumber;
			}
			else
			{
				// Without TaxDetails, only the permanent number can be given.
				if (!bTemporaryRefNumber)
				{
					taxables.TransNumber = oInvoice.ReferenceNumber;
				}
				else
				{
					// Requesting a temporary number when there is no TaxDetails is treated as a
					// caller error.
					throw new AssertionFailedException("Can't get temp number in this context.");
				}
			}
		}

		/// <summary>
		/// Fills the full header for a calculation. It uses the temporary reference number, sets
		/// ship-from to the invoice branch's address, and sets ship-to, customer, exemption and
		/// discount according to the concrete invoice type. The type tests run in order, so the
		/// first matching branch wins. The method fails when the type is unhandled or the resulting
		/// ship-to street is blank.
		/// </summary>
		internal static void InvoiceHeaderTaxableDataGet(object objInvoice, DORRORELTaxables taxables)
		{
			CoDGInvoiceBase oInvoice = (CoDGInvoiceBase)objInvoice;
			CoGLBranch sourceBranch = CoConnection.Instance.GL.Branches.GetBranch(oInvoice.BranchID);

			// Always passes true, so the invoice must have TaxDetails or this call throws.
			InvoiceHeaderDataGet(oInvoice, taxables, true, sourceBranch);

			// The header ship-from is always the branch address. Lines can override it per line
			// through GetDistinctWarehouseAddressForDetail.
			taxables.shipFrom = new DORRORELTaxableAddress();
			taxables.shipFrom.Address = sourceBranch.Address;
			taxables.shipFrom.City = sourceBranch.City;
			taxables.shipFrom.Region = sourceBranch.State;
			taxables.shipFrom.Country = sourceBranch.Country;
			taxables.shipFrom.Zip = sourceBranch.Zip;

			// For sales orders, ship-to comes from the order's own ship-to fields and the order
			// discount is passed on.
			if (oInvoice is CoSOOrder)
			{
				CoSOOrder oOrder = (oInvoice as CoSOOrder);
				taxables.shipTo = new DORRORELTaxableAddress();
				taxables.shipTo.Address = oOrder.ShipToAddress;
				taxables.shipTo.City = oOrder.ShipToCity;
				taxables.shipTo.Region = oOrder.ShipToState;
				taxables.shipTo.Country = oOrder.ShipToCountry;
				taxables.shipTo.Zip = oOrder.ShipToZip;

				// The customer record supplies the customer number and, for non-taxable orders,
				// the exemption number.
				CoARCustomer customer = CoConnection.Instance.AR.Customers[oOrder.CustomerID];
				taxables.Customer = customer.CustomerNumber;
				// The exemption number and code are set only for non-taxable orders; for taxable
				// ones they are left as they were.
				if (!oOrder.Taxable)
				{
					taxables.CustomerTaxExemptionNo = customer.TaxNumber;
					taxables.CustomerTaxExemptCodeID = oOrder.TaxExemptCodeID;
				}

				// Orders are the only sales documents here whose Discount is carried to the
				// header; quotes, service reports and A/R invoices get zero.
				taxables.DiscountAmount = oOrder.Discount;
			}
			else if (oInvoice is CoSOQuote)
			{
				// Quotes follow the same pattern as orders but report no header discount.
				CoSOQuote oOrder = (CoSOQuote)oInvoice;
				taxables.shipTo = new DORRORELTaxableAddress();
				taxables.shipTo.Address = oOrder.ShipToAddress;
				taxables.shipTo.City = oOrder.ShipToCity;
				taxables.shipTo.Region = oOrder.ShipToState;
				taxables.shipTo.Country = oOrder.ShipToCountry;
				taxables.shipTo.Zip = oOrder.ShipToZip;

				CoARCustomer customer = CoConnection.Instance.AR.Customers[oOrder.CustomerID];
				taxables.Customer = customer.CustomerNumber;
				if (!oOrder.Taxable)
				{
					taxables.CustomerTaxExemptionNo = customer.TaxNumber;
					taxables.CustomerTaxExemptCodeID = oOrder.TaxExemptCodeID;
				}

				// A zero discount amount for quotes; the quote's discount rate is applied per line
				// in InvoiceBasisesGet.
				taxables.DiscountAmount = (currency)0;
			}
			else if (oInvoice is CoSOFulfill)
			{
				// For fulfillments, the header ship-to is the default ship-to. Lines from other
				// ship-tos get their own addresses in InvoiceBasisesGet.
				CoSOFulfill oFulfill = (CoSOFulfill)oInvoice;
				// If the fulfillment has no default ship-to, reading its fields below fails.
				CoSOFulfillShipTo shipTo = oFulfill.ShipTos.DefaultShipTo;
				taxables.shipTo = new DORRORELTaxableAddress();
				taxables.shipTo.Address = shipTo.Address;
				taxables.shipTo.City = shipTo.City;
				taxables.shipTo.Region = shipTo.State;
				taxables.shipTo.Country = shipTo.Country;
				taxables.shipTo.Zip = shipTo.Zip;

				CoARCustomer customer = CoConnection.Instance.AR.Customers[oFulfill.CustomerID];
				taxables.Customer = customer.CustomerNumber;
				if (!oFulfill.Taxable)
				{
					taxables.CustomerTaxExemptionNo = customer.TaxNumber;
					taxables.CustomerTaxExemptCodeID = oFulfill.TaxExemptCodeID;
				}

                // The fulfillment's Discount is passed as the header discount, as for orders.
                taxables.DiscountAmount = oFulfill.Discount;
			}
            else if (oInvoice is CoARInvoice && (oInvoice.TransactionTypeID == (int)ETransType.eTransType.eCredit
                || oInvoice.TransactionTypeID == (int)ETransType.eTransType.eDebit
                || oInvoice.TransactionTypeID == (int)ETransType.eTransType.eReadjustment))
            {
                // Only credit, debit and readjustment A/R invoices take the ship-to stored on the
                // invoice. Any other A/R type that reaches the CoARInvoiceBase test below uses the
                // customer's own address.
                CoARInvoice oMatInv = (CoARInvoice)oInvoice;
                taxables.shipTo = new DORRORELTaxableAddress();
                taxables.shipTo.Address = oMatInv.ShipToAddress;
                taxables.shipTo.City = oMatInv.ShipToCity;
                taxables.shipTo.Region = oMatInv.ShipToState;
                taxables.shipTo.Country = oMatInv.ShipToCountry;
                taxables.shipTo.Zip = oMatInv.ShipToZip;

                CoARCustomer customer = CoConnection.Instance.AR.Customers[oInvoice.CustomerID];
                taxables.Customer = customer.CustomerNumber;
                if (!oMatInv.Taxable)
                {
                    taxables.CustomerTaxExemptionNo = customer.TaxNumber;
                    taxables.CustomerTaxExemptCodeID = oMatInv.TaxExemptCodeID;
                }

                // No header discount for these A/R invoices.
                taxables.DiscountAmount = (currency)0;
            }
			else if (oInvoice is CoSCQReport)
			{
				// Service reports use the call location as the ship-to, so the service address,
				// not a shipping address, drives the tax.
				CoSCQReport oReport = (oInvoice as CoSCQReport);
				// The CoAddress Street field maps to Address in the taxable address.
				CoAddress oServiceAddress = oReport.GetCallLocation();
				taxables.shipTo = new DORRORELTaxableAddress() { Address=oServiceAddress.Street, City=oServiceAddress.City, Region=oServiceAddress.State, Zip=oServiceAddress.Zip, Country=oServiceAddress.Country};

				CoARCustomer customer = CoConnection.Instance.AR.Customers[oReport.CustomerID];
				taxables.Customer = customer.CustomerNumber;
				if (!oReport.Taxable)
				{
					taxables.CustomerTaxExemptionNo = customer.TaxNumber;
					taxables.CustomerTaxExemptCodeID = oReport.TaxExemptCodeID;
				}

				// No header discount for service reports.
				taxables.DiscountAmount = (currency)0;
			}
			else if (oInvoice is CoARInvoiceBase)
			{
				// Fallback for remaining A/R invoice types: the ship-to is the customer's billing
				// address from the customer record.
				taxables.shipTo = new DORRORELTaxableAddress();
				// The same customer record supplies both the address and the exemption number.
				CoARCustomer customer = CoConnection.Instance.AR.Customers[((CoARInvoiceBase)oInvoice).CustomerID];
				taxables.shipTo.Address = customer.Address;
				taxables.shipTo.City = customer.City;
				taxables.shipTo.Region = customer.State;
				taxables.shipTo.Country = customer.Country;
				taxables.shipTo.Zip = customer.Zip;

				taxables.Customer = customer.CustomerNumber;
				if (!oInvoice.Taxable)
				{
					taxables.CustomerTaxExemptionNo = customer.TaxNumber;
					taxables.CustomerTaxExemptCodeID = oInvoice.TaxExemptCodeID;
				}

				// No header discount for these A/R documents.
				taxables.DiscountAmount = (currency)0;
			}
			else
			{
				// Invoice types with no branch above, such as vouchers, cannot be used here.
				throw new NotImplementedException();
			}

			// The company location is the source branch number for every invoice type.
			taxables.CompanyLocation = sourceBranch.BranchNumber;

			// A missing ship-to or a street made only of spaces stops the calculation with a
			// localized message. For example, a customer record with a blank address fails the
			// fallback branch here.
			if (taxables.shipTo == null || taxables.shipTo.Address.Trim().Length == 0)
			{
				throw new InformationalException(Strings.MessageStringGet("cyriVan", "TaxShipToAddressIsRequired"));
			}
		}
		
		/// <summary>
		/// Builds every taxable line of an invoice and passes each one to the handler. sModule
		/// selects how lines are read and must match the invoice's type. Freight and service
		/// billing charges are summed per key through a CoAggregatorCurrency before becoming lines.
		/// Each key is a dash-joined list of fields that is split back by position, so the order in
		/// which the fields are appended must match the parse indices. The call also rewrites tax
		/// code IDs on the invoice through the handler.
		/// </summary>
		internal static void InvoiceBasisesGet(object objInvoice, string sModule, IBasisHandler handler)
		{
			// Empties the exemption number cache so lookups reflect the current database state for
			// this run.
			_dctExemptNumbers.Clear(); 
			
			CoDGInvoiceBase oInvoice = (CoDGInvoiceBase)objInvoice;
			// These working variables are reused line after line and reassigned for each line
			// before they are read.
			int iBranchID = Utils.Basic.IDNull;
			int iDivisionID = Utils.Basic.IDNull;
			int iBalanceSheetGroupID = Utils.Basic.IDNull;
			bool taxable = false;
			int iExemptCodeID = Utils.Basic.IDNull;

			string[] sa;
			int iTaxCodeID;
			DORRORELTaxableLine line;
			// Stays 0 for modules that do not assign a header discount rate.
			double dDiscPct = 0;
			CoAggregatorCurrency freightAggregator = null; // used to aggregate multiple freight amounts into one to avoid rounding issues being between multiple lines
			int iTaxFlag = 0;
			int iTaxFlagID = Utils.Basic.IDNull;
			// amount is reused for line amounts and aggregated sums; each branch reassigns it
			// before use.
			currency amount = 0;

			// Each case must agree with InvoiceModuleGet. An unknown label reaches the default
			// case and throws.
			switch (sModule)
			{
				// A/R: one line per detail at its discounted amount, followed by freight summed
				// into one line per distinct tax and account combination.
				case "A/R":
					// A mismatched label and invoice type throws rather than reading the wrong
					// detail collection.
					if (!(oInvoice is CoARInvoice))
					{
						throw new Exception("sModule is not right, or invoice is of wrong type");
					}
					CoARInvoice oARInvoice = (CoARInvoice)oInvoice;
					// The header tax code is remapped first, because details without their own
					// code use it.
					oARInvoice.TaxCodeID = handler.GetEffectiveTaxCodeID(oARInvoice.TaxCodeID);
					dDiscPct = oARInvoice.DiscountRate;
					freightAggregator = new CoAggregatorCurrency();
					// Each detail becomes one line with quantity 1 and a unit amount equal to the
					// detail total.
					for (int i = 0; i < oARInvoice.Details.Count; i++)
					{
						// The detail is cast to CoSalesItemDetail to reach the tax flag and
						// per-line tax fields.
						iTaxFlag = ((CoSalesItemDetail)oARInvoice.Details[i]).TaxFlag;
						iTaxFlagID = handler.GetEffectiveTaxFlagID(((CoSalesItemDetail)oARInvoice.Details[i]).TaxFlagID);
						// The header discount rate is applied to each detail. Amount 100 with
						// DiscountRate 0.1 gives 100 × 0.9 = 90.
						amount = (currency)((double)(oARInvoice.Details[i]).Amount * (1 - dDiscPct));

						// A detail with its own tax code also supplies its own taxability and
						// exempt code; otherwise all three come from the header.
						if (((CoSalesItemDetail)oARInvoice.Details[i]).TaxCodeID != Utils.Basic.IDNull)
						{
							((CoSalesItemDetail)oARInvoice.Details[i]).TaxCodeID = handler.GetEffectiveTaxCodeID(((CoSalesItemDetail)oARInvoice.Details[i]).TaxCodeID);
							taxable = ((CoSalesItemDetail)oARInvoice.Details[i]).Taxable;
							iTaxCodeID = ((CoSalesItemDetail)oARInvoice.Details[i]).TaxCodeID;
							iExemptCodeID = ((CoSalesItemDetail)oARInvoice.Details[i]).TaxExemptCodeID;
						}
						else
						{
							// These header values are also what the freight key records for this
							// detail.
							taxable = oARInvoice.Taxable;
							iTaxCodeID = oARInvoice.TaxCodeID;
							iExemptCodeID = oARInvoice.TaxExemptCodeID;
						}
						// Branch, division and balance sheet group always come from the detail,
						// even when the tax fields come from the header.
						iBranchID = (oARInvoice.Details[i]).BranchID;
						iDivisionID = (oARInvoice.Details[i]).DivisionID;
						iBalanceSheetGroupID = (oARInvoice.Details[i]).BalanceSheetGroupID;

						// The unit amount repeats the discount calculation above; quantity 1 makes
						// the line total equal the discounted detail amount.
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = (currency)((double)(oARInvoice.Details[i]).Amount * (1 - dDiscPct));
						line.LineQuantity = 1;
						line.LineNumber = (oARInvoice.Details[i]).LineNumber;
						line.Description = (oARInvoice.Details[i]).Description;
						// The line counts as discounted only when a header discount rate applies.
						line.IsDiscounted = (dDiscPct != 0);
						// A/R details carry no item code, so every A/R line uses the generic code.
						line.LineItemCode = "Miscellaneous";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						// The handler sees the line before the exemption number is computed and
						// can still change IsTaxable.
						handler.HandleFlagNonTaxableAdjustment(line);
						// The ship-to passed is the invoice LocationID.
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oARInvoice.BillToID, oARInvoice.LocationID, oARInvoice.CustomerID);
						// Every A/R detail line is added, including zero amounts; only freight
						// lines below skip zero.
						handler.AddBasisLine(line);
						// Only non-zero freight is summed, so details without freight never create
						// a freight key.
						if ( (oARInvoice.Details[i]).Freight != (currency)0 )
						{
							// aggregation
							freightAggregator.Append(iTaxCodeID.ToString() + '-' + iBranchID.ToString() + '-' + iDivisionID.ToString() + '-' + iBalanceSheetGroupID.ToString() + '-' + (taxable ? "1" : "0") + '-' + iExemptCodeID.ToString(),
								(oARInvoice.Details[i]).Freight);
						}
					}
					// Each distinct key becomes one freight line. Freight 10 and 15 on two details
					// with key "5-2-1-7-1-0" become one line "f1" of 25.
					for (int i = 0; i < freightAggregator.Count(); ++i)
					{
						// The key holds tax code, branch, division, balance sheet group, taxable
						// as "1" or "0", and exempt code, in that order.
						sa = freightAggregator.ItemKey(i).Split('-');
						iTaxCodeID = int.Parse(sa[0]);
						iBranchID = int.Parse(sa[1]);
						iDivisionID = int.Parse(sa[2]);
						iBalanceSheetGroupID = int.Parse(sa[3]);
						taxable = General.ConvertToBool(sa[4]);
						iExemptCodeID = int.Parse(sa[5]);
						amount = freightAggregator.ItemAmount(i);
						// The freight tax flag comes from the invoice header, not from the details
						// whose freight was summed.
						iTaxFlag = oARInvoice.FreightTaxFlag;
						// The header freight flag is remapped once for each freight line.
						iTaxFlagID = handler.GetEffectiveTaxFlagID(oARInvoice.FreightTaxFlagID);

						// the aggregated amounts turn into freight lines
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						// Freight lines are numbered f1, f2 and so on in aggregator order.
						line.LineNumber = "f" + (1+i);
						line.Description = "Freight Charge " + (1+i);
						line.IsDiscounted = false;
						line.LineItemCode = "Freight";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						handler.HandleFlagNonTaxableAdjustment(line);
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oARInvoice.BillToID, oARInvoice.LocationID, oARInvoice.CustomerID);
						// A freight line whose sum is exactly zero, for example +20 and −20 under
						// one key, is not added.
						if (line.LineUnitAmount != (currency)0)
						{
							handler.AddBasisLine(line);
						}

					}
					break;

				// Service billing: for each contract, base, lease, overage and misc charges are
				// summed by tax fields and aggregation location, and each group becomes its own
				// set of lines.
				case "S/C I":
					if (!(oInvoice is CoSCBillingBase))
					{
						throw new Exception("sModule is not right, or invoice is of wrong type");
					}
					CoSCBillingBase oSCBillingInv = (CoSCBillingBase)oInvoice;
					// Only CoSCQBilling exposes FinalTax, so other billing types leave the
					// handler's info-only state as it is.
					if (oInvoice is CoSCQBilling)
					{
						// A billing without final tax is marked info-only.
						handler.SetInfoOnly(!(oInvoice as CoSCQBilling).FinalTax);
					}
					// A billing with no contracts produces no lines. The do-while below depends on
					// this check, because it reads the first contract before testing the count.
					if (oSCBillingInv.Contracts.Count > 0)
					{
						freightAggregator = new CoAggregatorCurrency();
						CoSCBillingContract oSCBillingContract = null;
						int iContractIdx = 0;
						// One pass per contract. The aggregator is cleared before each charge
						// group so amounts never mix across groups or contracts.
						do
						{
							// The contract index also prefixes line numbers from the second
							// contract on.
							oSCBillingContract = oSCBillingInv.Contracts[iContractIdx];
							freightAggregator.Clear();
							for (int i = 0; i < oSCBillingContract.BaseDistributions.Count; ++i)
							{
								// The aggregation location is the last key field and is used later
								// to look up the line's ship-to address.
								int iAggregationLocation = handler.GetSCBillingAggregationLocation(oSCBillingContract.BaseDistributions[i].LocationID);
								// The remapped tax code is written back onto the distribution and
								// then used in the key.
								oSCBillingContract.BaseDistributions[i].TaxCodeID = handler.GetEffectiveTaxCodeID(oSCBillingContract.BaseDistributions[i].TaxCodeID);
								// Key fields in order: tax flag, remapped flag ID, tax code,
								// branch, division, balance sheet group, taxable as "1" or "0",
								// exempt code, aggregation location. Base amounts are net of the
								// distribution's DiscAmount, so 500 with DiscAmount 50 adds 450.
								freightAggregator.Append(oSCBillingContract.BaseDistributions[i].TaxFlag
									+ "-" + handler.GetEffectiveTaxFlagID(oSCBillingContract.BaseDistributions[i].TaxFlagID)
									+ "-" + oSCBillingContract.BaseDistributions[i].TaxCodeID
									+ "-" + oSCBillingContract.BaseDistributions[i].BranchID
									+ "-" + oSCBillingContract.BaseDistributions[i].DivisionID
									+ "-" + oSCBillingContract.BaseDistributions[i].BalanceSheetGroupID
									+ "-" + (oSCBillingContract.BaseDistributions[i].Taxable ? "1" : "0")
									+ "-" + oSCBillingContract.BaseDistributions[i].TaxExemptCodeID
									+ "-" + iAggregationLocation,
									oSCBillingContract.BaseDistributions[i].Amount - oSCBillingContract.BaseDistributions[i].DiscAmount);
							}
							// Each distinct base key becomes one line with quantity 1 and the
							// summed amount.
							for (int i = 0; i < freightAggregator.Count(); ++i)
							{
								// The flag and flag ID parsed here were already remapped when the
								// key was built, so they are not remapped again.
								sa = freightAggregator.ItemKey(i).Split('-');
								iTaxFlag = int.Parse(sa[0]);
								iTaxFlagID = int.Parse(sa[1]);
								iTaxCodeID = int.Parse(sa[2]);
								iBranchID = int.Parse(sa[3]);
								iDivisionID = int.Parse(sa[4]);
								iBalanceSheetGroupID = int.Parse(sa[5]);
								taxable = General.ConvertToBool(sa[6]);
								iExemptCodeID = int.Parse(sa[7]);
								amount = freightAggregator.ItemAmount(i);

								line = new DORRORELTaxableLine();
								// The ship-to is the first base distribution whose LocationID
								// matches the key's location text, or null.
								line.shipTo = GetDistinctAddressForBillingDistributions(sa[8], oSCBillingContract.BaseDistributions, handler);
								line.LineUnitAmount = amount;
								line.LineQuantity = 1;
								// Example: the third base group of the first contract is "b3"; the
								// second group of the contract at index 2 is "b2-2".
								line.LineNumber = "b" + (iContractIdx > 0 ? iContractIdx.ToString() + "-" : "") + (1 + i);
								line.Description = "Base Charge " + (1 + i);
								line.IsDiscounted = false;
								line.LineItemCode = "Base";
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								// The customer ID is passed as both ship-to and customer, so the
								// exemption lookup never considers a separate ship-to account for
								// billing.
								handler.HandleFlagNonTaxableAdjustment(line); line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oSCBillingInv.BillToID, oSCBillingInv.CustomerID, oSCBillingInv.CustomerID);
								handler.AddBasisLine(line);
							}

							// Cleared so lease amounts start from zero and base keys do not
							// reappear.
							freightAggregator.Clear();
							// Lease distributions use the same key layout as base but take the
							// full Amount, with no DiscAmount subtracted.
							for (int i = 0; i < oSCBillingContract.LeaseDistributions.Count; ++i)
							{
								int iAggregationLocation = handler.GetSCBillingAggregationLocation(oSCBillingContract.LeaseDistributions[i].LocationID);
								oSCBillingContract.LeaseDistributions[i].TaxCodeID = handler.GetEffectiveTaxCodeID(oSCBillingContract.LeaseDistributions[i].TaxCodeID);
								freightAggregator.Append(oSCBillingContract.LeaseDistributions[i].TaxFlag
									+ "-" + handler.GetEffectiveTaxFlagID(oSCBillingContract.LeaseDistributions[i].TaxFlagID)
									+ "-" + oSCBillingContract.LeaseDistributions[i].TaxCodeID
									+ "-" + oSCBillingContract.LeaseDistributions[i].BranchID
									+ "-" + oSCBillingContract.LeaseDistributions[i].DivisionID
									+ "-" + oSCBillingContract.LeaseDistributions[i].BalanceSheetGroupID
									+ "-" + (oSCBillingContract.LeaseDistributions[i].Taxable ? "1" : "0")
									+ "-" + oSCBillingContract.LeaseDistributions[i].TaxExemptCodeID
									+ "-" + iAggregationLocation,
									oSCBillingContract.LeaseDistributions[i].Amount);

							}
							// Each lease key becomes an "l" line, numbered with the same contract
							// prefix rule as base lines.
							for (int i = 0; i < freightAggregator.Count(); ++i)
							{
								sa = freightAggregator.ItemKey(i).Split('-');
								iTaxFlag = int.Parse(sa[0]);
								iTaxFlagID = int.Parse(sa[1]);
								iTaxCodeID = int.Parse(sa[2]);
								iBranchID = int.Parse(sa[3]);
								iDivisionID = int.Parse(sa[4]);
								iBalanceSheetGroupID = int.Parse(sa[5]);
								taxable = General.ConvertToBool(sa[6]);
								iExemptCodeID = int.Parse(sa[7]);
								amount = freightAggregator.ItemAmount(i);

								line = new DORRORELTaxableLine();
								// The address search runs over the lease distributions only.
								line.shipTo = GetDistinctAddressForBillingDistributions(sa[8], oSCBillingContract.LeaseDistributions, handler);
								line.LineUnitAmount = amount;
								line.LineQuantity = 1;
								// For example, "l1" on the first contract and "l1-1" on the
								// second.
								line.LineNumber = "l" + (iContractIdx > 0 ? iContractIdx.ToString() + "-" : "") + (1 + i);
								line.Description = "Lease Charge " + (1 + i);
								line.IsDiscounted = false;
								line.LineItemCode = "Lease";
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oSCBillingInv.BillToID, oSCBillingInv.CustomerID, oSCBillingInv.CustomerID);
								handler.AddBasisLine(line);
							}

							// Cleared so overage amounts start fresh for this contract.
							freightAggregator.Clear();
							for (int i = 0; i < oSCBillingContract.OverageDistributions.Count; ++i)
							{
								int iAggregationLocation = handler.GetSCBillingAggregationLocation(oSCBillingContract.OverageDistributions[i].LocationID);
								oSCBillingContract.OverageDistributions[i].TaxCodeID = handler.GetEffectiveTaxCodeID(oSCBillingContract.OverageDistributions[i].TaxCodeID);
								// Same nine-field key as base and lease; the full Amount is
								// summed.
								freightAggregator.Append(oSCBillingContract.OverageDistributions[i].TaxFlag
									+ "-" + handler.GetEffectiveTaxFlagID(oSCBillingContract.OverageDistributions[i].TaxFlagID)
									+ "-" + oSCBillingContract.OverageDistributions[i].TaxCodeID
									+ "-" + oSCBillingContract.OverageDistributions[i].BranchID
									+ "-" + oSCBillingContract.OverageDistributions[i].DivisionID
									+ "-" + oSCBillingContract.OverageDistributions[i].BalanceSheetGroupID
									+ "-" + (oSCBillingContract.OverageDistributions[i].Taxable ? "1" : "0")
									+ "-" + oSCBillingContract.OverageDistributions[i].TaxExemptCodeID
									+ "-" + iAggregationLocation,
									oSCBillingContract.OverageDistributions[i].Amount);
							}
							for (int i = 0; i < freightAggregator.Count(); ++i)
							{
								sa = freightAggregator.ItemKey(i).Split('-');
								iTaxFlag = int.Parse(sa[0]);
								iTaxFlagID = int.Parse(sa[1]);
								iTaxCodeID = int.Parse(sa[2]);
								iBranchID = int.Parse(sa[3]);
								iDivisionID = int.Parse(sa[4]);
								iBalanceSheetGroupID = int.Parse(sa[5]);
								taxable = General.ConvertToBool(sa[6]);
								iExemptCodeID = int.Parse(sa[7]);
								amount = freightAggregator.ItemAmount(i);

								line = new DORRORELTaxableLine();
								// The address search runs over the overage distributions only.
								line.shipTo = GetDistinctAddressForBillingDistributions(sa[8], oSCBillingContract.OverageDistributions, handler);
								line.LineUnitAmount =  amount;
								line.LineQuantity = 1;
								// Overage lines use the "o" prefix with the same contract
								// numbering.
								line.LineNumber = "o" + (iContractIdx > 0 ? iContractIdx.ToString() + "-" : "") + (1 + i);
								line.Description = "Overage Charge " + (1 + i);
								line.IsDiscounted = false;
								line.LineItemCode = "Overage";
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oSCBillingInv.BillToID, oSCBillingInv.CustomerID, oSCBillingInv.CustomerID);
								handler.AddBasisLine(line);
							}
							// Contract-level and equipment-level misc charges share one
							// aggregator, so charges with identical keys from both places merge
							// into one line.
							CoSCBillingContractMiscCharge oMiscCharge = null;
							freightAggregator.Clear();
							// Contract-level misc charges are appended first.
							for (int i = 0; i < oSCBillingContract.MiscCharges.Count; ++i)
							{
								oMiscCharge = oSCBillingContract.MiscCharges[i];
								int iAggregationLocation = handler.GetSCBillingAggregationLocation(oMiscCharge.LocationID);
								oMiscCharge.TaxCodeID = handler.GetEffectiveTaxCodeID(oMiscCharge.TaxCodeID);
								// Same nine-field key layout as the distributions; the remapped
								// tax code is written back onto the charge first.
								freightAggregator.Append(oMiscCharge.TaxFlag
									+ "-" + handler.GetEffectiveTaxFlagID(oMiscCharge.TaxFlagID)
									+ "-" + oMiscCharge.TaxCodeID
									+ "-" + oMiscCharge.BranchID
									+ "-" + oMiscCharge.DivisionID
									+ "-" + oMiscCharge.BalanceSheetGroupID
									+ "-" + (oMiscCharge.Taxable ? "1" : "0")
									+ "-" + oMiscCharge.TaxExemptCodeID
									+ "-" + iAggregationLocation,
									oMiscCharge.Amount);
								oMiscCharge = null;
							}
							// and now repeat for equipments
							for (int i = 0; i < oSCBillingContract.Equipments.Count; ++i)
							{
								// Each equipment's misc charges are appended into the same
								// aggregator as the contract's charges.
								for (int j = 0; j < oSCBillingContract.Equipments[i].MiscCharges.Count; ++j)
								{
									oMiscCharge = oSCBillingContract.Equipments[i].MiscCharges[j];
									int iAggregationLocation = handler.GetSCBillingAggregationLocation(oMiscCharge.LocationID);
									oMiscCharge.TaxCodeID = handler.GetEffectiveTaxCodeID(oMiscCharge.TaxCodeID);
									freightAggregator.Append(oMiscCharge.TaxFlag
										+ "-" + handler.GetEffectiveTaxFlagID(oMiscCharge.TaxFlagID)
										+ "-" + oMiscCharge.TaxCodeID
										+ "-" + oMiscCharge.BranchID
										+ "-" + oMiscCharge.DivisionID
										+ "-" + oMiscCharge.BalanceSheetGroupID
										+ "-" + (oMiscCharge.Taxable ? "1" : "0")
										+ "-" + oMiscCharge.TaxExemptCodeID
										+ "-" + iAggregationLocation,
										oMiscCharge.Amount);
									oMiscCharge = null;
								}
							}
							// Each distinct misc key becomes one "m" line.
							for (int i = 0; i < freightAggregator.Count(); ++i)
							{
								sa = freightAggregator.ItemKey(i).Split('-');
								iTaxFlag = int.Parse(sa[0]);
								iTaxFlagID = int.Parse(sa[1]);
								iTaxCodeID = int.Parse(sa[2]);
								iBranchID = int.Parse(sa[3]);
								iDivisionID = int.Parse(sa[4]);
								iBalanceSheetGroupID = int.Parse(sa[5]);
								taxable = General.ConvertToBool(sa[6]);
								iExemptCodeID = int.Parse(sa[7]);
								amount = freightAggregator.ItemAmount(i);

								line = new DORRORELTaxableLine();
								// The address is taken from the first matching contract charge,
								// and then from equipment charges if none matches.
								line.shipTo = GetDistinctAddressForBillingMiscCharges(sa[8], oSCBillingContract.MiscCharges, oSCBillingContract.Equipments, handler);
								line.LineUnitAmount =  amount;
								line.LineQuantity = 1;
								// For example, "m2" on the first contract and "m2-3" on the
								// contract at index 3.
								line.LineNumber = "m" + (iContractIdx > 0 ? iContractIdx.ToString() + "-" : "") + (1 + i);
								line.Description = "Miscellaneous Charge " + (1 + i);
								line.IsDiscounted = false;
								line.LineItemCode = "Miscellaneous";
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oSCBillingInv.BillToID, oSCBillingInv.CustomerID, oSCBillingInv.CustomerID);
								handler.AddBasisLine(line);
							}

							// The contract index is advanced at the end of the pass so the while
							// test ends the loop after the last contract.
							oSCBillingContract = null;
							iContractIdx++;
						}
						while (iContractIdx < oSCBillingInv.Contracts.Count);

						// The aggregator is released after all contracts are done.
						freightAggregator = null;
					}			
					break;
				// Sales orders and quotes: one optional freight line from the header freight, then
				// one line per billable detail, or per detail when the registry includes
				// non-billable items.
				case "S/O":
					// Orders and quotes are told apart by type here, since both arrive under the
					// same label.
					if (oInvoice is CoSOOrder)
					{
						CoSOOrder oOrder = (CoSOOrder)oInvoice;
						// The remapped header tax code is written back and used for every order
						// line.
						oOrder.TaxCodeID = handler.GetEffectiveTaxCodeID(oOrder.TaxCodeID);
						dDiscPct = oOrder.DiscountRate;
						int i = 0;
						// Division and balance sheet group are always 0 for order lines; only the
						// branch is set.
						iBranchID = iDivisionID = iBalanceSheetGroupID = 0;
						iBranchID = oOrder.BranchID;
						iTaxFlag = oOrder.FreightTaxFlag;
						// The order's freight flag is remapped for the freight line.
						iTaxFlagID = handler.GetEffectiveTaxFlagID(oOrder.FreightTaxFlagID);
						taxable = oOrder.Taxable;
						iExemptCodeID = oOrder.TaxExemptCodeID;
						iTaxCodeID = oOrder.TaxCodeID;		
						// Freight is taken as a single header amount, with no discount applied.
						amount = oOrder.Freight;
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						line.LineNumber = "f" + (1+i);
						line.Description = "Freight Charge";
						line.IsDiscounted = false;
						line.LineItemCode = "Freight";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						handler.HandleFlagNonTaxableAdjustment(line);
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oOrder.BillToID, oOrder.LocationID, oOrder.CustomerID);
						// Zero freight adds no line.
						if (line.LineUnitAmount != (currency)0)
						{
							handler.AddBasisLine(line);
						}

						// Reuses i, which served only to number the freight line above.
						for (i=0; i<oOrder.Details.Count; ++i)
						{
							// Non-billable details are included only when the registry option is
							// on, and then with a zero amount.
							if ((oOrder.Details[i]).Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
							{
								iTaxFlag = ((CoSalesItemDetail)oOrder.Details[i]).TaxFlag;
								iTaxFlagID = handler.GetEffectiveTaxFlagID(((CoSalesItemDetail)oOrder.Details[i]).TaxFlagID);
								// Only billed details carry a price; included non-billable ones
								// report zero.
								if ((oOrder.Details[i]).Bill)
								{
									// Unit amount is price after the line discount and then the
									// header discount. Price 50, line discount 0.2, header rate
									// 0.1 gives 50 × 0.8 × 0.9 = 36.
									amount = (currency)((double)((CoItemDetailBase)oOrder.Details[i]).Price * (1 - ((CoItemDetailBase)oOrder.Details[i]).Discount) * (1 - dDiscPct));
								}
								else
								{
									amount = (currency)0;
								}

								// Every order line takes its branch, taxability, exempt code and
								// tax code from the order header, not from the detail.
								iBranchID = iDivisionID = iBalanceSheetGroupID = 0;
								iBranchID = oOrder.BranchID;
								taxable = oOrder.Taxable;
								iExemptCodeID = oOrder.TaxExemptCodeID;
								iTaxCodeID = oOrder.TaxCodeID;		

								line = new DORRORELTaxableLine();
								line.LineUnitAmount = amount;
								// Canceled units are removed, so 10 ordered with 3 canceled
								// reports 7.
								line.LineQuantity = oOrder.Details[i].Quantity - oOrder.Details[i].Canceled;
								line.LineNumber = (oOrder.Details[i]).LineNumber;
								line.Description = (oOrder.Details[i]).Description;
								line.IsDiscounted = ((CoItemDetailBase)oOrder.Details[i]).Discount != 0;
								// Order lines take the item number through Item_obj; quote lines
								// below read Item directly.
								line.LineItemCode = ((CoItemDetailBase)oOrder.Details[i]).Item_obj.Item;
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oOrder.BillToID, oOrder.LocationID, oOrder.CustomerID);
								// Order lines can carry a ship-from from their bins' warehouse
								// when the handler needs source addresses. Quote lines never get
								// one.
								line.shipFrom = GetDistinctWarehouseAddressForDetail(oOrder.Details[i], handler);
								handler.AddBasisLine(line);
							}
						}
					}
					else if (oInvoice is CoSOQuote)
					{
						// Quotes follow the order logic: a freight line, then detail lines using
						// header tax fields.
						CoSOQuote oQuote = (CoSOQuote)oInvoice;
						oQuote.TaxCodeID = handler.GetEffectiveTaxCodeID(oQuote.TaxCodeID);
						dDiscPct = oQuote.DiscountRate;
						iBranchID = iDivisionID = iBalanceSheetGroupID = 0;
						iBranchID = oQuote.BranchID;
						iTaxFlag = oQuote.FreightTaxFlag;
						iTaxFlagID = handler.GetEffectiveTaxFlagID(oQuote.FreightTaxFlagID);
						taxable = oQuote.Taxable;
						iExemptCodeID = oQuote.TaxExemptCodeID;
						iTaxCodeID = oQuote.TaxCodeID;		
						amount = oQuote.Freight;
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						// The single quote freight line is always numbered f1.
						line.LineNumber = "f" + (1);
						line.Description = "Freight Charge";
						line.IsDiscounted = false;
						line.LineItemCode = "Freight";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						handler.HandleFlagNonTaxableAdjustment(line);
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oQuote.BillToID, oQuote.LocationID, oQuote.CustomerID);
						if (line.LineUnitAmount != (currency)0)
						{
							handler.AddBasisLine(line);
						}

						// Same inclusion rule as orders: billed details, or all details when the
						// registry option is on.
						for (int i = 0; i < oQuote.Details.Count; ++i)
						{
							if ((oQuote.Details[i]).Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
							{
								iTaxFlag = ((CoSalesItemDetail)oQuote.Details[i]).TaxFlag;
								iTaxFlagID = handler.GetEffectiveTaxFlagID(((CoSalesItemDetail)oQuote.Details[i]).TaxFlagID);
								if ((oQuote.Details[i]).Bill)
								{
									// Same price calculation as orders: price, less the line
									// discount, less the header discount rate.
									amount = (currency)((double)((CoItemDetailBase)oQuote.Details[i]).Price * (1 - ((CoItemDetailBase)oQuote.Details[i]).Discount) * (1 - dDiscPct));
								}
								else
								{
									amount = (currency)0;
								}

								iBranchID = iDivisionID = iBalanceSheetGroupID = 0;
								iBranchID = oQuote.BranchID;
								taxable = oQuote.Taxable;
								iExemptCodeID = oQuote.TaxExemptCodeID;
								iTaxCodeID = oQuote.TaxCodeID;		

								line = new DORRORELTaxableLine();
								line.LineUnitAmount = amount;
								line.LineQuantity = oQuote.Details[i].Quantity - oQuote.Details[i].Canceled;
								line.LineNumber = (oQuote.Details[i]).LineNumber;
								line.Description = (oQuote.Details[i]).Description;
								line.IsDiscounted = ((CoItemDetailBase)oQuote.Details[i]).Discount != 0;
								// Quotes read the item code directly from the detail.
								line.LineItemCode = ((CoItemDetailBase)oQuote.Details[i]).Item;
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oQuote.BillToID, oQuote.LocationID, oQuote.CustomerID);
								handler.AddBasisLine(line);
							}
						}
					}
					else
					{
						// The S/O label with any type other than order or quote is rejected.
						throw new Exception("sModule is not right, or invoice is of wrong type");
					}
					break;
				// Fulfillments: one line per fulfilled detail with its own ship-to address, plus
				// freight summed per ship-to and tax key.
				case "SOF":
					// because there could have been more than one destination address, we can no longer aggregrate to the invoice header level
					// we now have to aggregate by destination address, but beyond that, tax line and source address nature.
					if (!(oInvoice is CoSOFulfill))
					{
						throw new Exception("sModule is not right, or invoice is of wrong type");
					}
					// The aggregator collects freight across all ship-tos, but the ship-to index
					// in the key keeps each ship-to's freight separate.
					freightAggregator = new CoAggregatorCurrency();
					CoSOFulfill oFulfill = (CoSOFulfill)oInvoice;
					// The fulfillment's header discount rate applies to every detail price.
					dDiscPct = oFulfill.DiscountRate;
					// Ship-tos are walked in order; their index is recorded in the freight key and
					// used later to read the address back.
					for (int i = 0; i < oFulfill.ShipTos.Count; ++i)
					{
						for (int j = 0; j < oFulfill.ShipTos[i].FulfillDetails.Count; ++j)
						{
							CoSOFulfillDetail oFulfillDetail = oFulfill.ShipTos[i].FulfillDetails[j];
							// Details not being fulfilled now contribute neither a line nor
							// freight.
							if ( oFulfillDetail.FulfillNow )
							{
								// The ship-to's tax code is remapped and written back once for
								// every fulfilled detail under that ship-to, not once per ship-to.
								oFulfill.ShipTos[i].TaxCodeID = handler.GetEffectiveTaxCodeID(oFulfill.ShipTos[i].TaxCodeID);
								iBranchID = (oFulfillDetail).BranchID;
								iDivisionID = (oFulfillDetail).DivisionID;
								iBalanceSheetGroupID = (oFulfillDetail).BalanceSheetGroupID;
								// The tax code comes from the ship-to, while taxability and exempt
								// code come from the detail's ShipTo object.
								iTaxCodeID = oFulfill.ShipTos[i].TaxCodeID;
								// This taxable value also decides the taxable field in the freight
								// key below.
								taxable = oFulfillDetail.ShipTo.Taxable;
								iExemptCodeID = oFulfillDetail.ShipTo.TaxExemptCodeID;

								// don't tax phantoms in soF (although they are extended)
								if ((((CoSalesItemDetail)oFulfillDetail).Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)) 
								{
									// The line's own tax flag and remapped flag ID are used for
									// product lines; freight uses the ship-to's freight flag
									// instead.
									iTaxFlag = ((CoSalesItemDetail)oFulfillDetail).TaxFlag;
									iTaxFlagID = handler.GetEffectiveTaxFlagID(((CoSalesItemDetail)oFulfillDetail).TaxFlagID);
									if (((CoSalesItemDetail)oFulfillDetail).Bill)
									{
										// Same price formula as orders: price, less the line
										// discount, less the fulfillment discount rate.
										amount = (currency)((double)((CoItemDetailBase)oFulfillDetail).Price * (1 - ((CoItemDetailBase)oFulfillDetail).Discount) * (1 - dDiscPct));
									}
									else
									{
										amount = (currency)0;
									}

									line = new DORRORELTaxableLine();
									line.LineUnitAmount = amount;
									// The quantity is the billed quantity of this fulfillment, not
									// the ordered quantity.
									line.LineQuantity = ((CoSalesItemDetail)oFulfillDetail).BillQuantity;
									line.LineNumber = oFulfillDetail.LineNumber;
									line.Description = oFulfillDetail.Description;
									line.IsDiscounted = ((CoItemDetailBase)oFulfillDetail).Discount != 0;
									line.LineItemCode = oFulfillDetail.Item;
									line.Ref1 = "";
									line.Ref2 = "";
									line.TaxFlag = iTaxFlag;
									line.TaxFlagID = iTaxFlagID;
									line.TaxCodeID = iTaxCodeID;
									line.BranchID = iBranchID;
									line.DivisionID = iDivisionID;
									line.BalanceSheetGroupID = iBalanceSheetGroupID;
									line.TaxExemptCodeID = iExemptCodeID;
									line.IsTaxable = taxable;
									handler.HandleFlagNonTaxableAdjustment(line);
									// The ship-to passed to the exemption lookup is the customer
									// on the detail's ship-to.
									line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oFulfill.BillToID, oFulfillDetail.ShipTo.CustomerID, oFulfill.CustomerID);

									// Each product line carries the address of its own ship-to, so
									// detail lines going to different addresses are taxed
									// separately.
									line.shipTo = new DORRORELTaxableAddress();
									line.shipTo.Address = oFulfill.ShipTos[i].Address;
									line.shipTo.City = oFulfill.ShipTos[i].City;
									line.shipTo.Region = oFulfill.ShipTos[i].State;
									line.shipTo.Zip = oFulfill.ShipTos[i].Zip;
									line.shipTo.Country = oFulfill.ShipTos[i].Country;
									
									// The ship-from is the line's warehouse when the handler needs
									// it; split warehouse addresses throw here.
									line.shipFrom = GetDistinctWarehouseAddressForDetail(oFulfillDetail, handler);

									handler.AddBasisLine(line);
								}
								// Freight is collected even for details whose product line was
								// skipped as non-billable.
								if (oFulfillDetail.Freight != (currency)0)
								{
									// Key fields in order: ship-to tax code, branch, division,
									// balance sheet group, taxable, ship-to exempt code, freight
									// tax flag, remapped freight flag ID, and ship-to index. The
									// index keeps freight from merging across ship-tos.
									freightAggregator.Append((oFulfill.ShipTos[i]).TaxCodeID.ToString()
										+ '-' + iBranchID.ToString()
										+ '-' + iDivisionID.ToString()
										+ '-' + iBalanceSheetGroupID.ToString()
										+ '-' + (oFulfillDetail.ShipTo.Taxable ? "1" : "0")
										+ '-' + oFulfill.ShipTos[i].TaxExemptCodeID.ToString()
										+ '-' + oFulfill.ShipTos[i].FreightTaxFlag.ToString()
										+ '-' + handler.GetEffectiveTaxFlagID(oFulfill.ShipTos[i].FreightTaxFlagID)
										+ '-' + i.ToString()
										,
										(oFulfillDetail).Freight);
								}
							}
						}
					}

					// Filled from the key of each freight line to find that line's ship-to.
					int iShipToIndex = -1;
					// Each distinct key becomes one freight line; its amount is the freight summed
					// from that ship-to's fulfilled details.
					for (int i = 0; i < freightAggregator.Count(); ++i)
					{
						sa = freightAggregator.ItemKey(i).Split('-');
						iTaxCodeID = int.Parse(sa[0]);
						iBranchID = int.Parse(sa[1]);
						iDivisionID = int.Parse(sa[2]);
						iBalanceSheetGroupID = int.Parse(sa[3]);
						taxable = General.ConvertToBool(sa[4]);
						iExemptCodeID = int.Parse(sa[5]);
						iTaxFlag = int.Parse(sa[6]);
						iTaxFlagID = int.Parse(sa[7]);
						// The index recorded in the key gives back the ship-to whose address the
						// freight line uses.
						iShipToIndex = int.Parse(sa[8]);
						amount = freightAggregator.ItemAmount(i);

						// the aggregated amounts turn into freight lines
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						// Freight lines are numbered f1, f2 and so on across all ship-tos.
						line.LineNumber = "f" + (1+i);
						line.Description = "Freight Charge " + (1+i);
						line.IsDiscounted = false;
						line.LineItemCode = "Freight";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						handler.HandleFlagNonTaxableAdjustment(line);
						// Freight uses the default ship-to's customer for the exemption lookup,
						// even when its address comes from another ship-to.
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, oFulfill.BillToID, oFulfill.ShipTos.DefaultShipTo.CustomerID, oFulfill.CustomerID);

						// The freight line's address is the ship-to it was summed under, not the
						// default ship-to.
						line.shipTo = new DORRORELTaxableAddress();
						line.shipTo.Address = oFulfill.ShipTos[iShipToIndex].Address;
						line.shipTo.City = oFulfill.ShipTos[iShipToIndex].City;
						line.shipTo.Region = oFulfill.ShipTos[iShipToIndex].State;
						line.shipTo.Zip = oFulfill.ShipTos[iShipToIndex].Zip;
						line.shipTo.Country = oFulfill.ShipTos[iShipToIndex].Country;
						handler.AddBasisLine(line);
					}
					break;

				// Service reports: material lines, then labor, travel and misc lines, unless the
				// report bills services under BSABillForServices.
				case "S/C":
					if (!(oInvoice is CoSCQReport))
					{
						throw new Exception("sModule is not right, or invoice is of wrong type");
					}
					// Every report line uses the report branch, the main division and one balance
					// sheet group resolved from them.
					CoSCQReport scReport = (CoSCQReport)oInvoice;
					iBranchID = scReport.BranchID;
					// The main division is used regardless of the report's own settings.
					iDivisionID = CoConnection.Instance.GL.Divisions.MainDivisionID;
					// A missing balance sheet group for the branch and main division stops the
					// build here, before any line is added.
					iBalanceSheetGroupID = CoConnection.Instance.GL.BalanceSheetGroups.GetBalanceSheetGroupIDOrThrow(iBranchID, iDivisionID, "SCReports");
					// The header tax code is remapped first because materials without their own
					// code and all service lines use it.
					scReport.TaxCodeID = handler.GetEffectiveTaxCodeID(scReport.TaxCodeID);
					// Materials follow the same inclusion rule as sales details: billed, or all
					// when the registry option is on.
					for (int i = 0; i < scReport.Materials.Count; ++i)
					{
						if ((scReport.Materials[i]).Bill || CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
						{
							// A material with its own tax code also supplies its own taxability
							// and exempt code.
							if (((CoSalesItemDetail)scReport.Materials[i]).TaxCodeID != Utils.Basic.IDNull)
							{
								((CoSalesItemDetail)scReport.Materials[i]).TaxCodeID = handler.GetEffectiveTaxCodeID(((CoSalesItemDetail)scReport.Materials[i]).TaxCodeID);
								taxable = ((CoSalesItemDetail)scReport.Materials[i]).Taxable;
								iTaxCodeID = ((CoSalesItemDetail)scReport.Materials[i]).TaxCodeID;
								iExemptCodeID = ((CoSalesItemDetail)scReport.Materials[i]).TaxExemptCodeID;
							}
							else
							{
								// Otherwise the report header supplies taxability, tax code and
								// exempt code.
								taxable = oInvoice.Taxable;
								iTaxCodeID = scReport.TaxCodeID;
								iExemptCodeID = oInvoice.TaxExemptCodeID;
							}
							iTaxFlag = ((CoSalesItemDetail)scReport.Materials[i]).TaxFlag;
							iTaxFlagID = handler.GetEffectiveTaxFlagID(((CoSalesItemDetail)scReport.Materials[i]).TaxFlagID);
							if ((scReport.Materials[i]).Bill)
							{
								// Materials take only the line discount, since no header rate
								// applies to reports. Price 80 with discount 0.25 gives 60.
								amount = (currency)((double)((CoItemDetailBase)scReport.Materials[i]).Price * (1 - ((CoItemDetailBase)scReport.Materials[i]).Discount));
							}
							else
							{
								amount = (currency)0;
							}

							line = new DORRORELTaxableLine();
							line.LineUnitAmount = amount;
							// The full material quantity is used, with nothing subtracted for
							// cancellations.
							line.LineQuantity = ((CoItemDetailBase)scReport.Materials[i]).Quantity;
							// Materials are numbered by position, m1, m2 and so on, rather than by
							// a stored line number.
							line.LineNumber = "m" + (1+i);
							line.Description = ((CoItemDetailBase)scReport.Materials[i]).Description;
							line.IsDiscounted = ((CoItemDetailBase)scReport.Materials[i]).Discount != 0;
							line.LineItemCode = scReport.Materials[i].Item;
							line.Ref1 = "";
							line.Ref2 = "";
							line.TaxFlag = iTaxFlag;
							line.TaxFlagID = iTaxFlagID;
							line.TaxCodeID = iTaxCodeID;
							line.BranchID = iBranchID;
							line.DivisionID = iDivisionID;
							line.BalanceSheetGroupID = iBalanceSheetGroupID;
							line.TaxExemptCodeID = iExemptCodeID;
							line.IsTaxable = taxable;
							handler.HandleFlagNonTaxableAdjustment(line);
							line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, scReport.BillToID, scReport.LocationID, scReport.CustomerID);
							// A material can carry its warehouse ship-from, and split warehouse
							// addresses throw.
							line.shipFrom = GetDistinctWarehouseAddressForDetail(scReport.Materials[i], handler);
							handler.AddBasisLine(line);
						}
					}

					// Labor, travel and misc lines all use the header tax code, taxability and
					// exempt code set here.
					iTaxCodeID = scReport.TaxCodeID;
					taxable = oInvoice.Taxable;
					iExemptCodeID = oInvoice.TaxExemptCodeID;

					// Travel hours and mileage are summed over the labor entries and priced once
					// on the travel line.
					double dbl_TravelHours = 0;
					double dbl_BillableMileage = 0;

					// When BSABillForServices is set, no labor, travel or misc lines are produced,
					// so only materials are taxed.
					if (!scReport.BSABillForServices)
					{
						// Each entry's index, counted over deleted entries too, gives its line
						// number, so a deleted second entry leaves l1 and l3.
						for (int i=0; i<scReport.Labors.Count; ++i)
						{
							// Deleted entries add neither a labor line nor travel hours or
							// mileage.
							if (!scReport.Labors[i].Deleted)
							{
								iTaxFlag = scReport.Labors[i].TaxFlag;
								iTaxFlagID = handler.GetEffectiveTaxFlagID(scReport.Labors[i].TaxFlagID);

								// Regular plus overtime pay. 2 hours at 40 and 1 overtime hour at
								// 60 give 80 + 60 = 140.
								amount = (currency)((double)scReport.Labors[i].LaborHours * (double)scReport.Labors[i].LaborRate + (double)scReport.Labors[i].OvertimeHours * (double)scReport.Labors[i].OvertimeRate);
								line = new DORRORELTaxableLine();
								line.LineUnitAmount = amount;
								line.LineQuantity = 1;
								line.LineNumber = "l" + (1+i);
								line.Description = "Labor Charge " + (1+i);
								line.IsDiscounted = false;
								line.LineItemCode = "Labor";
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, scReport.BillToID, scReport.LocationID, scReport.CustomerID);
								handler.AddBasisLine(line);

								// Travel totals are summed only from non-deleted entries.
								dbl_TravelHours += scReport.Labors[i].TravelHours;
								dbl_BillableMileage += scReport.Labors[i].BillableMileage;
							}
						}
						// The travel line has its own tax flag, separate from the labor entries.
						iTaxFlag = scReport.TravelTaxFlag;
						iTaxFlagID = handler.GetEffectiveTaxFlagID(scReport.TravelTaxFlagID);
						// Travel is the base fee plus hours times the travel rate plus mileage
						// times the mileage rate. Base 25, 1.5 hours at 30 and 40 miles at 0.5
						// give 25 + 45 + 20 = 90.
						amount = scReport.TravelBase
										+ (currency)((double)dbl_TravelHours * (double)scReport.TravelRate)
										+ (currency)((double)dbl_BillableMileage * (double)scReport.MileageRate);
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						// There is at most one travel line, always numbered t1.
						line.LineNumber = "t" + (1);
						line.Description = "Travel Charge " + (1);
						line.IsDiscounted = false;
						line.LineItemCode = "Travel";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						handler.HandleFlagNonTaxableAdjustment(line);
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, scReport.BillToID, scReport.LocationID, scReport.CustomerID);
						// The travel line is added when it has an amount or when any hours or
						// mileage were recorded, so zero-rate travel is still reported.
						if (line.LineUnitAmount != (currency)0 || dbl_TravelHours != 0 || dbl_BillableMileage != 0)
						{
							handler.AddBasisLine(line);
						}
						// The single misc line uses the report's misc flag and amount.
						iTaxFlag = scReport.MiscTaxFlag;
						iTaxFlagID = handler.GetEffectiveTaxFlagID(scReport.MiscTaxFlagID);
						amount = scReport.MiscAmount;
						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						// The misc line is numbered msc1, which keeps it apart from the m-numbered
						// materials.
						line.LineNumber = "msc" + (1);
						line.Description = "Miscellaneous Charge " + (1);
						line.IsDiscounted = false;
						line.LineItemCode = "Miscellaneous";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						handler.HandleFlagNonTaxableAdjustment(line);
						line.CustomerTaxExemptionNo = TaxExemptNumber(line.IsTaxable, iExemptCodeID, scReport.BillToID, scReport.LocationID, scReport.CustomerID);
						// A zero misc amount adds no line.
						if (line.LineUnitAmount != (currency)0)
						{
							handler.AddBasisLine(line);
						}
					}
					break;
				// A/P vouchers: one line per voucher detail. Exemption numbers are always empty
				// because vouchers involve no customer.
				case "A/P":
					// There is no type check before this cast, so an object that is not a
					// CoAPVoucher fails here with a cast exception.
					CoAPVoucher voucher = (CoAPVoucher)oInvoice;
					// The header tax code is remapped first because details without their own code
					// use it.
					voucher.TaxCodeID = handler.GetEffectiveTaxCodeID(voucher.TaxCodeID);
					for (int i=0; i<voucher.Details.Count; ++i)
					{
						iTaxFlag = voucher.Details[i].TaxFlag;
						iTaxFlagID = handler.GetEffectiveTaxFlagID(voucher.Details[i].TaxFlagID);
						// dDiscPct is never assigned in this case, so it stays 0 and the amount is
						// the detail Amount.
						amount = (currency)((double)voucher.Details[i].Amount * (1 - dDiscPct));

						// A detail with its own tax code also supplies its own taxability and
						// exempt code; otherwise the voucher header does.
						if (voucher.Details[i].TaxCodeID != Utils.Basic.IDNull)
						{
							voucher.Details[i].TaxCodeID =  handler.GetEffectiveTaxCodeID(voucher.Details[i].TaxCodeID);
							taxable = voucher.Details[i].Taxable;
							iTaxCodeID = voucher.Details[i].TaxCodeID;
							iExemptCodeID = voucher.Details[i].TaxExemptCodeID;
						}
						else
						{
							taxable = voucher.Taxable;
							iTaxCodeID = voucher.TaxCodeID;
							iExemptCodeID = voucher.TaxExemptCodeID;
						}

						iBranchID = voucher.Details[i].BranchID;
						iDivisionID = voucher.Details[i].DivisionID;
						iBalanceSheetGroupID = voucher.Details[i].BalanceSheetGroupID;

						line = new DORRORELTaxableLine();
						line.LineUnitAmount = amount;
						line.LineQuantity = 1;
						// Line numbers come from the stored detail ID, so they stay tied to the
						// detail no matter where it sits in the collection.
						line.LineNumber = "v" + voucher.Details[i].DetailID;
						line.Description = voucher.Details[i].Description;
						line.IsDiscounted = false;
						// The exemption number is set before the handler runs and is not
						// recomputed afterwards.
						line.CustomerTaxExemptionNo = "";
						line.LineItemCode = "AP Voucher";
						line.Ref1 = "";
						line.Ref2 = "";
						line.TaxFlag = iTaxFlag;
						line.TaxFlagID = iTaxFlagID;
						line.TaxCodeID = iTaxCodeID;
						line.BranchID = iBranchID;
						line.DivisionID = iDivisionID;
						line.BalanceSheetGroupID = iBalanceSheetGroupID;
						line.TaxExemptCodeID = iExemptCodeID;
						line.IsTaxable = taxable;
						// Any change the handler makes to IsTaxable does not affect the
						// already-empty exemption number here.
						handler.HandleFlagNonTaxableAdjustment(line);
						handler.AddBasisLine(line);
					}
					break;
				// Purchase order vouchers: stocked items are split by receipt accounts taken from
				// their cost records; other items use the receipt or purchase accounts of the
				// detail.
				case "P/O":
					// Same unchecked cast as the A/P case; P/O vouchers are CoAPVoucher objects
					// read through PODetails.
					CoAPVoucher poVoucher = (CoAPVoucher)oInvoice;
					poVoucher.TaxCodeID = handler.GetEffectiveTaxCodeID(poVoucher.TaxCodeID);
					for (int i=0; i<poVoucher.PODetails.Count; ++i)
					{
						iTaxFlag = poVoucher.PODetails[i].TaxFlag;
						iTaxFlagID = handler.GetEffectiveTaxFlagID(poVoucher.PODetails[i].TaxFlagID);
						// dDiscPct is still 0 here, so the amount equals the detail Amount.
						amount = (currency) ((double)((CoItemDetailBase)poVoucher.PODetails[i]).Amount * (1 - dDiscPct));

						// As for A/P, a detail's own tax code also brings its own taxability and
						// exempt code.
						if (poVoucher.PODetails[i].TaxCodeID != Utils.Basic.IDNull)
						{
							poVoucher.PODetails[i].TaxCodeID = handler.GetEffectiveTaxCodeID(poVoucher.PODetails[i].TaxCodeID);
							taxable = poVoucher.PODetails[i].Taxable;
							iTaxCodeID = poVoucher.PODetails[i].TaxCodeID;
							iExemptCodeID = poVoucher.PODetails[i].TaxExemptCodeID;
						}
						else
						{
							taxable = poVoucher.Taxable;
							iTaxCodeID = poVoucher.TaxCodeID;
							iExemptCodeID = poVoucher.TaxExemptCodeID;
						}

						// For stocked items the tax fields above are kept, but the amount and
						// accounts come from the cost records instead of the detail.
						if (((CoItemDetailBase)poVoucher.PODetails[i]).Stocked)
						{
							// we must use cost detail, or
							// the stocked tax line won't
							// match eg breakdown lines
							freightAggregator = new CoAggregatorCurrency();
							for (int j=0; j<poVoucher.PODetails[i].Costs.Count; ++j)
							{
								CoPOVoucherDetailCost oCost = poVoucher.PODetails[i].Costs[j];
								// Costs are summed by receipt branch, division and balance sheet
								// group. Costs of 30 and 20 under "4-1-9" become one line of 50.
								freightAggregator.Append(oCost.ReceiptBranchID +
									"-" + oCost.ReceiptDivisionID + 
									"-" + oCost.ReceiptBalanceSheetGroupID, 
			   						oCost.Amount);
								oCost = null;
							}
							// Each receipt account combination becomes one line carrying the
							// detail's tax flag, tax code and taxability.
							for (int j=0; j<freightAggregator.Count(); j++)
							{
								sa = freightAggregator.ItemKey(j).Split('-');
								iBranchID = int.Parse(sa[0]);
								iDivisionID = int.Parse(sa[1]);
								iBalanceSheetGroupID = int.Parse(sa[2]);
								amount = freightAggregator.ItemAmount(j);
								line = new DORRORELTaxableLine();
								line.LineUnitAmount = amount;
								line.LineQuantity = 1;
								// Numbering restarts from v1 for each stocked detail.
								line.LineNumber = "v" + (1+j);
								line.Description = "AP Voucher " + (1+j);
								line.IsDiscounted = false;
								line.CustomerTaxExemptionNo = "";
								line.LineItemCode = "AP Voucher";
								line.Ref1 = "";
								line.Ref2 = "";
								line.TaxFlag = iTaxFlag;
								line.TaxFlagID = iTaxFlagID;
								line.TaxCodeID = iTaxCodeID;
								line.BranchID = iBranchID;
								line.DivisionID = iDivisionID;
								line.BalanceSheetGroupID = iBalanceSheetGroupID;
								line.TaxExemptCodeID = iExemptCodeID;
								line.IsTaxable = taxable;
								handler.HandleFlagNonTaxableAdjustment(line);
								handler.AddBasisLine(line);
							}
						}
						else
						{
							// we are free to use the
							// receiving, or purchase
							// line level data.
							if (poVoucher.PODetails[i].ReceiptBranchID != Utils.Basic.IDNull)
							{
								// When the detail has a receipt branch, all three account fields
								// come from the receipt.
								iBranchID = poVoucher.PODetails[i].ReceiptBranchID;
								iDivisionID = poVoucher.PODetails[i].ReceiptDivisionID;
								iBalanceSheetGroupID = poVoucher.PODetails[i].ReceiptBalanceSheetGroupID;
							}
							else
							{
								// Without a receipt branch, the purchase-side accounts are used.
								iBranchID = poVoucher.PODetails[i].PurchaseBranchID;
								iDivisionID = poVoucher.PODetails[i].PurchaseDivisionID;
								iBalanceSheetGroupID = poVoucher.PODetails[i].PurchaseBalanceSheetGroupID;
							}
							line = new DORRORELTaxableLine();
							line.LineUnitAmount = amount;
							line.LineQuantity = 1;
							// Non-stocked lines keep the detail's own line number.
							line.LineNumber = (poVoucher.PODetails[i]).LineNumber;
							line.Description = poVoucher.PODetails[i].Description;
							line.IsDiscounted = false;
							line.CustomerTaxExemptionNo = "";
							line.LineItemCode = "AP Voucher";
							line.Ref1 = "";
							line.Ref2 = "";
							line.TaxFlag = iTaxFlag;
							line.TaxFlagID = iTaxFlagID;
							line.TaxCodeID = iTaxCodeID;
							line.BranchID = iBranchID;
							line.DivisionID = iDivisionID;
							line.BalanceSheetGroupID = iBalanceSheetGroupID;
							line.TaxExemptCodeID = iExemptCodeID;
							line.IsTaxable = taxable;
							handler.HandleFlagNonTaxableAdjustment(line);
							handler.AddBasisLine(line);
						}
					}
					break;
				// A label not handled above, including one InvoiceModuleGet never returns, throws
				// here.
				default:
					throw new Exception("sModule is not right");
			}
		}

		/// <summary>
		/// Replaces the invoice's tax details with the results of a calculation. Each result gets a
		/// new CoShTaxDetail that the handler fills, which is then stored under the key that detail
		/// reports.
		/// </summary>
		internal static void TaxResultsToTaxDetails(CoDGInvoiceBase oInvoice, DORRORELTaxResult tax, IResultHandler handler)
		{
			// Existing details are removed first, so the invoice holds only this calculation's
			// results.
			oInvoice.TaxDetails.Clear();
			foreach ( DORRORELTaxDetail SysTaxResult in tax.TaxDetails )
			{
				// A new detail object is made for every result; nothing from earlier details is
				// reused.
				CoShTaxDetail TaxResult = new CoShTaxDetail();
				// The handler fills the detail before its key is read, so the key reflects the
				// values the handler set.
				handler.ProcessResultDetail(SysTaxResult, TaxResult);
				// Results are added in the order the calculation returned them.
				oInvoice.TaxDetails.Add(TaxResult, TaxResult.GetKey);
			}
		}
		/// <summary>
		/// Callback that copies one calculated tax result into an invoice tax detail.
		/// </summary>
		internal interface IResultHandler
		{
			/// <summary>
			/// Receives the calculated result and an empty detail to fill; the detail is stored on
			/// the invoice right after this returns.
			/// </summary>
			void ProcessResultDetail(DORRORELTaxDetail SysTaxResult, CoShTaxDetail DGTaxResult);
		}
	}

}
