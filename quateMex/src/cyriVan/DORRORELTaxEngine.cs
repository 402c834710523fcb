namespace cyriVan;

using System;
using System.Collections.Generic;

#region Class DORRORELTaxEngine
public class DORRORELTaxEngine : DG.Utils.LBI.ITaxEngine, TaxUtils.IBasisHandler
{
	#region Fields

	private string _strModule = "";

	private DG.DB.currency _cTotalTax = 0;

	#region TaxAuthorityDetail

	internal class TaxAuthorityDetail
	{
		public int TaxFlags;
		public int VatInputLiabilityGLID = DG.DB.Utils.Basic.IDNull;
		public int TaxConsumptionTypeID = (int)DG.EA.BL.CoSHTaxCodeDetail.enConsumptionType.Regular;
		public double AuthorityStandardRate;
		public DG.EA.BL.CoShTaxException AuthorityInvoiceLimitException;
		public List<int> AuthorityDetailIndexes = new List<int>();
		public List<int> TaxCodeIDs = new List<int>();
		public int TaxCodeID = DG.DB.Utils.Basic.IDNull;
		public bool Taxable;
		public int TaxAuthorityID = DG.DB.Utils.Basic.IDNull;
		public int TaxLiabilityID = DG.DB.Utils.Basic.IDNull;
		public int InvoiceExceptionID = DG.DB.Utils.Basic.IDNull;
		public string TaxAuthorityDescription = string.Empty;
	}

	#endregion
	private List<TaxAuthorityDetail> _lTA;
	private bool _arrTAIsLoaded;

	/// <summary>
	/// This is where the calctax function gets the basis. It is on the Class level to increase performance.
	/// </summary>
	/// <remarks></remarks>
	private DG.EA.BL.CoDGInvoiceBase _oInvoice;

	private string _sTaxDetailState = "";

	private bool _bTaxableState;

	private int _iTaxExemptCodeID = DG.DB.Utils.Basic.IDNull;

	private DORRORELProperties _properties = new DORRORELProperties();

	#endregion

	#region Methods

	public void PropertiesLoad()
	{
		// The registry stores the "disabled" sense, so the stored value is inverted here and in
		// PropertiesSave.
		_properties.Enabled = !DG.DB.Utils.Core.NZGetRegValueEZBool(DG.DB.Utils.Core.REG_SUBKEY_ENUM.USR_TAX, "DORRORELTaxDisabled");
	}

	public void PropertiesSave(object props)
	{
		_properties = (DORRORELProperties)props;
		DG.DB.Utils.Core.SetRegValueEZBool(DG.DB.Utils.Core.REG_SUBKEY_ENUM.USR_TAX, "DORRORELTaxDisabled", !_properties.Enabled);
	}

	#region Tax Calculation Methods
	/// <summary>
	/// Private Headquarter function that gathers up all the line amounts, frieght, freight charges, etc. and sends them to be taxed by proper type (taxable or not).
	/// </summary>
	/// <remarks></remarks>
	/// 
	private void GetItemUnitBasis(int iTaxFlagID, int lTaxFlag, double dQuantity, DG.DB.currency cLineBasis, int lTaxCodeID, bool bTaxable, int iTaxExemptCodeID)
	{
		GetItemUnitBasis(iTaxFlagID, lTaxFlag, dQuantity, cLineBasis, lTaxCodeID, DG.DB.Utils.Basic.IDNull, DG.DB.Utils.Basic.IDNull, DG.DB.Utils.Basic.IDNull, bTaxable, iTaxExemptCodeID);
	}

	private void GetItemUnitBasis(int iTaxFlagID, int lTaxFlag, double dQuantity, DG.DB.currency cLineBasis, int lTaxCodeID, int iBranchID, int iDivisionID, int iBalanceSheetGroupID, bool bTaxable, int iTaxExemptCodeID)
	{
		var found = false;

		// Zero-value lines are dropped unless the client keeps non-billable items on tax details,
		// in which case a zero basis still gets or touches a detail.
		if (cLineBasis == 0 && !DG.EA.BL.CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails)
		{
			return;
		}

		// A line cannot be both taxable and carry an exempt code; this combination is treated as a
		// programming error.
		if (bTaxable && (iTaxExemptCodeID != DG.DB.Utils.Basic.IDNull))
		{
			throw new ApplicationException("Tax Detail is taxable with an exempt code: CoSHTaxDetails:GetItemUnitBasis");
		}

		for (int i = 0, loopTo = _lTA.Count - 1; i <= loopTo; i++)
		{
			// A line can match several authority entries for its tax code (one per authority); the
			// basis goes to each of them, to the taxed detail if the authority covers this flag,
			// otherwise to a non-taxed one.
			if ((_lTA[i].TaxCodeID == lTaxCodeID) && (_lTA[i].Taxable == bTaxable))
			{
				if ((_lTA[i].TaxFlags & lTaxFlag) != 0)
				{
					// The key is code-authority-flagID-flag-INTAX-taxability-exemptcode and must
					// match the key the detail produces itself (GetKey); a missing taxed detail
					// makes this call fail on null.
					ItemByTaxCodeAndTaxAuthAndFlagAndTaxability(_lTA[i].TaxCodeID + "-" + _lTA[i].TaxAuthorityID + "-" + iTaxFlagID.ToString() + "-" + lTaxFlag.ToString() + "-" + ((int)DG.EA.BL.CoShTaxDetail.enumDetailType.INTAX) + "-" + (bTaxable ? "1" : "0") + "-" + iTaxExemptCodeID.ToString()).GetItemUnitBasis(_strModule, dQuantity, cLineBasis, iBranchID, iDivisionID, iBalanceSheetGroupID);
				}
				else
				{
					AllocateToNonTaxed(iTaxFlagID, lTaxFlag, dQuantity, cLineBasis, i, lTaxCodeID, iBranchID, iDivisionID, iBalanceSheetGroupID, bTaxable, iTaxExemptCodeID);
				}

				found = true;
			}
		}

		// A missing match is only an error when the tax code actually has authority details in the
		// database; codes without any authority are ignored.
		if (!found && DG.DB.Connection.GetSingleDBValueNZInt("TaxAuthorityID", "ShTaxCodeDetails", "TaxCodeID = " + lTaxCodeID.ToString()) > 0)
		{
			throw new ApplicationException("A matching tax detail was not found: DORRORELTaxEngine:GetItemUnitBasis: TaxCodeID = " + lTaxCodeID.ToString() + "; Taxable = " + bTaxable);
		}
	}

	private void AllocateToNonTaxed(int iTaxFlagID, int lTaxFlag, double dQuantity, DG.DB.currency cLineBasis, int i, int lTaxCodeID, int iBranchID, int iDivisionID, int iBalanceSheetGroupID, bool Taxable, int TaxExemptCodeID)
	{
		DG.EA.BL.CoShTaxDetail detail = null;
		// The non-taxed basis is the unit amount times the quantity, e.g. 12.50 × 4 = 50.00,
		// without rounding; rounding happens in CalcTaxForBasises.
		var new_basis = (DG.DB.currency)((double)cLineBasis * dQuantity);
		detail = ItemByTaxCodeAndTaxAuthAndFlagAndTaxability(_lTA[i].TaxCodeID + "-" + _lTA[i].TaxAuthorityID + "-" + iTaxFlagID.ToString() + "-" + lTaxFlag.ToString() + "-" + ((int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX) + "-" + (Taxable ? "1" : "0") + "-" + TaxExemptCodeID.ToString());

		// If there is another tax detail with this authority and flag, then Dont create a new one, just process the amount correctly to match that of the origninal tax detail definition.
		// To do otherwise would violate our promise to the end user that What they see is what they get.
		if (detail is null)
		{
			// Tax (detail) Does Not match a pre-existing tax detail.
			// So, create a New Tax Detail and add it to our InvoiceTaxDetails collection.
			detail = new DG.EA.BL.CoShTaxDetail();
			detail.Rate = _lTA[i].AuthorityStandardRate;
			detail.OrigBasis = new_basis;
			detail.NonTaxed = detail.OrigBasis;
			detail.TaxAuthorityDescription = _lTA[i].TaxAuthorityDescription;

			// Get The tax flag ID -- a true ID from TaxFlags-Table in the DB.
			var taxFlag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(iTaxFlagID);

			// Some stuff pertaining to the flags
			detail.TaxFlags = lTaxFlag;
			detail.TaxFlagID = iTaxFlagID;
			detail.TaxFlagCode = taxFlag.TaxFlag;
			detail.TaxAuthorityID = _lTA[i].TaxAuthorityID;
			detail.LiabilityGLID = _lTA[i].TaxLiabilityID;
			detail.DetailType = (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX;
			detail.TaxCodeID = _lTA[i].TaxCodeID;
			detail.Taxable = Taxable;

			// If the incoming Exempt code is also given to tis detail, we should assume it is also exempt.
			if (!Taxable)
			{
				detail.TaxExemptCodeID = TaxExemptCodeID;
			}
			detail.VatInputLiabilityGLID = _lTA[i].VatInputLiabilityGLID;
			detail.TaxConsumptionTypeID = _lTA[i].TaxConsumptionTypeID;

			// UsedCount counts the lines that fed this detail, and SaveMe uses it to keep
			// zero-basis details that did receive lines.
			detail.UsedCount += 1;

			// Save the tax detail to the InvoiceTaxDetails collection
			_oInvoice.TaxDetails.Add(detail, detail.GetKey);
		}
		else
		{
			// The tax detail exists, we just collect the new basis we just created or calculated; leave the tax flag and rate alone.
			if (detail.DetailType != (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX)
			{
				throw new ApplicationException("Tax Detail should be non-taxable: CoSHTaxDetails:AllocateToNonTaxed");
			}

			detail.OrigBasis += new_basis;
			detail.NonTaxed = detail.OrigBasis;
			detail.UsedCount += 1;
		}

		// Now hunt down the correct tax detail distribution detail which matches the one for our invoice distribution
		// Note:  we do not validate that the UsedCount matches, or that total amount on all lines matches that of the total amount of all distributions.
		if (iBranchID != DG.DB.Utils.Basic.IDNull && iDivisionID != DG.DB.Utils.Basic.IDNull)
		{
			var index = DG.Utils.Consts.INDEX_INVALID;
			for (int d = 0, loopTo = detail.Distributions.Count - 1; d <= loopTo; d++)
			{
				if (detail.Distributions[d].BranchID == iBranchID && detail.Distributions[d].DivisionID == iDivisionID)
				{
					index = d;
					break;
				}
			}

			DG.EA.BL.CoShTaxDetail dist = new DG.EA.BL.CoShTaxDetail();

			if (index != DG.Utils.Consts.INDEX_INVALID)
			{
				dist = detail.Distributions[index];
			}
			else
			{
				dist = new DG.EA.BL.CoShTaxDetail();
				dist.BranchID = iBranchID;
				dist.DivisionID = iDivisionID;
				dist.BalanceSheetGroupID = iBalanceSheetGroupID;
				dist.DetailType = detail.DetailType;
				detail.Distributions.Add(dist);
			}

			dist.OrigBasis += new_basis;
			dist.NonTaxed += new_basis;
			dist = null;
		}
		detail = null;
	}

	// numbers are set and filled during the item loop, then those are gathered in an array (maybe this
	// could change in NET) and then stored in the InvoiceTaxDetails var.
	/// <summary>
	/// Summary description for CalcTaxForBasises.
	/// </summary>
	/// <returns>The total tax of the taxable details.</returns>
	/// <remarks></remarks>
	private DG.DB.currency CalcTaxForBasises()
	{
		// tTaxDetail of position index of the current invoice tax detail
		DG.EA.BL.CoShTaxDetail tax_detail = null;
		DG.DB.currency cTaxDetailsTaxTotal = 0;
		// The loop runs backwards over the collection; it only changes the details in place, so
		// the direction only affects which one is processed first.
		for (int index = _oInvoice.TaxDetails.Count - 1; index >= 0; index -= 1)
		{
			tax_detail = _oInvoice.TaxDetails[index];
			if (tax_detail.DetailType != (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX && tax_detail.Taxable)
			{
				tax_detail.GetTaxFlagBasis(_strModule);
				tax_detail.NRAmount = (DG.DB.currency)((double)tax_detail.CalcBasis * tax_detail.Rate);
				tax_detail.Amount = DG.Utils.Numeric.RoundCurrency(tax_detail.NRAmount);
				cTaxDetailsTaxTotal += tax_detail.Amount;
				tax_detail.Taxed = DG.Utils.Numeric.RoundCurrency(tax_detail.CalcBasis);
				// NonTaxed is whatever remains of the rounded original basis after the rounded
				// taxed part, so Taxed + NonTaxed always equals the rounded OrigBasis.
				tax_detail.NonTaxed = DG.Utils.Numeric.RoundCurrency(tax_detail.OrigBasis) - tax_detail.Taxed;

				DG.DB.currency[] tax_detail_distribution_totals = new DG.DB.currency[2];
				var max_amount = (DG.DB.currency)0;
				tax_detail.DistributionIndexWithLargestAmount = DG.Utils.Consts.INDEX_INVALID;
				if (tax_detail.Distributions.Count > 0)
				{
					for (int dist = 0, loopTo = tax_detail.Distributions.Count - 1; dist <= loopTo; dist++)
					{
						// Each distribution is rounded on its own, so their sum can differ from
						// the detail amount; the gap is moved afterwards onto the distribution
						// with the largest absolute amount.
						tax_detail.Distributions[dist].Amount = DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)tax_detail.Distributions[dist].CalcBasis * tax_detail.Rate));

						tax_detail_distribution_totals[0] += tax_detail.Distributions[dist].Amount;

						tax_detail.Distributions[dist].Taxed = DG.Utils.Numeric.RoundCurrency(tax_detail.Distributions[dist].CalcBasis);
						tax_detail.Distributions[dist].NonTaxed = DG.Utils.Numeric.RoundCurrency(tax_detail.Distributions[dist].OrigBasis) - tax_detail.Distributions[dist].Taxed;

						// Finding the entry with the largest amount will allow us to post the rounding adjustment to the right place so that totals reconcile exactly.
						if (Math.Abs(max_amount) < Math.Abs(tax_detail.Distributions[dist].Amount))
						{
							tax_detail.DistributionIndexWithLargestAmount = dist;
							max_amount = tax_detail.Distributions[dist].Amount;
						}
					}

					// This can happen if all amounts are zero.
					if (tax_detail.DistributionIndexWithLargestAmount == DG.Utils.Consts.INDEX_INVALID)
					{
						// When every distribution amount is zero, the first distribution receives
						// the rounding remainder so that an index always exists.
						tax_detail.DistributionIndexWithLargestAmount = 0;
					}

					// adjust rounding error into the selected field so the detail will subtotal to the right value
					if (tax_detail.Amount != tax_detail_distribution_totals[0])
					{
						// For adjusting amounts
						tax_detail.Distributions[tax_detail.DistributionIndexWithLargestAmount].Amount += (tax_detail.Amount - tax_detail_distribution_totals[0]);
					}
				}
			}
			else
			{
				// nontax details get all zeros for adjusted tax basis and full amount
				tax_detail.Taxed = 0;
				tax_detail.NonTaxed = DG.Utils.Numeric.RoundCurrency(tax_detail.OrigBasis);
				for (int dist = 0, loopTo1 = tax_detail.Distributions.Count - 1; dist <= loopTo1; dist++)
				{
					tax_detail.Distributions[dist].Taxed = 0;
					tax_detail.Distributions[dist].NonTaxed = DG.Utils.Numeric.RoundCurrency(tax_detail.Distributions[dist].OrigBasis);
				}
			}

			// Updated to cover the VGLI mods from SYS-5189 so that new tax adjustments of any type are marked as savable.  This is being made to target the output from a VGLI adjustment.
			tax_detail.SaveMe = !(tax_detail.OrigBasis == 0 && (tax_detail.UsedCount == 0 || !DG.EA.BL.CoDBUtilities.ClientRegistry.IncludeNonBillableItemsOnTaxDetails));
		}

		tax_detail = null;
		return cTaxDetailsTaxTotal;
	}

	/// <summary>
	/// A complex but powerful friend function for many Dynamics functions which need to find tax code details from within the (array of) scar windows of each detail window.
	/// </summary>
	/// <param name="sItemByTaxCodeAndTaxAuthAndFlagAndTaxability"></param>
	/// <returns></returns>
	/// <remarks></remarks>
	/// 
	private DG.EA.BL.CoShTaxDetail ItemByTaxCodeAndTaxAuthAndFlagAndTaxability(string sItemByTaxCodeAndTaxAuthAndFlagAndTaxability)
	{
		// Returns Nothing if we dont' find a match.
		DG.EA.BL.CoShTaxDetail retValue = null;
		try
		{
			// The indexer throws for an unknown key, and the catch turns any failure into null,
			// which callers read as "not found".
			return _oInvoice.TaxDetails[sItemByTaxCodeAndTaxAuthAndFlagAndTaxability];
		}
		// If the error is Nothing reference, then we simply returned a tax detail not found type error.
		catch
		{
			retValue = null;
		}

		return retValue;
	}

	/// <summary>
	/// For billing
	/// </summary>
	/// <remarks></remarks>
	private void SplitBillingTaxDetails()
	{
		// Clear out tax details to start
		_oInvoice.TaxDetails.Clear();

		// Get the unique tax states
		var comp = new DG.EA.BL.CoTaxStateHolderEqComparer();
		// The comparer collapses equal tax states, so each code/taxability/exemption combination
		// gets one copy of its details.
		var taxStates = new HashSet<DG.EA.BL.TaxStateHolder>(((DG.EA.BL.CoSCQBilling)_oInvoice).GetTaxStates(), comp);
		foreach (var state in taxStates)
		{
			// Get any tax details with a matching code.  These are the only details we need to copy.
			var details = _oInvoice.TaxDetails.Cache.FindAll(x => x.TaxCodeID == state.TaxCodeID);

			// Copy the details to the new tax detail group.  
			for (int i = 0, loopTo = details.Count - 1; i <= loopTo; i++)
			{
				var detail_copy = details[i].CopyOf();
				detail_copy.Taxable = state.Taxable;
				detail_copy.TaxExemptCodeID = state.TaxExemptCodeID;
				_oInvoice.TaxDetails.Add(detail_copy, detail_copy.GetKey);
			}
		}
	}

	/// <summary>
	/// For fulfill
	/// </summary>
	/// <remarks></remarks>
	private void SplitFulfillTaxDetails()
	{
		// Clear out tax details to start
		_oInvoice.TaxDetails.Clear();

		// Get the unique tax states
		var comp = new DG.EA.BL.CoSOFulfillShipToEqComparer();
		var taxStates = new HashSet<DG.EA.BL.CoSOFulfillShipTo>(((DG.EA.BL.CoSOFulfill)_oInvoice).ShipTos.Col, comp);
		foreach (var state in taxStates)
		{
			// Get any tax details with a matching code.  These are the only details we need to copy.
			var details = _oInvoice.TaxDetails.Cache.FindAll(x => x.TaxCodeID == state.TaxCodeID);

			// Copy the details to the new tax detail group.  
			for (int i = 0, loopTo = details.Count - 1; i <= loopTo; i++)
			{
				var detail_copy = details[i].CopyOf();
				detail_copy.Taxable = state.Taxable;
				detail_copy.TaxExemptCodeID = state.TaxExemptCodeID;
				_oInvoice.TaxDetails.Add(detail_copy, detail_copy.GetKey);
			}
		}
	}

	/// <summary>
	/// For data management
	/// </summary>
	/// <remarks></remarks>
	private void SplitARTaxDetails()
	{
		// Clear out tax details to start
		_oInvoice.TaxDetails.Clear();

		// Get the unique tax states
		var comp = new DG.EA.BL.CoARInvoiceDetailEqComparer();
		var details = new HashSet<DG.EA.BL.CoARInvoiceDetail>(((DG.EA.BL.CoARInvoice)_oInvoice).Details.Col, comp);
		foreach (var line in details)
		{
			// Branch on tax code, if not there, header.
			int tax_code_id;
			tax_code_id = ((DG.EA.BL.CoSalesItemDetail)line).TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoARInvoice)_oInvoice).TaxCodeID : ((DG.EA.BL.CoSalesItemDetail)line).TaxCodeID;

			bool taxable;
			taxable = ((DG.EA.BL.CoSalesItemDetail)line).TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)(DG.EA.BL.CoARInvoice)_oInvoice).Taxable : ((DG.EA.BL.CoSalesItemDetail)line).Taxable;

			int tax_exempt_code_id;
			tax_exempt_code_id = ((DG.EA.BL.CoSalesItemDetail)line).TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)(DG.EA.BL.CoARInvoice)_oInvoice).TaxExemptCodeID : ((DG.EA.BL.CoSalesItemDetail)line).TaxExemptCodeID;

			// Get any tax details with a matching code.  These are the only details we need to copy.
			var details2 = _oInvoice.TaxDetails.Cache.FindAll(x => x.TaxCodeID == tax_code_id);

			// Copy the details to the new tax detail group.  
			for (int i = 0, loopTo = details2.Count - 1; i <= loopTo; i++)
			{
				var detail_copy = details2[i].CopyOf();
				detail_copy.Taxable = taxable;
				detail_copy.TaxExemptCodeID = tax_exempt_code_id;
				// Distinct lines can still yield the same code, taxability and exemption, and so
				// the same key; the check prevents adding the key twice.
				if (!_oInvoice.TaxDetails.ContainsKey(detail_copy.GetKey))
				{
					_oInvoice.TaxDetails.Add(detail_copy, detail_copy.GetKey);
				}
			}
		}
	}

	private void SplitAPVoucherTaxDetails(DG.EA.BL.CoAPVoucher p_invoice)
	{
		string sLook;
		string sKeys;

		int taxCodeID;
		bool taxable;
		int exemptID;

		sLook = "";
		sKeys = "";
		taxCodeID = DG.DB.Utils.Basic.IDNull;
		exemptID = DG.DB.Utils.Basic.IDNull;
		taxable = false;

		// CALCULATE STATES
		var dicStates = new Dictionary<string, TaxLineStateGroup>();

		if (((DG.EA.BL.CoAPVoucher)_oInvoice).Module == "P/O")
		{
			for (int i = 0, loopTo = p_invoice.PODetails.Count - 1; i <= loopTo; i++)
			{
				taxCodeID = p_invoice.PODetails[i].TaxCodeID == DG.DB.Utils.Basic.IDNull ? p_invoice.TaxCodeID : p_invoice.PODetails[i].TaxCodeID;
				taxable = p_invoice.PODetails[i].TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)p_invoice).Taxable : p_invoice.PODetails[i].Taxable;
				exemptID = p_invoice.PODetails[i].TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)p_invoice).TaxExemptCodeID : p_invoice.PODetails[i].TaxExemptCodeID;
				// Lines without their own tax code take the header code, taxability and exemption;
				// the joined key identifies one distinct state.
				sLook = taxCodeID.ToString() + ":" + (taxable ? "1" : "0") + ":" + exemptID.ToString();

				if (!dicStates.ContainsKey(sLook))
				{
					var state = default(TaxLineStateGroup);
					state.Taxable = taxable;
					state.TaxExemptID = exemptID;
					state.TaxCodeID = taxCodeID;
					dicStates.Add(sLook, state);
					sKeys += sLook + ",";
				}
			}
		}
		else
		{
			for (int i = 0, loopTo1 = p_invoice.Details.Count - 1; i <= loopTo1; i++)
			{
				taxCodeID = p_invoice.Details[i].TaxCodeID == DG.DB.Utils.Basic.IDNull ? p_invoice.TaxCodeID : p_invoice.Details[i].TaxCodeID;
				taxable = p_invoice.Details[i].TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)p_invoice).Taxable : p_invoice.Details[i].Taxable;
				exemptID = p_invoice.Details[i].TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)p_invoice).TaxExemptCodeID : p_invoice.Details[i].TaxExemptCodeID;
				sLook = taxCodeID.ToString() + ":" + (taxable ? "1" : "0") + ":" + exemptID.ToString();

				if (!dicStates.ContainsKey(sLook))
				{
					var state = default(TaxLineStateGroup);
					state.Taxable = taxable;
					state.TaxExemptID = exemptID;
					state.TaxCodeID = taxCodeID;
					dicStates.Add(sLook, state);
					sKeys += sLook + ",";
				}
			}
		}

		// The details are rebuilt only when the set of states changes; the same states in the same
		// order keep the existing split and the authority list.
		if (sKeys != _sTaxDetailState)
		{
			_lTA.Clear();
			_arrTAIsLoaded = false;
			// This should only need to be set once.  If the state is different it will need to be recalculated, otherwise, each recalc will start over
			_sTaxDetailState = sKeys;

			_oInvoice.TaxDetails.Clear();

			// Get any tax details with a matching code.  These are the only details we need to copy.
			foreach (var kvp in dicStates)
			{
				var details = _oInvoice.TaxDetails.Cache.FindAll(x => x.TaxCodeID == kvp.Value.TaxCodeID);

				// Copy the details to the new tax detail group.
				for (int i = 0, loopTo2 = details.Count - 1; i <= loopTo2; i++)
				{
					var detail_copy = details[i].CopyOf();
					detail_copy.Taxable = kvp.Value.Taxable;
					detail_copy.TaxExemptCodeID = kvp.Value.TaxExemptID;
					if (!_oInvoice.TaxDetails.ContainsKey(detail_copy.GetKey))
					{
						_oInvoice.TaxDetails.Add(detail_copy, detail_copy.GetKey);
					}
				}
			}
		}

		dicStates.Clear();
	}

	/// <summary>
	/// The primary calculating engine for taxation in the system.
	/// </summary>
	/// <param name="objInvoice">
	/// The accepted objects here are invoices, credit memos, vouchers, billings and fulfillments.
	/// They are all fundamentally similar, but a little different on the detail.
	/// </param>
	/// <remarks></remarks>
	public object CalcTax(object objInvoice)
	{
		DG.DB.currency cTotalTax = 0;

		#region Initialize vars

		_strModule = "";
		_cTotalTax = 0;
		_arrTAIsLoaded = false;
		// The cached state is cleared on every call, so each call rebuilds the split and the
		// authority list; the state comparisons below only skip work within one call.
		_sTaxDetailState = "";

		_lTA = new List<TaxAuthorityDetail>();

		#endregion

		_oInvoice = (DG.EA.BL.CoDGInvoiceBase)objInvoice;

		// A separate tax detail is ALWAYS built for these exceptions.  This typically results in a less summarized set of records but without all the risk of moving something between records.
		int lTADetail = 0; // This "index" value stores the array position from the incoming tax detail, loads the matching tax authroity info from _lTA, and adds the element to _arrAT

		#region Loop thru list of InvoiceTaxDetails

		DG.EA.BL.CoShTaxDetails details = _oInvoice.TaxDetails;
		DG.EA.BL.CoShTaxDetail detail = null;

		// If we have no tax details, we don't need to size up the invoice's tax details.  This also allows the Apply Tax buttonto function in A/R invoicingd
		if (details.Count == 0)
		{
			// An invoice without tax details yields zero without checking whether the engine is
			// enabled.
			return cTotalTax;
		}
		else if (TaxUtils.InvoiceIsVoid(objInvoice))
		{
			// A void invoice returns its stored total and is never recalculated.
			return _oInvoice.TaxDetails.TotalTax;
		}

		if (!_properties.Enabled)
		{
			throw new DG.Exceptions.InformationalException("Although the transaction specified an internal tax code, internal tax engine is not enabled.  To calculate taxes using this engine, enable the built-in engine in Tools/Options in the Tax options section.");
		}

		if (_oInvoice is DG.EA.BL.CoSOFulfill)
		{
			string sTaxCodes = "";
			for (int j = 0, loopTo = ((DG.EA.BL.CoSOFulfill)_oInvoice).ShipTos.Count - 1; j <= loopTo; j++)
			{
				sTaxCodes = sTaxCodes + ((DG.EA.BL.CoSOFulfill)_oInvoice).ShipTos[j].TaxCodeID.ToString() + ":" + (((DG.EA.BL.CoSOFulfill)_oInvoice).ShipTos[j].Taxable ? "1" : "0") + ":" + ((DG.EA.BL.CoSOFulfill)_oInvoice).ShipTos[j].TaxExemptCodeID.ToString() + ",";
			}

			if (sTaxCodes != _sTaxDetailState)
			{
				_lTA.Clear();
				_arrTAIsLoaded = false;
				// This should only need to be set once.  If the state is different it will need to be recalculated, otherwise, each recalc will start over
				_sTaxDetailState = sTaxCodes;

				SplitFulfillTaxDetails();  // makes a local copy of the detail so we can modify the tax detail
			}
		}
		else if (_oInvoice is DG.EA.BL.CoARInvoice)
		{
			string sTaxCodes = "";
			int iTaxCode = DG.DB.Utils.Basic.IDNull;
			int iExempt = DG.DB.Utils.Basic.IDNull;
			bool bTaxable = false;
			for (int j = 0, loopTo1 = ((DG.EA.BL.CoARInvoice)_oInvoice).Details.Count - 1; j <= loopTo1; j++)
			{
				iTaxCode = ((DG.EA.BL.CoSalesItemDetail)((DG.EA.BL.CoARInvoice)_oInvoice).Details[j]).TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoARInvoice)_oInvoice).TaxCodeID : ((DG.EA.BL.CoSalesItemDetail)((DG.EA.BL.CoARInvoice)_oInvoice).Details[j]).TaxCodeID;
				bTaxable = ((DG.EA.BL.CoSalesItemDetail)((DG.EA.BL.CoARInvoice)_oInvoice).Details[j]).TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)(DG.EA.BL.CoARInvoice)_oInvoice).Taxable : ((DG.EA.BL.CoSalesItemDetail)((DG.EA.BL.CoARInvoice)_oInvoice).Details[j]).Taxable;
				iExempt = ((DG.EA.BL.CoSalesItemDetail)((DG.EA.BL.CoARInvoice)_oInvoice).Details[j]).TaxCodeID == DG.DB.Utils.Basic.IDNull ? ((DG.EA.BL.CoDGInvoiceBase)(DG.EA.BL.CoARInvoice)_oInvoice).TaxExemptCodeID : ((DG.EA.BL.CoSalesItemDetail)((DG.EA.BL.CoARInvoice)_oInvoice).Details[j]).TaxExemptCodeID;
				sTaxCodes = sTaxCodes + iTaxCode.ToString() + ":" + (bTaxable ? "1" : "0") + ":" + iExempt.ToString() + ",";
			}

			if (sTaxCodes != _sTaxDetailState)
			{
				_lTA.Clear();
				_arrTAIsLoaded = false;
				// This should only need to be set once.  If the state is different it will need to be recalculated, otherwise, each recalc will start over
				_sTaxDetailState = sTaxCodes;

				SplitARTaxDetails();  // makes a local copy of the detail so we can modify the tax detail
			}
		}
		else if (_oInvoice is DG.EA.BL.CoSCQBilling)
		{
			string sTaxCodes = "";
			for (int j = 0, loopTo2 = ((DG.EA.BL.CoSCQBilling)_oInvoice).GetTaxStates().Count - 1; j <= loopTo2; j++)
			{
				sTaxCodes = sTaxCodes + ((DG.EA.BL.CoSCQBilling)_oInvoice).GetTaxStates()[j].TaxCodeID.ToString() + ":" + (((DG.EA.BL.CoSCQBilling)_oInvoice).GetTaxStates()[j].Taxable ? "1" : "0") + ":" + ((DG.EA.BL.CoSCQBilling)_oInvoice).GetTaxStates()[j].TaxExemptCodeID.ToString() + ",";
			}

			if (sTaxCodes != _sTaxDetailState)
			{
				_lTA.Clear();
				_arrTAIsLoaded = false;
				// This should only need to be set once.  If the state is different it will need to be recalculated, otherwise, each recalc will start over
				_sTaxDetailState = sTaxCodes;

				SplitBillingTaxDetails();  // makes a local copy of the detail so we can modify the tax detail
			}
		}
		else if (_oInvoice is DG.EA.BL.CoAPVoucher)
		{
			// Vouchers are split only when consumption tax is set to a type other than Regular;
			// otherwise their details are used as they are.
			if (DG.DB.Utils.Core.GetRegValueEZInt(DG.DB.Utils.Core.REG_SUBKEY_ENUM.USR_TAX_CONSUMPTION, "ConsumptionTaxType") != (int)DG.EA.BL.CoSHTaxCodeDetail.enConsumptionType.Regular)
			{
				SplitAPVoucherTaxDetails((DG.EA.BL.CoAPVoucher)_oInvoice);  // makes a local copy of the detail so we can modify the tax detail
			}
		}
		else
		{
			// ship tos and header handled here.
			string sTaxCodes = (_oInvoice.Taxable ? "1" : "0") + ";" + _oInvoice.TaxExemptCodeID.ToString();
			if (_oInvoice.Taxable != _bTaxableState || _oInvoice.TaxExemptCodeID != _iTaxExemptCodeID || sTaxCodes != _sTaxDetailState)
			{
				for (int j = 0, loopTo3 = _oInvoice.TaxDetails.Count - 1; j <= loopTo3; j++)
				{
					string strOrgKey = _oInvoice.TaxDetails[j].GetKey;
					_oInvoice.TaxDetails[j].Taxable = _oInvoice.Taxable;
					_oInvoice.TaxDetails[j].TaxExemptCodeID = _oInvoice.TaxExemptCodeID;
					_oInvoice.TaxDetails[j].Reset();
					// Changing taxability or exemption changes the key, so the collection is
					// re-keyed to keep lookups by key working.
					if ((strOrgKey != _oInvoice.TaxDetails[j].GetKey))
					{
						_oInvoice.TaxDetails.ChangeKey(strOrgKey, _oInvoice.TaxDetails[j].GetKey);
					}
				}

				_lTA.Clear();
				_bTaxableState = _oInvoice.Taxable;
				_iTaxExemptCodeID = _oInvoice.TaxExemptCodeID;
				_sTaxDetailState = (_oInvoice.Taxable ? "1" : "0") + ";" + _oInvoice.TaxExemptCodeID.ToString();
				_arrTAIsLoaded = false;
			}
		}

		if (!_arrTAIsLoaded)
		{
			_arrTAIsLoaded = true;

			#region Step 1.  Clear Basises and loop thru Tax Details (build taxdetail array, ItemByTaxCodeAndTaxAuthAndFlag, and ItemByTaxCodeAndTaxAuth)
			// Tax basis is set to zero, Flag is set, detail basis for taxing is reset to original basis
			for (int i = 0, loopTo4 = _oInvoice.TaxDetails.Count - 1; i <= loopTo4; i++)
			{
				detail = _oInvoice.TaxDetails[i];
				// For each tax detail in our collection
				lTADetail = DG.Utils.Consts.INDEX_INVALID;

				// these results are already completely summarized, in either the loaded file or the scar windows.
				if (detail.DetailType != (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX)
				{

					if (detail.TaxCodeID == DG.DB.Utils.Basic.IDNull)
					{
						throw new ApplicationException("Missing TaxCodeID on tax details");
					}
					else if ((!(_oInvoice is DG.EA.BL.CoAPVoucher)) || detail.TaxConsumptionTypeID != (int)DG.EA.BL.CoSHTaxCodeDetail.enConsumptionType.Regular)
					{
						// search for existing tax authority; consolidate tax flags if found

						for (int k = 0, loopTo5 = _lTA.Count - 1; k <= loopTo5; k++)
						{
							// One authority entry covers a single authority, tax code and
							// taxability; its flags are the OR of all its details' flags, which
							// decides in GetItemUnitBasis whether a line is taxed or goes to a
							// non-taxed detail.
							if (_lTA[k].TaxAuthorityID == detail.TaxAuthorityID && _lTA[k].TaxCodeID == detail.TaxCodeID && _lTA[k].Taxable == detail.Taxable)
							{
								lTADetail = k;
								break;
							}
						}

						if (lTADetail == DG.Utils.Consts.INDEX_INVALID)
						{
							// create a new tax authority detail entry
							var taDetail = new TaxAuthorityDetail();
							taDetail.TaxAuthorityID = detail.TaxAuthorityID;
							taDetail.TaxFlags = detail.TaxFlags;
							taDetail.TaxLiabilityID = detail.LiabilityGLID;
							taDetail.InvoiceExceptionID = detail.InvoiceExceptionID;
							// store tax detail index
							taDetail.AuthorityDetailIndexes.Add(i);
							taDetail.TaxCodeID = detail.TaxCodeID;
							taDetail.AuthorityStandardRate = detail.Rate;
							taDetail.Taxable = detail.Taxable;
							taDetail.VatInputLiabilityGLID = detail.VatInputLiabilityGLID;
							taDetail.TaxConsumptionTypeID = detail.TaxConsumptionTypeID;
							taDetail.TaxAuthorityDescription = detail.TaxAuthorityDescription;
							_lTA.Add(taDetail);

							// Now load up the invoice level exception if it isn't yet
							if (detail.InvoiceExceptionID != DG.DB.Utils.Basic.IDNull && detail.Taxable)
							{
								if (detail.InvoiceLimitException.ExceptionID != detail.InvoiceExceptionID)
								{
									detail.InvoiceLimitException.Load(detail.InvoiceExceptionID);
								}
							}
							taDetail.AuthorityInvoiceLimitException = detail.InvoiceLimitException;

							taDetail = null;

							// the array index into tax authority array
							lTADetail = i;
						}
						else
						{
							// update tax flags in table, add tax detail array index
							_lTA[lTADetail].TaxFlags |= detail.TaxFlags;
							_lTA[lTADetail].AuthorityDetailIndexes.Add(i);
						}

						// Now the exceptions
						if (detail.ItemUnitExceptionID != DG.DB.Utils.Basic.IDNull && detail.Taxable)
						{
							if (detail.ItemUnitException.ExceptionID != detail.ItemUnitExceptionID)
							{
								detail.ItemUnitException.Load(detail.ItemUnitExceptionID);
							}
						}

						if (detail.TaxFlagExceptionID != DG.DB.Utils.Basic.IDNull && detail.Taxable)
						{
							if (detail.TaxFlagException.ExceptionID != detail.TaxFlagExceptionID)
							{
								detail.TaxFlagException.Load(detail.TaxFlagExceptionID);
							}
						}

						// This also retrieves and completes part of the billing tax process by getting consolidted baisis.
						detail.ResetBasises();
					}
				}
			}

			detail = null;

			#endregion

		}
		else
		{
			#region Reset the Tax Basises and recalc without modifying the tax authority array.
			// Tax basis is set to zero, Flag is set, detail basis for taxing is reset to original basis
			for (int i = 0, loopTo6 = _oInvoice.TaxDetails.Count - 1; i <= loopTo6; i++)
			{
				detail = _oInvoice.TaxDetails[i];
				detail.ResetBasises();  // This also retrieves and completes part of the billing tax process by getting consolidted baisis.
				detail = null;
			}
			#endregion

		} // If Not _arrTAIsLoaded

		// Reset property of tax structure used by the results loop
		_strModule = TaxUtils.InvoiceModuleGet(_oInvoice);

		// With no module resolved, the total stays zero.
		if (_strModule != "")
			cTotalTax = CalcTaxForInvoice();
		#endregion


		return cTotalTax;
	} // CalcTax(objinvoice) 
	#endregion

	private DG.DB.currency CalcTaxForInvoice()
	{
		DG.DB.currency cTotalMiscTax = 0;
		bool bExceptionTaken = false;    // Flag to take exception on _lTA items
		string sInvoiceExceptionValues = string.Empty;
		DG.DB.currency cLocalTaxTotal = 0;
		DG.DB.currency cAuthorityTaxAmount = 0;
		string sDetailValues = string.Empty;
		bool bProcedure = false;
		TaxUtils.InvoiceBasisesGet(_oInvoice, _strModule, this);

		// the total tax has not been calculated so we calculate it
		_cTotalTax = CalcTaxForBasises();

		if (!(_cTotalTax == 0))
		{
			#region for exceptions

			for (int lAT = 0, loopTo = _lTA.Count - 1; lAT <= loopTo; lAT++)
			{
				// Append to the ToTaxDtls data structure for exceptions
				sDetailValues = "";
				// Reset -- used for exceptions for Invoice Tax limits
				bProcedure = false;
				bExceptionTaken = false;

				// Reset the invoice-level exception holder.
				cAuthorityTaxAmount = 0;

				// Sum the amounts of a tax authority array item, set for exceptions if needed.
				if (_lTA[lAT].InvoiceExceptionID != DG.DB.Utils.Basic.IDNull)
				{
					bProcedure = _lTA[lAT].AuthorityInvoiceLimitException.UsesProc;

					foreach (int lTAItem in _lTA[lAT].AuthorityDetailIndexes)
					{
						cAuthorityTaxAmount += _oInvoice.TaxDetails[lTAItem].Amount;
						if (bProcedure)
							sDetailValues += _oInvoice.TaxDetails[lTAItem].TaxFlags.ToString() + "," + _oInvoice.TaxDetails[lTAItem].CalcBasis.ToString() + "," + _oInvoice.TaxDetails[lTAItem].Rate.ToString() + "," + _oInvoice.TaxDetails[lTAItem].Amount.ToString() + ",";
					}

					// The cap is only looked at when the authority has some tax, which also keeps
					// AlterDetails from dividing by zero.
					if (cAuthorityTaxAmount != 0)
					{
						// Retrive calcualted tax for the given exceptional tax aurhority
						cLocalTaxTotal = _lTA[lAT].AuthorityInvoiceLimitException.CalcInvoiceTaxLimit(_strModule, cAuthorityTaxAmount, sDetailValues, ref bExceptionTaken);

						// If taken, modify the _oInvoice items for the tax authority
						if (bExceptionTaken)
							cAuthorityTaxAmount = AlterDetails(cLocalTaxTotal, cAuthorityTaxAmount, _lTA[lAT].TaxAuthorityID, _lTA[lAT].AuthorityDetailIndexes, _lTA[lAT].AuthorityInvoiceLimitException.ExceptionID);
					}
				} // Exception taking and summing
				else
				{
					// get  calculate totaltax from basis
					foreach (int lTAItem in _lTA[lAT].AuthorityDetailIndexes)
						cAuthorityTaxAmount += _oInvoice.TaxDetails[lTAItem].Amount;
				}

				cTotalMiscTax += cAuthorityTaxAmount;
			}
			#endregion
		} // not nothing

		// After caps, the total is the sum of the authority totals; details not linked to any
		// authority do not count here.
		if (!(_cTotalTax == cTotalMiscTax))
		{
			_cTotalTax = cTotalMiscTax;
		}

		if (_cTotalTax != 0)
		{
			FixRounding();
		}

		return _cTotalTax;
	} // CalcTaxForInvoice

	/// <summary>
	/// This method is, in essence, a complex exception case for how our calculation engine runs in CoSHDG.  
	/// Normally, tax is calculated at the lowest level of the individual tax authority item, e.g., the state's tax rate of x% on some certain basis.  In this exceptional case, we want
	/// to manipulate the tax detail entries for a given tax authority, amortizing the lower Tax adjustments into the taxed records first, adjusting only what is over the top of the clearly set limit.  
	/// </summary>
	/// <param name="cTotalTax">The exceptional tax amount</param>
	/// <param name="cOrigTotalTax">The total (uncapped) tax</param>
	/// <param name="AuthorityID">The tax authority id of this tax calculation</param>
	/// <param name="lstAuthorityDetailIndexes">The indexes of detail records that will need to be adjusted by this exception</param>
	/// <returns>The exceptioned tax value.</returns>
	/// <remarks></remarks>
	private DG.DB.currency AlterDetails(DG.DB.currency cTotalTax, DG.DB.currency cOrigTotalTax, int AuthorityID, List<int> lstAuthorityDetailIndexes, int lExceptionID)
	{
		// Double value of percent of the total which will be needed to correctly contain the '"low end" adjustment on the input value.
		double dPercent = 0;

		// This variable holds the new tax total
		DG.DB.currency cNewTaxTotal = 0;

		// These two variables are "check variables" used to track the rounded and unrounded taxed amounts
		DG.DB.currency cOrgTaxedAuth = 0;
		DG.DB.currency cOrgNontaxedAuth = 0;

		// These are variables used to create a rounding character in the data so that the sums work out correctly from sales applications
		int lRoundDetail = 0;
		DG.DB.currency cMostTax = 0;

		// Scale factor from the uncapped authority tax to the capped one, e.g. a cap of 50.00 on
		// 80.00 gives 0.625. The caller only reaches here when the uncapped amount is non-zero, so
		// this never divides by zero.
		dPercent = (double)cTotalTax / (double)cOrigTotalTax;
		foreach (int TaxDetailItem in lstAuthorityDetailIndexes)
		{
			if (_oInvoice.TaxDetails[TaxDetailItem].DetailType != (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX && _oInvoice.TaxDetails[TaxDetailItem].Taxable && _oInvoice.TaxDetails[TaxDetailItem].Amount != 0)
			{
				// count what the tax total should be after modifictions
				cNewTaxTotal += DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].Amount * dPercent));
				cOrgTaxedAuth += DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].Taxed * dPercent));
				// The unrounded taxed total is gathered before Taxed is overwritten below;
				// reordering these lines would compare the new rounded value with itself and lose
				// the rounding gap.
				cOrgNontaxedAuth += (DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].Taxed * dPercent); // Order important here.  Round value amsut be accounted for BEFORE actually altering the details.
				_oInvoice.TaxDetails[TaxDetailItem].Amount = DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].Amount * dPercent));
				_oInvoice.TaxDetails[TaxDetailItem].Taxed = DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].Taxed * dPercent));
				_oInvoice.TaxDetails[TaxDetailItem].NonTaxed = (DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].OrigBasis - (double)_oInvoice.TaxDetails[TaxDetailItem].Taxed);
				_oInvoice.TaxDetails[TaxDetailItem].NRAmount = (DG.DB.currency)((double)_oInvoice.TaxDetails[TaxDetailItem].NRAmount * dPercent);
				_oInvoice.TaxDetails[TaxDetailItem].InvoiceExceptionID = lExceptionID;

				if ((double)cMostTax < Math.Abs((double)_oInvoice.TaxDetails[TaxDetailItem].Amount))
				{
					cMostTax = (DG.DB.currency)Math.Abs((double)_oInvoice.TaxDetails[TaxDetailItem].Amount);
					lRoundDetail = TaxDetailItem;
				}

				if (_oInvoice.TaxDetails[TaxDetailItem].Distributions.Count > 0)
				{
					DG.DB.currency distribution_total = 0;
					for (int dist = 0, loopTo = _oInvoice.TaxDetails[TaxDetailItem].Distributions.Count - 1; dist <= loopTo; dist++)
					{
						DG.EA.BL.CoShTaxDetail distribution = _oInvoice.TaxDetails[TaxDetailItem].Distributions[dist];
						distribution.Amount = DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)distribution.Amount * dPercent));
						distribution.Taxed = DG.Utils.Numeric.RoundCurrency((DG.DB.currency)((double)distribution.Taxed * dPercent));
						distribution.NonTaxed = (DG.DB.currency)((double)distribution.OrigBasis - (double)distribution.Taxed);
						distribution_total += distribution.Amount;
						distribution = null;
					}

					// adjust rounding error into the selected field so the detail will subtotal to the right value
					if (_oInvoice.TaxDetails[TaxDetailItem].Amount != distribution_total)
					{
						// For adjusting amounts
						_oInvoice.TaxDetails[TaxDetailItem].Distributions[_oInvoice.TaxDetails[TaxDetailItem].DistributionIndexWithLargestAmount].Amount += (_oInvoice.TaxDetails[TaxDetailItem].Amount - distribution_total);
					}
				}
			}
		}

		if (cNewTaxTotal != cTotalTax)
		{
			// Each scaled amount is rounded separately, so their sum can miss the cap by a few
			// cents; the difference goes onto the detail with the largest scaled tax and its
			// largest distribution. Example: 0.625 × (10.01 + 10.01) gives 6.26 + 6.26 = 12.52
			// against a cap of 12.51, so −0.01 is added.
			_oInvoice.TaxDetails[lRoundDetail].Amount += (DG.DB.currency)((double)cTotalTax - (double)cNewTaxTotal);
			_oInvoice.TaxDetails[lRoundDetail].Taxed += (DG.DB.currency)((double)cOrgNontaxedAuth - (double)cOrgTaxedAuth);
			_oInvoice.TaxDetails[lRoundDetail].NonTaxed = (DG.DB.currency)((double)_oInvoice.TaxDetails[lRoundDetail].OrigBasis - (double)_oInvoice.TaxDetails[lRoundDetail].Taxed);

			for (int lDistribution = 0, loopTo1 = _oInvoice.TaxDetails[lRoundDetail].Distributions.Count - 1; lDistribution <= loopTo1; lDistribution++)
			{
				if (_oInvoice.TaxDetails[lRoundDetail].DistributionIndexWithLargestAmount == lDistribution)
				{
					var temp_lMostTax = _oInvoice.TaxDetails[lRoundDetail].Distributions[lDistribution];
					temp_lMostTax.Amount += (DG.DB.currency)((double)cTotalTax - (double)cNewTaxTotal);
					temp_lMostTax.Taxed += (DG.DB.currency)((double)cOrgNontaxedAuth - (double)cOrgTaxedAuth);
					temp_lMostTax.NonTaxed = (DG.DB.currency)((double)(temp_lMostTax.OrigBasis) - (double)(temp_lMostTax.Taxed));
					temp_lMostTax = null;
				}
			}
		}

		return cTotalTax;
	}

	private void FixRounding()
	{
		// attempted recalc before caching really didn't work.  We want the custom rounding to stay the same
		// still not much of a performance increase to test each function based on a bool reflectiong that no change had been made.

		if (DG.DB.Utils.Core.GetRegValueEZInt(DG.DB.Utils.Core.REG_SUBKEY_ENUM.USR_TAX_RECONCILE, "ReconcileAndAdjustTaxCalculations") == (int)DG.EA.BL.CoSHTaxCodeDetail.enReconciliationCode.OptionOff)
		{
			return;
		}

		//     CALC FINAL SAVED DETAIL RESULTS FOR ROUND-ADJUST

		var cReconcileAmount = (DG.DB.currency)0;

		var cRounded = (DG.DB.currency)0;
		var cCalcBasis = (DG.DB.currency)0;
		var cActualBasis = (DG.DB.currency)0;

		// These are used for non-consolidated multi tax transactions like those used in EU invoices.
		var cAdjustedCounter = (DG.DB.currency)0;
		var cRoundedCounter = (DG.DB.currency)0;

		var lRndMostTaxIndex = DG.Utils.Consts.INDEX_INVALID;
		var lAdjMostTaxIndex = DG.Utils.Consts.INDEX_INVALID;

		var cRndMostTax = (DG.DB.currency)0;
		var cTmpRndMostTax = default(DG.DB.currency);
		var cOrgTaxedTmp = (DG.DB.currency)0;
		var cOrgNonTaxed = (DG.DB.currency)0;
		var lTaxCodeID = 0;
		DG.EA.BL.CoShTaxDetail lstDtl = null;

		if (DG.EA.BL.CoDBUtilities.ClientRegistry.ReconcileAndAdjustTaxCalculations)
		// 'This setting is for reconciling tax up at the most detailed level possible.  This is neither the invoice header level,, nor the authority record.  It is the split taxdetail line that reflects rules of the invoice.
		{
			cReconcileAmount = 0;
			cRoundedCounter = 0;
			cTmpRndMostTax = 0;
			var taxDetailsCount = _oInvoice.TaxDetails.Count;

			for (int i = 0, loopTo = taxDetailsCount - 1; i <= loopTo; i++)
			{

				// for each detail, belonging to a tax authority which has already been collected (in CalcTax())
				lstDtl = _oInvoice.TaxDetails[i];
				lTaxCodeID = lstDtl.TaxCodeID;

				// There is' a tax* base record and it needs to be ignored for this function
				if (lstDtl.DetailType != (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX && lstDtl.Taxable)
				{
					cReconcileAmount += lstDtl.Amount;
					cRoundedCounter += lstDtl.NRAmount; // Had been rounded on this pass

					// remember the most amount that will round-out with reference to the info in the .adj field. [^^]Done here.  ID the "biggest value".
					if (Math.Abs(lstDtl.Amount) > (double)cRndMostTax || (lRndMostTaxIndex == DG.Utils.Consts.INDEX_INVALID && lstDtl.Amount == 0 && (double)lstDtl.Taxed > 0.0))
					{
						lRndMostTaxIndex = i;
						cRndMostTax = (DG.DB.currency)Math.Abs(lstDtl.Amount);
					}

					// Everything has been summered.  Catch here, adjust before passing back

					if (lTaxCodeID != GetNextTaxableDetailTypeTaxCodeID(i, taxDetailsCount))
					{
						// the big detail hasn't been located, so find the first one.
						if (lRndMostTaxIndex == DG.Utils.Consts.INDEX_INVALID)
						{
							lRndMostTaxIndex = 0;
						}

						// Rounding adjustment is handled here.  We can only handle it when moving from tax code group to the next.  Until then, we just have to hope we don't have a precision deficit.
						cRoundedCounter = DG.Utils.Numeric.RoundCurrency(cRoundedCounter);

						// Found at least two discrepancies.
						if (cReconcileAmount != cRoundedCounter)
						{
							// Do not allow more than a dollar of accounted precision
							if (Math.Abs(cReconcileAmount - cRoundedCounter) > 1)
							{
								throw new DG.Exceptions.InformationalException("Sales tax adjustment amount is too high.");
							}

							// The gap between the rounded sum of unrounded amounts and the sum of
							// rounded amounts goes onto the detail with the largest absolute tax,
							// and the same gap onto that detail's largest distribution, so detail
							// and distribution totals still agree. Example: three details at 0.333
							// each round to 0.33 apiece (0.99), while 0.999 rounds to 1.00, so
							// 0.01 is added to the largest.
							_oInvoice.TaxDetails[lRndMostTaxIndex].Amount += cRoundedCounter - cReconcileAmount;
							for (int dist = 0, loopTo1 = _oInvoice.TaxDetails[lRndMostTaxIndex].Distributions.Count - 1; dist <= loopTo1; dist++)
							{
								if (_oInvoice.TaxDetails[lRndMostTaxIndex].DistributionIndexWithLargestAmount == dist)
								{
									_oInvoice.TaxDetails[lRndMostTaxIndex].Distributions[dist].Amount += cRoundedCounter - cReconcileAmount;
								}
							}
							cReconcileAmount = cRoundedCounter;
						}

						cTmpRndMostTax += cReconcileAmount;
						cReconcileAmount = 0;
						cRoundedCounter = 0;
						lRndMostTaxIndex = DG.Utils.Consts.INDEX_INVALID;
						cRndMostTax = (DG.DB.currency)0;
					}
				}
			}

			// Final guard for the detail-level mode: the sum of the per-code reconciled amounts
			// may differ from the capped total by at most one currency unit, otherwise the
			// calculation is refused rather than silently absorbing a large gap.
			if (Math.Abs(_cTotalTax - cTmpRndMostTax) > 1)
			{
				throw new DG.Exceptions.InformationalException("Sales tax adjustment amount is too high.");
			}

			_cTotalTax = cTmpRndMostTax;
		}
		else
		{
			//This setting is for reconciling tax at the authority record level.
			// Tis is form where each "group" of tax details gets considered at the authority level, versus broken down dispersal across the detail items on the invoice.

			for (int Authority = 0, loopTo2 = _lTA.Count - 1; Authority <= loopTo2; Authority++)
			{
				// for each detail, belonging to a tax authority which has already been collected (in CalcTax())
				// loop the indexes passed with this tax authority
				// each detail index gets checked for taxable/nontaxable totals
				// then nontaxable totals get matched into the taxable percentages
				// this is because nex we will calculate what we will consider the "neel point adjustment"
				// and then apply that to the detail record with the largest dollar amount to (most likely) absorb it.
				// running tax calc engines seems to not truely understand which to adjust, and will adjust "tax base"
				// vs true tax flag locations like adjusted, adjusted tax at reduced rate, adjusted tax at standard rate
				// change the logic to always adjust to a taxable record, eighter in taxable or tax at standard type fields.

				cRounded = 0;
				cAdjustedCounter = 0;
				cCalcBasis = 0;
				cActualBasis = 0;
				cRndMostTax = 0;

				// This is to loop thry the detail indexes that have been passed into the tax auth
				// also detereming the one with the largest absolute value
				foreach (int AuthorityDetailItem in _lTA[Authority].AuthorityDetailIndexes)
				{
					// Collect totals of rounded amount that have been algo calced
					cRounded += _oInvoice.TaxDetails[AuthorityDetailItem].Amount;

					// collect nonrounded and then round to enesure the "are we lost?  algo" passess correctly and reliable
					// essentially this is to double-check the taxes calculated at the tax flag level match that of the invoice and details level
					// if we have matched to here it should be easy to accept the differential for adjustment
					cAdjustedCounter += _oInvoice.TaxDetails[AuthorityDetailItem].NRAmount;

					// lAdjMostTaxIndex is not reset per authority, so a later authority with only
					// zero amounts keeps the index from an earlier one.
					if (Math.Abs(_oInvoice.TaxDetails[AuthorityDetailItem].Amount) > (double)cRndMostTax || (lAdjMostTaxIndex == DG.Utils.Consts.INDEX_INVALID && _oInvoice.TaxDetails[AuthorityDetailItem].Amount == 0 && (double)_oInvoice.TaxDetails[AuthorityDetailItem].Taxed > 0.0))
					{
						lAdjMostTaxIndex = AuthorityDetailItem;
						cRndMostTax = (DG.DB.currency)Math.Abs(_oInvoice.TaxDetails[AuthorityDetailItem].Amount);
					}
				}

				// should probably never happen.
				if (lAdjMostTaxIndex == DG.Utils.Consts.INDEX_INVALID)
				{
					lAdjMostTaxIndex = 0;
				}

				// Adjust the individual tax flags to match the total tax from the collected algorithm from the invvoice down.
				// We now know the TA summed value to match where the Invoice should be capped.
				// Method A.  Pick one tax flag to adjust the total amount by the required value
				// By not using the nonrounded NRAmount, we absorb the precision error if possible and tolerable, else: program error.
				cRoundedCounter = DG.Utils.Numeric.RoundCurrency(cAdjustedCounter);
				// Authority-level mode: the rounded sum of the unrounded amounts is the target for
				// each authority, and the difference from the sum of rounded amounts goes to its
				// largest detail and to that detail's largest distribution.
				if (cRounded != cRoundedCounter)
				{
					_oInvoice.TaxDetails[lAdjMostTaxIndex].Amount += (cRoundedCounter - cRounded);

					for (int disti = 0, loopTo3 = _oInvoice.TaxDetails[lAdjMostTaxIndex].Distributions.Count - 1; disti <= loopTo3; disti++)
					{
						if (_oInvoice.TaxDetails[lAdjMostTaxIndex].DistributionIndexWithLargestAmount == disti)
						{
							_oInvoice.TaxDetails[lAdjMostTaxIndex].Distributions[disti].Amount += (cRoundedCounter - cRounded);
							break;
						}
					} // dist
					cRounded = cRoundedCounter;
				}
				cReconcileAmount += cRounded;
			} // Authority
			// In this mode the invoice total becomes the sum of the reconciled authority totals.
			_cTotalTax = cReconcileAmount;
		}

		//     .authority level
		// Now a "and-adjust" for the real tax detail records.
		for (int Authority = 0, loopTo4 = _lTA.Count - 1; Authority <= loopTo4; Authority++)
		{
			cCalcBasis = 0;
			cActualBasis = 0;
			cOrgTaxedTmp = 0;
			cOrgNonTaxed = 0;
			cRndMostTax = 0;

			lRndMostTaxIndex = DG.Utils.Consts.INDEX_INVALID;

			foreach (int AuthorityDetailItem in _lTA[Authority].AuthorityDetailIndexes)
			{
				lstDtl = _oInvoice.TaxDetails[AuthorityDetailItem];

				// Only details that will be saved take part, so the adjustment never lands on a
				// detail that is dropped.
				if (lstDtl.SaveMe)
				{
					// if this amount is zero, and there isn't a "significant theree other thing, we'll go with the least amount....shouldn't ever be the case
					if (Math.Abs(lstDtl.Taxed) > (double)cRndMostTax || (lRndMostTaxIndex == DG.Utils.Consts.INDEX_INVALID && lstDtl.Taxed > 0.0))
					{
						lRndMostTaxIndex = AuthorityDetailItem;
						cRndMostTax = (DG.DB.currency)Math.Abs(lstDtl.Taxed);
					}

					// Mini avg rates
					cOrgTaxedTmp += _oInvoice.TaxDetails[AuthorityDetailItem].Taxed;
					cOrgNonTaxed += DG.Utils.Numeric.RoundCurrency(_oInvoice.TaxDetails[AuthorityDetailItem].OrigBasis) - _oInvoice.TaxDetails[AuthorityDetailItem].Taxed;
					cCalcBasis += _oInvoice.TaxDetails[AuthorityDetailItem].CalcBasis;
					cActualBasis += _oInvoice.TaxDetails[AuthorityDetailItem].OrigBasis - _oInvoice.TaxDetails[AuthorityDetailItem].CalcBasis;
				}
			}

			cCalcBasis = DG.Utils.Numeric.RoundCurrency(cCalcBasis);
			cActualBasis = DG.Utils.Numeric.RoundCurrency(cActualBasis);

			var checked_cCalcAdj = (cOrgTaxedTmp + cOrgNonTaxed);
			var checked_cRndAdj = (cCalcBasis + cActualBasis);

			// Taxed plus non-taxed, built from rounded parts, must equal the rounded calculated
			// basis plus the rounded remainder; any difference over one unit is refused, smaller
			// ones are absorbed.
			if (checked_cCalcAdj != checked_cRndAdj)
			{
				if (Math.Abs(checked_cCalcAdj - checked_cRndAdj) > 1)
				{
					throw new DG.Exceptions.InformationalException("Sales tax adjustment amount is too high.");
				}

				// Rounding of the basis lands in Taxed when the chosen detail has a positive taxed
				// amount, otherwise in NonTaxed, so a non-taxed-only detail never gets a taxed
				// basis.
				if (_oInvoice.TaxDetails[lRndMostTaxIndex].Taxed > 0)
				{
					_oInvoice.TaxDetails[lRndMostTaxIndex].Taxed += checked_cRndAdj - checked_cCalcAdj;
				}
				else
				{
					_oInvoice.TaxDetails[lRndMostTaxIndex].NonTaxed += checked_cRndAdj - checked_cCalcAdj;
				}

				// now adjust the distribution amounts most likely to be effected with a rounding adjument
				var cTmpDSTaxed = (DG.DB.currency)0;
				var lTmpDSTaxed = DG.Utils.Consts.INDEX_INVALID;

				for (int disti = 0, loopTo5 = _oInvoice.TaxDetails[lRndMostTaxIndex].Distributions.Count - 1; disti <= loopTo5; disti++)
				{
					var dDist = _oInvoice.TaxDetails[lRndMostTaxIndex].Distributions[disti];

					// The check on lRndMostTaxIndex being INDEX_INVALID never holds here because
					// it is already used as an index, so only a larger absolute Taxed picks a
					// distribution.
					if (Math.Abs(dDist.Taxed) > (double)cTmpDSTaxed || (lRndMostTaxIndex == DG.Utils.Consts.INDEX_INVALID && dDist.Taxed > 0.0))
					{
						lTmpDSTaxed = disti;
						cTmpDSTaxed = (DG.DB.currency)Math.Abs(dDist.Taxed);
					}
				}

				if (lTmpDSTaxed != DG.Utils.Consts.INDEX_INVALID)
				{
					if (_oInvoice.TaxDetails[lRndMostTaxIndex].Distributions[lTmpDSTaxed].Taxed > 0)
					{
						_oInvoice.TaxDetails[lRndMostTaxIndex].Distributions[lTmpDSTaxed].Taxed += checked_cRndAdj - checked_cCalcAdj;
					}
					else
					{
						_oInvoice.TaxDetails[lRndMostTaxIndex].Distributions[lTmpDSTaxed].NonTaxed += checked_cRndAdj - checked_cCalcAdj;
					}
				}
			}
		}
	}

	private int GetNextTaxableDetailTypeTaxCodeID(int iCurrentIndex, int lTaxDetailsCount)
	{
		int iTaxCodeID = DG.DB.Utils.Basic.IDNull;

		// Only taxable, non-NONTAX details are considered as the "next" one, matching the filter
		// of the caller's loop.
		for (int i = iCurrentIndex + 1, loopTo = _oInvoice.TaxDetails.Count - 1; i <= loopTo; i++)
		{
			if (_oInvoice.TaxDetails[i].DetailType != (int)DG.EA.BL.CoShTaxDetail.enumDetailType.NONTAX && _oInvoice.TaxDetails[i].Taxable)
			{
				// we found the next taxable location.
				iTaxCodeID = _oInvoice.TaxDetails[i].TaxCodeID;
				break;
			}
		}

		return iTaxCodeID;
	}

	#region IBasisHandler implementation
	/// <summary>
	/// These methods come from the tax basis engine in calctaxbasis.cs
	/// </summary>
	/// <param name="line"></param>
	/// <remarks></remarks>
	public void AddBasisLine(DORRORELTaxableLine line)
	{
		GetItemUnitBasis(line.TaxFlagID, line.TaxFlag, line.LineQuantity, line.LineUnitAmount, line.TaxCodeID, line.BranchID, line.DivisionID, line.BalanceSheetGroupID, line.IsTaxable, line.TaxExemptCodeID);
	}

	public void HandleFlagNonTaxableAdjustment(DORRORELTaxableLine line)
	{
	}

	public bool NeedDetailDestinationAddress
	{
		get
		{
			return false;
		}
	}
	public bool NeedDetailSourceAddress
	{
		get
		{
			return false;
		}
	}
	/// <summary>
	/// Exception flags are replaced by their base flag, so lines are grouped under the flag the
	/// detail was set up with.
	/// </summary>
	public int GetEffectiveTaxFlagID(int iLineTaxFlagID)
	{
		var tax_flag = DG.EA.BL.CoDBUtilities.ClientRegistry.TaxFlagsCache.GetTaxFlagByID(iLineTaxFlagID);
		if (tax_flag.FlagType == DG.EA.BL.CoSHTaxFlag.enFlagType.Exception)
		{
			return tax_flag.BaseFlagID;
		}

		return iLineTaxFlagID;
	}
	public int GetEffectiveTaxCodeID(int iTaxCodeID)
	{
		return iTaxCodeID;
	}
	public int GetSCBillingAggregationLocation(int iDistributionLocationID)
	{

		return 0;
	}
	#endregion

	#endregion

	#region ITaxEngine interface
	public DG.Utils.LBI.ITaxEngineProperties Properties
	{
		get
		{
			// A copy is returned so callers cannot alter the engine's settings without going
			// through PropertiesSave.
			return _properties.Clone();
		}
	}

	public void CommitTax(object oInvoice, bool bRollback)
	{
	}

	public void CommitTax(object objSCARInvoice, string sTaxTempTransRefNumber, string sTaxCompanyCode, object cTaxTotalAmount, object cTaxTotalTax)
	{
	}

	public void CancelTax(string CompanyCode, string sTempTransNumber)
	{
	}

	public string TaxCompanyCode(object objInvoice)
	{
		return "";
	}

	public string OnVerb(string key, object args)
	{
		return null;
	}

	public string[] Verbs
	{
		get
		{
			return new string[0];
		}
	}

	public bool TaxCalcDelayed
	{
		get
		{
			return false;
		}
	}

	public bool TaxResultsShow
	{
		get
		{
			return false;
		}
	}
	public void SetInfoOnly(bool bInfoOnly)
	{
	}
	public int TaxCodeID
	{
		get
		{
			throw new DG.Exceptions.AssertionFailedException("This tax engine does not operate via a single tax code.");
		}
	}
	#endregion

	public class DORRORELProperties : DG.Utils.LBI.TaxEnginePropertiesBase
	{
		private bool _Enabled;

		public DORRORELProperties Clone()
		{
			// A shallow copy is enough because the only state is a bool.
			return (DORRORELProperties)MemberwiseClone();
		}

		public bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				_Enabled = value;
			}
		}

		public override object GetValue(string sName)
		{
			if (sName == "Enabled")
				return Enabled;
			return null;
		}

		public override void SetValue(string sName, object value)
		{
			if (sName == "Enabled")
				Enabled = (bool)value;
		}
	}

	private struct TaxLineStateGroup
	{
		public int TaxCodeID;
		public bool Taxable;
		public int TaxExemptID;
	}
}
#endregion
