using System;
using DG.DB;
using static DG.Common.Diagnostics;
using DG.Utils.LBI;
using System.Collections.Generic;
using Avalara.AvaTax.Adapter;
using Avalara.AvaTax.Adapter.AddressService;
using Avalara.AvaTax.Adapter.TaxService;

namespace quateMex {

    /// <summary>
    /// Collection of methods to represent tax calculation properties to Avalara.
    /// </summary>
    ///
    public class AvalaraTaxEngine : TaxUtils.ITaxEngineMapper {

        /// <summary>
        /// Permitted customer usage types; ExemptCodeToUsageType replaces any looked-up code not in
        /// this list with "L".
        /// </summary>
        private static List<String> AVAUsageTypes = new List<string> { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "N", "P", "Q", "R" };

        #region ITaxEngineMapper

        /// <summary>
        /// Avalara results are never treated as errors here; always returns false.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public bool ContainsError( Object o ) {
            return false;
        }

        /// <summary>
        /// Create an Address that correctly rep's A.
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        public Object MapTaxableAddress( DORRORELTaxableAddress a ) {
            Address taxEngineAddress = new Address() {
                City = a.City,
                Region = a.Region,
                PostalCode = a.Zip,
                Country = a.Country
            };
            // StreetAddressSplit must return at least three entries, because indexes 0 to 2 are
            // read; a shorter list throws ArgumentOutOfRangeException.
            List<String> l = a.StreetAddressSplit();
            taxEngineAddress.Line1 = l[0]; taxEngineAddress.Line2 = l[1]; taxEngineAddress.Line3 = l[2];
            return taxEngineAddress;
        }

        /// <summary>
        /// Create a Line object that correctly reps L.
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public Object MapTaxableLine( DORRORELTaxableLine l ) {
            // Qty is always non-negative because of Math.Abs, so a negative line quantity is sent
            // as its magnitude. RevAcct is always sent empty.
            Line avaTaxLine = new Line() {
                CustomerUsageType = l.AvaTaxUsageType,
                Description = l.Description,
                Discounted = l.IsDiscounted,
                ExemptionNo = l.CustomerTaxExemptionNo,
                ItemCode = l.LineItemCode,
                No = l.LineNumber,
                RevAcct = "",
                TaxCode = l.AvaTaxCategory,
                Amount = currency.ToDecimal( l.LineAmount ),
                Qty = Math.Abs( l.LineQuantity )
            };
            // Ship-from and ship-to are optional; a null leaves that address unset on the line
            // rather than sending an empty one.
            if ( l.ShipFrom != null ) { avaTaxLine.OriginAddress = (Address)MapTaxableAddress( l.ShipFrom ); }
            if ( l.ShipTo != null ) { avaTaxLine.DestinationAddress = (Address)MapTaxableAddress( l.ShipTo ); }
            return avaTaxLine;
        }

        /// <summary>
        /// Not implemented for Avalara; returns null.
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public Object MapTaxables( DORRORELTaxables ts ) {
            return null;
        }

        /// <summary>
        /// Map o (from a Tax Engine) onto a DG Tax Result.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public DORRORELTaxResult MapOntoTaxResult( Object o ) {
            // o must be a GetTaxResult. Any other type makes the "as" cast yield null, and the
            // property reads below then throw NullReferenceException.
            GetTaxResult avaRes = o as GetTaxResult;
            DORRORELTaxResult dgRes = new DORRORELTaxResult() {
                TotalAmount = currency.ConvertTo( avaRes.TotalAmount ),
                TotalTaxCalculated = avaRes.TotalTaxCalculated
            };
            // Each tax line's details are mapped, tagged with that line's tax code and added to
            // the result.
            foreach ( TaxLine tl in avaRes.TaxLines ) {
                foreach ( TaxDetail td in tl.TaxDetails ) {
                    DORRORELTaxDetail d = MapOntoTaxDetail( td );
                    d.TaxCode = tl.TaxCode;
                    dgRes.TaxDetails.Add( d );
                }
            }
            return dgRes;
        }

        /// <summary>
        /// Map o onto a DG Tax Detail
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public DORRORELTaxDetail MapOntoTaxDetail( Object o ) {
            // o must be a TaxDetail, or the reads below throw. JurisType and TaxType are enums and
            // are passed on as their names.
            TaxDetail detail = o as TaxDetail;
            return new DORRORELTaxDetail() {
                Country = detail.Country, JurisCode = detail.JurisCode, JurisName = detail.JurisName, JurisType = detail.JurisType.ToString(),
                Region = detail.Region, StateAssignedNo = detail.StateAssignedNo, TaxAuthorityType = detail.TaxAuthorityType, 
                TaxGroup = detail.TaxGroup, TaxName = detail.TaxName, TaxType = detail.TaxType.ToString(), Rate = detail.Rate, RateType = detail.RateType
            };
        }

        /// <summary>
        /// Returns an empty DG Taxable Address; o is not read.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public DORRORELTaxableAddress MapOntoTaxableAddress( Object o ) {
            return new DORRORELTaxableAddress();
        }

        #region Not Used

        /// <summary>
        /// Request to Create a Deletion Reqeust for the Tax Engine -- NOT USED
        /// Left empty rather than removed from interface, so in case we ever need to delete, pretty easy place to add it.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object Delete( Object o ) {
            return null;
        }

        /// <summary>
        /// Request to Create an Invoice Request for the Tax Engine -- NOT USED
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object Invoice( Object o ) {
            return null;
        }

        /// <summary>
        /// Request to Create a Post Request for the Tax Engine -- NOT USED
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object Post( Object o ) {
            return null;
        }

        /// <summary>
        /// Request to Create a Refund Request for the Tax Engine -- NOT USED
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object Refund( Object o ) {
            return null;
        }

        #endregion

        #endregion

        #region ITaxEngineMapper Stubs

        /// <summary>
        /// Commit request stub; not implemented for Avalara, returns null.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public Object MapOntoCommitRequest( String s, String invoiceNumber, DateTime commitDate ) {
            return null;
        }

        /// <summary>
        /// Delete request stub; not implemented for Avalara, returns null.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public Object MapOntoDeleteRequest( String s ) {
            return null;
        }

        /// <summary>
        /// Invoice request stub; not implemented for Avalara, returns null.
        /// </summary>
        /// <param name="ts"></param>
        /// <returns></returns>
        public Object MapOntoInvoiceRequest( DORRORELTaxables ts ) {
            return null;
        }

        /// <summary>
        /// Invoice line map stub; not implemented for Avalara, returns null.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Dictionary<String, Object> InvoiceLineMap( Object o ) {
            return null;
        }

        /// <summary>
        /// Service call stub; not implemented for Avalara, returns null.
        /// </summary>
        /// <param name="ps"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object Service( TaxEnginePropertiesBase ps, Object o ) {
            return null;
        }

        /// <summary>
        /// Envelope response extraction stub; not implemented for Avalara, returns null.
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public Object GetResponseFromEnvelope( Object o ) {
            return null;
        }

        #endregion

        #region Private/protected Methods

        /// <summary>
        /// Helper function to take a TaxExemptCodeID and return the mapped value from SHTaxExemptCodes
        /// </summary>
        /// <param name="iTaxExemptCodeID"></param>
        /// <returns></returns>
        private string ExemptCodeToUsageType( int iTaxExemptCodeID, bool IsTaxExempt ) {
            // The result stays empty only when there is no exempt code ID and the customer is not
            // tax-exempt.
            string strTaxExemptCode = "";

            // look up the tax exempt code by its ID
            if ( iTaxExemptCodeID > 0 ) {
                // The lookup runs only for a positive ID; zero or a negative ID counts as "no
                // code".
                SQLString sql1 = new SQLString();
                sql1.Append( "SELECT TaxExemptCode FROM SHTaxExemptCodes WHERE TaxExemptCodeID=[@ID]" );
                sql1.addInt( "@ID", iTaxExemptCodeID );
                Results rs;
                // If the query fails, strTaxExemptCode stays empty. Empty is not in AVAUsageTypes,
                // so it falls through to the warning and "L" below.
                if ( Connection.ExecuteSQLStringWithRs( sql1, out rs ) ) {
                    strTaxExemptCode = rs.FieldValueString( "TaxExemptCode" ).Trim();
                }
                // The results are closed whether or not the query succeeded.
                Connection.CloseResults( rs );
                // This check also catches a code padded with spaces in the table, because the
                // value was trimmed above.
                if ( !AVAUsageTypes.Contains( strTaxExemptCode ) ) { // TaxExemptCode retrieved is not a permitted avalara usage, warn, and set it to "L" for Supplies
                    EventLog.ActivityLogEntry(
                        System.Diagnostics.EventLogEntryType.Warning,
                        "Avalara integration trace log entry",
                        String.Format( "Avalara integration warning:  TaxExemptCode '{0}' did not map to Avalara Customer Usage Types, pushing 'L' to Avalara instead.", strTaxExemptCode ) );
                    strTaxExemptCode = "L";
                }

            } else {
                // no tax exempt code used, but is he tax-exempt? default to "L" for "Supplies"
                if ( IsTaxExempt ) {
                    // An exempt customer with no code still gets a usage type, so the exemption is
                    // not lost.
                    strTaxExemptCode = "L";
                }
            }
            return strTaxExemptCode;
        }

        #endregion
    }
}
