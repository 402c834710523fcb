/*
 * Groups readings for one piece of equipment under a shared source and reading date. Readings is a
 * plain public array, not list-backed, so it is null until assigned.
 */
namespace SolmeNo
{
    using System.Web.Services;
    using System.Xml.Serialization;
    using SolmeNo.PIPTypes;

    [XmlInclude(typeof(pipMeterReading))]
    public class pipMeterReadingGroup
    {
        public eaCodeType EquipmentNumber;
        public String_ex optMake;
        public String_ex optModel;
        public String_ex optSerialNumber;
        public String_ex optMacID;
        public eaCodeType MeterSource;
        public DateTime_ex ReadingDate;
        public pipMeterReading[] Readings;
    }
}
