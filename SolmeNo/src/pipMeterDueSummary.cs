/*
 * Describes meters due as a two-level tree: a customer summary holds equipment details, and each
 * equipment detail holds meter details. Both levels keep children in a private ArrayList that
 * starts null. addDetail grows it and returns the new zero-based index, and clearDetails drops it.
 * The Details array property copies entries in and out so that XmlSerializer can carry them.
 */
namespace SolmeNo
{
    using System.Collections;
    using System.Web.Services;
    using System.Xml.Serialization;
    using SolmeNo.PIPTypes;

    /// <summary>
    /// Names the child type held in this level's Details.
    /// </summary>
    [XmlInclude(typeof(pipMeterDueEquipmentDetail))]
    public class pipMeterDueSummary
    {
        public eaCodeType CustomerNumber;
        public String_ex CustomerName;

        private ArrayList _details;

        public void clearDetails()
        {
            if (_details != null)
                _details.Clear();
            _details = null;
        }

        /// <summary>
        /// Creates the list on first call; three calls on a new object return 0, 1 and 2.
        /// </summary>
        public int addDetail(pipMeterDueEquipmentDetail dt)
        {
            if (_details == null)
                _details = new ArrayList();

            return _details.Add(dt);
        }

        /// <summary>
        /// The getter returns a fresh copy each time, so assigning into it does not change the
        /// summary. Use addDetail or the setter instead.
        /// </summary>
        public pipMeterDueEquipmentDetail[] Details
        {
            set
            {
                clearDetails();

                if (value != null)
                {
                    _details = new ArrayList();
                    foreach (pipMeterDueEquipmentDetail x in value)
                        _details.Add(x);
                }
            }

            get
            {
                if (_details != null)
                    return (pipMeterDueEquipmentDetail[])_details.ToArray(typeof(pipMeterDueEquipmentDetail));

                return null;
            }
        }
    }

    [XmlInclude(typeof(pipMeterDueDetail))]
    public class pipMeterDueEquipmentDetail
    {
        public eaCodeType EquipmentNumber;
        public String_ex Address;
        public String_ex City;
        public String_ex State;
        public String_ex Zip;
        public String_ex Contact;
        public String_ex ContactPhone;
        public String_ex Item;
        public String_ex ItemDescription;
        public String_ex Make;
        public String_ex Model;
        public String_ex SerialNumber;

        private ArrayList _details;

        public void clearDetails()
        {
            if (_details != null)
                _details.Clear();
            _details = null;
        }

        public int addDetail(pipMeterDueDetail dt)
        {
            if (_details == null)
                _details = new ArrayList();

            return _details.Add(dt);
        }

        /// <summary>
        /// Same copy rules one level down; null when no meter detail has been added or assigned.
        /// </summary>
        public pipMeterDueDetail[] Details
        {
            set
            {
                clearDetails();

                if (value != null)
                {
                    _details = new ArrayList();
                    foreach (pipMeterDueDetail x in value)
                        _details.Add(x);
                }
            }

            get
            {
                if (_details != null)
                    return (pipMeterDueDetail[])_details.ToArray(typeof(pipMeterDueDetail));

                return null;
            }
        }
    }

    /// <summary>
    /// Leaf of the tree; it holds no collection of its own.
    /// </summary>
    public class pipMeterDueDetail
    {
        public String_ex MeterType;
        public Int_ex MeterID;
        public String_ex MeterDescription;
        public Bool_ex Required;
        public Int_ex MeterDigits;
        public Int_ex LastMeterDisplay;
        public DateTime_ex LastMeterDate;
        public DateTime_ex MeterDueDate;
        public Bool_ex MeterDue;
        public Bool_ex MeterOverDue;
        public eaCodeType ContractNumber;
        public Bool_ex MeterOnContract;
        public Bool_ex EquipmentOnContract;
    }
}
