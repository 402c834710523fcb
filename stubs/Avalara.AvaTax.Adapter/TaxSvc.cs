// Stand-in for the Avalara AvaTax SOAP adapter (Avalara.AvaTax.Adapter), which is not served.
// Used by quateMex (cyriVan.AvaTaxEngine, quateMex.AvalaraTaxEngine), its tests and the
// example. It calls no server: GetTax taxes each line at the Rate its caller has set (exempt lines
// at none), keeps invoices in this process so PostTax and CancelTax can find them by document
// code, and answers an unknown document with an error. Ping refuses a missing account or licence.
// Only the members the engines use.
using System;
using System.Collections.Generic;
using Avalara.AvaTax.Adapter.AddressService;

namespace Avalara.AvaTax.Adapter
{
    public enum SeverityLevel { Success, Warning, Error, Exception }

    public class Message
    {
        public string Name { get; set; }
        public string Summary { get; set; }
    }

    public abstract class BaseResult
    {
        public SeverityLevel ResultCode { get; set; }
        public List<Message> Messages { get; } = new List<Message>();
    }
}

namespace Avalara.AvaTax.Adapter.AddressService
{
    public class Address
    {
        public string Line1 { get; set; }
        public string Line2 { get; set; }
        public string Line3 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
    }
}

namespace Avalara.AvaTax.Adapter.TaxService
{
    public enum DocumentType { SalesOrder, SalesInvoice }
    public enum CancelCode { DocDeleted }
    public enum DetailLevel { Summary, Tax }
    public enum TaxOverrideType { None, TaxDate }
    public enum JurisdictionType { Country, State, County, City, Special }
    public enum TaxType { Sales, Use }

    public class TaxOverride
    {
        public TaxOverrideType TaxOverrideType { get; set; }
        public DateTime TaxDate { get; set; }
        public string Reason { get; set; }
    }

    public class Line
    {
        public string No { get; set; }
        public string ItemCode { get; set; }
        public string Description { get; set; }
        public double Qty { get; set; }
        public decimal Amount { get; set; }
        public bool Discounted { get; set; }
        public string Ref1 { get; set; }
        public string Ref2 { get; set; }
        public string RevAcct { get; set; }
        public string TaxCode { get; set; }
        public string CustomerUsageType { get; set; }
        public string ExemptionNo { get; set; }
        public Address OriginAddress { get; set; }
        public Address DestinationAddress { get; set; }
    }

    public class GetTaxRequest
    {
        public string CompanyCode { get; set; }
        public DocumentType DocType { get; set; }
        public string DocCode { get; set; }
        public DateTime DocDate { get; set; }
        public string CustomerCode { get; set; }
        public string SalespersonCode { get; set; }
        public string LocationCode { get; set; }
        public string CurrencyCode { get; set; }
        public decimal Discount { get; set; }
        public DetailLevel DetailLevel { get; set; }
        public Address OriginAddress { get; set; }
        public Address DestinationAddress { get; set; }
        public TaxOverride TaxOverride { get; } = new TaxOverride();
        public List<Line> Lines { get; } = new List<Line>();
    }

    public class TaxDetail
    {
        public string Country { get; set; }
        public string Region { get; set; }
        public string JurisCode { get; set; }
        public string JurisName { get; set; }
        public JurisdictionType JurisType { get; set; }
        public string StateAssignedNo { get; set; }
        public int TaxAuthorityType { get; set; }
        public string TaxGroup { get; set; }
        public string TaxName { get; set; }
        public TaxType TaxType { get; set; }
        public double Rate { get; set; }
        public string RateType { get; set; }
        public decimal Taxable { get; set; }
        public decimal Exemption { get; set; }
        public decimal Tax { get; set; }
        public decimal TaxCalculated { get; set; }
    }

    public class TaxLine
    {
        public string No { get; set; }
        public string TaxCode { get; set; }
        public List<TaxDetail> TaxDetails { get; } = new List<TaxDetail>();
    }

    public class GetTaxResult : BaseResult
    {
        public string DocCode { get; set; }
        public DateTime DocDate { get; set; }
        public DateTime TaxDate { get; set; }
        public DateTime Timestamp { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalDiscount { get; set; }
        public decimal TotalExemption { get; set; }
        public decimal TotalTaxable { get; set; }
        public decimal TotalTax { get; set; }
        public decimal TotalTaxCalculated { get; set; }
        public bool Locked { get; set; }
        public bool Reconciled { get; set; }
        public int AdjustmentReason { get; set; }
        public string AdjustmentDescription { get; set; }
        public List<TaxLine> TaxLines { get; } = new List<TaxLine>();
    }

    public class PostTaxRequest
    {
        public string CompanyCode { get; set; }
        public DocumentType DocType { get; set; }
        public string DocCode { get; set; }
        public DateTime DocDate { get; set; }
        public string NewDocCode { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalTax { get; set; }
        public bool Commit { get; set; }
    }

    public class CancelTaxRequest
    {
        public string CompanyCode { get; set; }
        public DocumentType DocType { get; set; }
        public string DocCode { get; set; }
        public CancelCode CancelCode { get; set; }
    }

    public class PostTaxResult : BaseResult { }

    public class CancelTaxResult : BaseResult { }

    public class PingResult : BaseResult
    {
        public string Version { get; set; }
    }

    public class TaxSvc
    {
        public class SecuritySettings
        {
            public string Account { get; set; }
            public string License { get; set; }
        }

        public class ConfigurationSettings
        {
            public string Url { get; set; }
            public SecuritySettings Security { get; } = new SecuritySettings();
        }

        public class ProfileSettings
        {
            public string Client { get; set; }
        }

        // Invoices calculated in this process, by company and document code.
        private static readonly Dictionary<string, GetTaxResult> _documents = new Dictionary<string, GetTaxResult>();

        /// <summary>
        /// Tax rate applied to each taxable line; a test or the example sets it.
        /// </summary>
        public static decimal Rate { get; set; }

        public ConfigurationSettings Configuration { get; } = new ConfigurationSettings();
        public ProfileSettings Profile { get; } = new ProfileSettings();

        /// <summary>
        /// Refused, as the service refuses it, when the account or the licence is missing.
        /// </summary>
        public PingResult Ping(string message)
        {
            // Version holds this stub assembly's version, not the version of the AvaTax service
            // that a real Ping reports.
            PingResult result = new PingResult { Version = typeof(TaxSvc).Assembly.GetName().Version.ToString() };
            if (string.IsNullOrEmpty(Configuration.Security.Account) || string.IsNullOrEmpty(Configuration.Security.License))
            {
                result.ResultCode = SeverityLevel.Error;
                result.Messages.Add(new Message { Name = "AuthenticationError", Summary = "An account and a licence key are required." });
            }
            return result;
        }

        public GetTaxResult GetTax(GetTaxRequest request)
        {
            // TaxDate is always the DocDate here, and the request's TaxOverride is ignored; the
            // AvaTax service figures tax as of the override's date when the override type is
            // TaxDate.
            GetTaxResult result = new GetTaxResult { DocCode = request.DocCode, DocDate = request.DocDate, TaxDate = request.DocDate, Timestamp = DateTime.Now };
            foreach (Line line in request.Lines)
            {
                Address to = line.DestinationAddress ?? request.DestinationAddress;
                bool bExempt = !string.IsNullOrEmpty(line.ExemptionNo) || !string.IsNullOrEmpty(line.CustomerUsageType);
                // The request's Discount and each line's Discounted flag are ignored, so the tax
                // is the line Amount times Rate rounded to cents: 19.99 at 0.0825 gives 1.649175,
                // kept as 1.65. The AvaTax service takes the discount off discounted lines first.
                decimal dTax = bExempt ? 0 : Math.Round(line.Amount * Rate, 2);
                TaxLine taxLine = new TaxLine { No = line.No, TaxCode = line.TaxCode };
                // Each line gets a single state-level detail named after the destination region,
                // whereas the AvaTax service returns one detail for each jurisdiction that taxes
                // the line.
                taxLine.TaxDetails.Add(new TaxDetail
                {
                    Country = to.Country, Region = to.Region, JurisCode = to.Region, JurisName = to.Region, JurisType = JurisdictionType.State,
                    TaxName = to.Region + " sales tax", Rate = bExempt ? 0 : (double)Rate,
                    Taxable = bExempt ? 0 : line.Amount, Exemption = bExempt ? line.Amount : 0, Tax = dTax, TaxCalculated = dTax
                });
                result.TaxLines.Add(taxLine);
                result.TotalAmount += line.Amount;
                result.TotalExemption += taxLine.TaxDetails[0].Exemption;
                result.TotalTaxable += taxLine.TaxDetails[0].Taxable;
                result.TotalTax += dTax;
            }
            result.TotalTaxCalculated = result.TotalTax;
            if (request.DocType == DocumentType.SalesInvoice)
                lock (_documents) _documents[request.CompanyCode + "|" + request.DocCode] = result;
            return result;
        }

        public PostTaxResult PostTax(PostTaxRequest request)
        {
            PostTaxResult result = new PostTaxResult();
            GetTaxResult document = Take(request.CompanyCode, request.DocCode, result);
            if (document != null)
            {
                // The request's TotalAmount and TotalTax are not checked against the stored
                // document here, while the AvaTax service checks them before it posts.
                document.DocCode = request.NewDocCode;
                document.Locked = request.Commit;
                lock (_documents) _documents[request.CompanyCode + "|" + request.NewDocCode] = document;
            }
            return result;
        }

        public CancelTaxResult CancelTax(CancelTaxRequest request)
        {
            CancelTaxResult result = new CancelTaxResult();
            Take(request.CompanyCode, request.DocCode, result);
            return result;
        }

        // Removes and returns the document, or marks the result failed when there is none.
        private static GetTaxResult Take(string sCompany, string sDocCode, BaseResult result)
        {
            GetTaxResult document;
            lock (_documents)
            {
                if (_documents.TryGetValue(sCompany + "|" + sDocCode, out document))
                    _documents.Remove(sCompany + "|" + sDocCode);
            }
            if (document == null)
            {
                result.ResultCode = SeverityLevel.Error;
                result.Messages.Add(new Message { Name = "DocumentNotFound", Summary = "Document " + sDocCode + " was not found." });
            }
            return document;
        }

    }
}
