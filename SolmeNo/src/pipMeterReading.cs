/*
 * One reading value tied to a meter ID, with an optional meter type and an override flag.
 */
namespace SolmeNo
{
    using System.Web.Services;
    using System.Xml.Serialization;
    using SolmeNo.PIPTypes;

    public class pipMeterReading
    {
        public Int_ex MeterID;
        public String_ex optMeterType;
        public Double_ex Reading;
        public Bool_ex OverridePreviousMeter;
    }
}
