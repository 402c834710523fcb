/*
 * Translates between the DORROREL tax model and the Exactor service types, and sends the requests.
 * A caller builds a taxRequest with MapOntoInvoiceRequest, MapOntoCommitRequest or
 * MapOntoDeleteRequest, and Service adds the merchant and user IDs and sends it. The reply is
 * checked with ContainsError, then unwrapped by MapOntoTaxResult or GetResponseFromEnvelope, which
 * both read only the first item. Outgoing line items carry the id "_" plus LineNumber, and that id
 * comes back as the detail's LineNumber. Sale and commit dates are adjusted against the current
 * clock before they are sent.
 */
using System.Collections.Generic;

#region Exactor Usings

using cyriVan.Exactor.Tax;
using static quateMex.TaxUtils;
using System;
using System.Linq;
using EAExtensionMethods;
using quateMex;
using DG.DB;
using DG.Utils.LBI;

#endregion

namespace quateMex
{
    /// <summary>
    ///     ExactorTaxMapper represents a set of methods mapping
    ///     data from a DORROREL representation to Exactor and back.
    /// </summary>
    public class ExactorTaxMapper : ITaxEngineMapper
    {
        /// <summary>
        /// Treats the reply as failed unless it is a taxResponse whose first item is an
        /// InvoiceResponseType. Later items are not inspected.
        /// </summary>
        public bool ContainsError(object o)
        {
            var e = o as taxResponse;
            return e == null
                   || e.Items == null
                   || e.Items.Count() < 1
                   || e.Items[0] == null
                   || (e.Items[0] as InvoiceResponseType) == null;
        }

        /// <summary>
        /// A null address maps to null; IsValidForTaxCalc as shown always returns true.
        /// StreetAddressSplit pads to five entries, so ss[0] and ss[1] always exist, and only the
        /// first two street lines are sent. Each value passes through TakeNoMoreThan with that
        /// field's limit.
        /// </summary>
        public object MapTaxableAddress(DORRORELTaxableAddress a)
        {
            if (a == null || !a.IsValidForTaxCalc()) return null;

            var ss = a.StreetAddressSplit();
            var o = new AddressType()
            {
                FullName = a.Name
                ,
                City = a.City
                .TakeNoMoreThan(50)
                ,
                Country = a.Country
                .TakeNoMoreThan(50)
                ,
                PostalCode = a.Zip
                .TakeNoMoreThan(16)
                ,
                StateOrProvince = a.Region
                .TakeNoMoreThan(50)
                ,
                Street1 = ss[0]
                .TakeNoMoreThan(255)
                ,
                Street2 = ss[1]
                .TakeNoMoreThan(255)
                ,
            };
            return o;
        }

        /// <summary>
        /// The id is "_" plus LineNumber, so line "3" becomes "_3". GrossAmount comes from
        /// LineAmount, which is unit amount times quantity: 2.50 × 4 gives 10.00. BillTo is left
        /// null on every line.
        /// </summary>
        public object MapTaxableLine(DORRORELTaxableLine l)
        {
            return new InvoiceRequestTypeLineItem()
                       {
                           id = "_" + l.LineNumber,
            BillTo = null,
            Description = l.Description.TakeNoMoreThan(300),
            GrossAmount = currency.ToDecimal(l.LineAmount),
            Quantity = (decimal)l.LineQuantity,
            QuantitySpecified = true,
            ShipFrom = (AddressType)MapTaxableAddress(l.ShipFrom),
            ShipTo = (AddressType)MapTaxableAddress(l.ShipTo),
            TaxDirection = TaxDirectionType.Forward,
            TaxDirectionSpecified = true,
            SKU = l.TaxFlagName ,
                       };
        }

        /// <summary>
        /// A voided transaction is dated by its original transaction date rather than its own.
        /// Currency is fixed to USD and the class to Sales. The customer number is sent as
        /// ExemptionId, and each line is mapped in list order.
        /// </summary>
        public object MapTaxables(DORRORELTaxables ts)
        {
            return new InvoiceRequestType()
                       {
                           CurrencyCode = CurrencyCodeType.USD,
                           CurrencyCodeSpecified = true,
                           ExemptionId = ts.BillToCustomerNumber
                                                               .TakeNoMoreThan(12),
                           PurchaseOrderNumber = "",
                           SaleDate = EnsureSalesDate(ts.IsVoid
                                                                  ? ts.
                                        VoidTransDateOrig
                                                                  : ts.TransDate),
                           TaxClass = TaxClassType.Sales,
                           TaxClassSpecified = true,
                           TaxDirection = TaxDirectionType.Forward,
                           TaxDirectionSpecified = true,
                           BillTo = (AddressType)MapTaxableAddress(ts.BillToAddress),
                           ShipFrom = (AddressType)MapTaxableAddress(ts.ShipFromAddress),
                           ShipTo = (AddressType)MapTaxableAddress(ts.ShipToAddress),
                           LineItem = ts.Lines
                                          .Select(l => 
                                              (InvoiceRequestTypeLineItem)MapTaxableLine(l))
                                          .ToArray()
                       };
        }

        /// <summary>
        /// Keys response lines by their id. Dictionary.Add throws ArgumentException if two lines
        /// share an id, and o must be an InvoiceResponseType.
        /// </summary>
        public Dictionary<string, object> InvoiceLineMap(object o)
        {
            var itr = o as InvoiceResponseType;
            var d = new Dictionary<string, object>(
                itr.LineItem
                   .Count());

            foreach (var l in itr.LineItem)
            {
                d.Add(l.id, l);
            }

            return d;
        }

        /// <summary>
        /// Tax and TaxCalculated both take the line's total tax, and Taxable takes its gross
        /// amount. JurisCode is a fixed label, so all tax appears as one jurisdiction per line.
        /// </summary>
        public DORRORELTaxDetail MapOntoTaxDetail(object o)
        {
            var l = o as InvoiceResponseTypeLineItem;

            return new DORRORELTaxDetail()
                       {
                           LineNumber = l.id,
                           Tax = l.TotalTaxAmount,
                           TaxCalculated = l.TotalTaxAmount,
                           Taxable = l.GrossAmount,
                           JurisCode = "Exactor",                        
                       };
        }

        /// <summary>
        /// Assumes ContainsError returned false for o, because it reads Items[0] as an
        /// InvoiceResponseType without checks.
        /// </summary>
        public DORRORELTaxResult MapOntoTaxResult(object o)
        {
            var r = (o as taxResponse).Items[0] as InvoiceResponseType;
        
            return new DORRORELTaxResult()
                       {
                           TotalAmount = (currency)r.GrossAmount,
                           TotalTaxCalculated = r.TotalTaxAmount,
                           TaxDetails = r.LineItem
                                             .Select(l => MapOntoTaxDetail(l))
                                             .ToList(),
                           TransactionID = r.TransactionId
                       };
        }

        /// <summary>
        /// The reverse mapping uses tighter limits than MapTaxableAddress: city 32, country and
        /// region 16, street 64. Street1 and Street2 are rejoined with CRLF and blank lines
        /// dropped.
        /// </summary>
        public DORRORELTaxableAddress MapOntoTaxableAddress(object o)
        {
            var r = o as AddressType;
            var a = new DORRORELTaxableAddress()
                        {
                            City = r.City
                                               .TakeNoMoreThan(32),
                            Country = r.Country
                                                  .TakeNoMoreThan(16),
                            Region = r.StateOrProvince
                                                  .TakeNoMoreThan(16),
                            Zip = r.PostalCode
                                               .TakeNoMoreThan(16),
                            Address = AddressUtil.StreetAddressCombine(new List<string>(){r.Street1, r.Street2})
        .TakeNoMoreThan(64),
                        };
            return a;
        }

        public object Delete(object o)
        {
            return null;
        }

        public object Invoice(object o)
        {
            return null;
        }

        public object Post(object o)
        {
            return null;
        }

        public object Refund(object o)
        {
            return null;
        }

        /// <summary>
        /// Unwraps the same first item that MapOntoTaxResult reads.
        /// </summary>
        public object GetResponseFromEnvelope(object o)
        {
            return (o as taxResponse).Items[0] as InvoiceResponseType;
        }

        /// <summary>
        /// Refers back to an earlier calculation by its transaction ID, capped at 36 characters.
        /// The invoice number is capped at 32, and the commit date is normalised by
        /// EnsureCommitDate.
        /// </summary>
        public object MapOntoCommitRequest(
            string exactorCalcuationRequestID,
            string invoiceNumber,
            DateTime transactionDate)
        {
            var r = new taxRequest();

            r.Items = new object[]
                          {
                              new CommitRequestType()
                                  {
                                      CommitDate = EnsureCommitDate(transactionDate),
                                      PriorTransactionId =
                                          exactorCalcuationRequestID
                                                                        .TakeNoMoreThan(36),
                                      InvoiceNumber = invoiceNumber
                                                                        .TakeNoMoreThan(32),
                                  }
                          };

            return r;
        }

        /// <summary>
        /// Only the prior transaction ID is sent, with no length limit applied.
        /// </summary>
        public object MapOntoDeleteRequest(
            string exactorCalculationRequestID)
        {
            var r = new taxRequest();

            r.Items = new object[]
                          {
                              new DeleteRequestType()
                                  {
                                      PriorTransactionId =
                                          exactorCalculationRequestID
                                  }
                          };

            return r;
        }

        public object MapOntoInvoiceRequest(DORRORELTaxables ts)
        {
            var r = new taxRequest();

            r.Items = new object[] {
                MapTaxables(ts) as InvoiceRequestType
            };

            return r;
        }

        /// <summary>
        /// o must be a taxRequest built by one of the MapOnto methods. MerchantID and UserID are
        /// read from the engine properties on every call, and process sends the request.
        /// </summary>
        public object Service(TaxEnginePropertiesBase ps, object o)
        {
            (o as taxRequest).MerchantId = ps.GetStringValue("MerchantID");
            (o as taxRequest).UserId = ps.GetStringValue("UserID");
            return new ExactorTaxClient().process(o as taxRequest);
        }

        private DateTime EnsureCommitDate(DateTime transactDate)
            { return EnsureCommitDate(transactDate, DateTime.Now); }

        /// <summary>
        /// Keeps the date if it is today or later, or in now's month. A previous-month date is also
        /// kept during the first five days of the month, so on the 4th a late-previous-month date
        /// stays, and on the 6th it becomes now. Anything older is replaced by now.
        /// </summary>
        private DateTime EnsureCommitDate(DateTime commitDate, DateTime now)
        {
            if (commitDate.Date >= now.Date
                || now.AreSameMonth(commitDate))
            {
                return commitDate;
            }

            if (IsPreviousMonthCommitable(now)
                && commitDate.IsMonthPreviousTo(now))
            {
                return commitDate;
            }

            return now;
        }

        /// <summary>
        /// A sale date more than five years before now is replaced by the current time. Newer and
        /// future dates pass through unchanged.
        /// </summary>
        private DateTime EnsureSalesDate(DateTime salesDate)
        {
            if (DateTime.Now.AddYears(-5) > salesDate)
            {
                return DateTime.Now;
            }

            return salesDate;
        }

        /// <summary>
        /// True for days 1 to 5 of the month, the window in which EnsureCommitDate still accepts
        /// previous-month dates.
        /// </summary>
        private bool IsPreviousMonthCommitable(DateTime m)
        {
            return m.Day <= 5;
        }
    }
}
