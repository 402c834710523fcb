/*
 * Describes one past service call as a serializable record, together with the list types it nests:
 * hold codes, labor visits, meter readings, materials used, problem codes and resolution codes.
 * historicalServiceCall holds one list of each, and the call and every nested item carry their own
 * optional list of extra key/value pairs. Members only store what callers assign, and nothing
 * validates, derives or cross-checks values. Durations, usage and descriptions looked up from
 * codes are all worked out outside these types.
 */
#pragma warning disable 1591

namespace EquipmentLookup
{

    /// <summary>
    /// Serializable, so every field below, including the nested lists and their items, is carried
    /// by runtime serializers. Each nested item type is also marked Serializable, which binary
    /// serialization needs for the whole object graph to succeed.
    /// </summary>
    [System.Serializable()]
    public class historicalServiceCall
    {
        /// <summary>
        /// String fields are stored as given and start null. An empty string and null are therefore
        /// different states that callers may need to treat alike.
        /// </summary>
        private string billCode;
        /// <summary>
        /// The DateTime fields (call, close, due, end, install and start dates) are value types, so
        /// an unset date reads as DateTime.MinValue rather than null. A check such as CloseDate ==
        /// DateTime.MinValue is what tells a caller a date was never set here.
        /// </summary>
        private System.DateTime callDate;
        private string caller;
        private string callerContact;
        private string callerContactName;
        private string callerContactEmail;
        private string callerContactPhone;
        private string callNumber;
        private string callType;
        private string callTypeCategory;
        private string callTypeDescription;
        private string cancelCode;
        private string cancelDescription;
        /// <summary>
        /// closeDate is not checked against callDate, so a close date earlier than the call date is
        /// kept as is.
        /// </summary>
        private System.DateTime closeDate;
        /// <summary>
        /// The customer address fields and the installed-location fields are separate sets. Nothing
        /// copies one to the other, so the site where the equipment sits can differ from the
        /// customer's address.
        /// </summary>
        private string customerAddress;
        private string customerCity;
        private string contractNumber;
        private string customerName;
        private string customerNumber;
        private string customerState;
        private string customerZip;
        private string description;
        private System.DateTime dueDate;
        private string email;
        private System.DateTime endDate;
        private string equipmentContact;
        private string equipmentContactPhone;
        private string equipmentNumber;
        /// <summary>
        /// holdCode is a single string, while holdCodes is a list of holdCode items. The two are
        /// stored independently, and no code keeps the string in step with the list.
        /// </summary>
        private string holdCode;
        /// <summary>
        /// This field and the other list-typed fields (labors, materialsUsed, meterReadings,
        /// problemCodes, resolutionCodes) start null, so enumerating them before assignment throws
        /// a NullReferenceException. Callers should check for null as well as for an empty list.
        /// </summary>
        private HoldCodes holdCodes;
        private string holdDescription;
        private string incompleteCode;
        private string incompleteDescription;
        private System.DateTime installDate;
        private string installedAddress;
        private string installedCity;
        private string installedLocationName;
        private string installedLocationNumber;
        private string installedState;
        private string installedZip;
        private Labors labors;
        private string make;
        /// <summary>
        /// Its property is named MaterialsUsed, while the list type is Materials.
        /// </summary>
        private Materials materialsUsed;
        private MeterReadings meterReadings;
        private string model;
        private string phone;
        /// <summary>
        /// A string, so priorities compare as text: "10" sorts before "9" unless the values are
        /// parsed first.
        /// </summary>
        private string priority;
        private ProblemCodes problemCodes;
        private ResolutionCodes resolutionCodes;
        private string serialNumber;
        private string statusCode;
        private string statusCodeDescription;
        private string serviceCoverage;
        private System.DateTime startDate;
        private string technicianName;
        private string technicianClosingNotes;
        private string technicianNumber;
        private string territoryCode;
        private string workOrderNumber;
        /// <summary>
        /// A list of pairs rather than a dictionary: duplicate keys are allowed, insertion order is
        /// kept, and finding a key means scanning the list. Like the other fields, it is null until
        /// assigned.
        /// </summary>
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        /// <summary>
        /// Every property below reads and writes its backing field directly, and none validates,
        /// trims or copies. A list assigned to one of the collection properties is the same object
        /// the assigner still holds, so later changes through either reference show in both.
        /// </summary>
        public string BillCode
        {
            get
            {
                return this.billCode;
            }
            set
            {
                this.billCode = value;
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when never set. The DateTimeKind of the stored value is
        /// whatever the caller supplied, since nothing here converts time zones.
        /// </summary>
        public System.DateTime CallDate
        {
            get
            {
                return this.callDate;
            }
            set
            {
                this.callDate = value;
            }
        }

        public string CallNumber
        {
            get
            {
                return this.callNumber;
            }
            set
            {
                this.callNumber = value;
            }
        }

        /// <summary>
        /// CallType, CallTypeCategory and CallTypeDescription are stored separately, so the
        /// description is not looked up from the type code.
        /// </summary>
        public string CallType
        {
            get
            {
                return this.callType;
            }
            set
            {
                this.callType = value;
            }
        }

        public string CallTypeCategory
        {
            get
            {
                return this.callTypeCategory;
            }
            set
            {
                this.callTypeCategory = value;
            }
        }

        public string CallTypeDescription
        {
            get
            {
                return this.callTypeDescription;
            }
            set
            {
                this.callTypeDescription = value;
            }
        }

        /// <summary>
        /// The caller fields (Caller, CallerContact, CallerContactName, CallerContactEmail,
        /// CallerContactPhone) are independent of Email, Phone and the equipment contact fields. No
        /// property falls back from one to another when a value is null.
        /// </summary>
        public string Caller
        {
            get
            {
                return this.caller;
            }
            set
            {
                this.caller = value;
            }
        }

        public string CallerContact
        {
            get
            {
                return this.callerContact;
            }
            set
            {
                this.callerContact = value;
            }
        }

        public string CallerContactEmail
        {
            get
            {
                return this.callerContactEmail;
            }
            set
            {
                this.callerContactEmail = value;
            }
        }

        public string CallerContactName
        {
            get
            {
                return this.callerContactName;
            }
            set
            {
                this.callerContactName = value;
            }
        }

        public string CallerContactPhone
        {
            get
            {
                return this.callerContactPhone;
            }
            set
            {
                this.callerContactPhone = value;
            }
        }

        /// <summary>
        /// CancelCode/CancelDescription, HoldCode/HoldDescription and
        /// IncompleteCode/IncompleteDescription are code-and-text pairs set independently, so a
        /// code can be present with a null description.
        /// </summary>
        public string CancelCode
        {
            get
            {
                return this.cancelCode;
            }
            set
            {
                this.cancelCode = value;
            }
        }

        public string CancelDescription
        {
            get
            {
                return this.cancelDescription;
            }
            set
            {
                this.cancelDescription = value;
            }
        }

        /// <summary>
        /// A call with no close date returns DateTime.MinValue, which compares earlier than any
        /// real date, so sorting calls by CloseDate puts open calls first.
        /// </summary>
        public System.DateTime CloseDate
        {
            get
            {
                return this.closeDate;
            }
            set
            {
                this.closeDate = value;
            }
        }

        public string ContractNumber
        {
            get
            {
                return this.contractNumber;
            }
            set
            {
                this.contractNumber = value;
            }
        }

        public string CustomerAddress
        {
            get
            {
                return this.customerAddress;
            }
            set
            {
                this.customerAddress = value;
            }
        }

        public string CustomerCity
        {
            get
            {
                return this.customerCity;
            }
            set
            {
                this.customerCity = value;
            }
        }

        public string CustomerName
        {
            get
            {
                return this.customerName;
            }
            set
            {
                this.customerName = value;
            }
        }

        public string CustomerNumber
        {
            get
            {
                return this.customerNumber;
            }
            set
            {
                this.customerNumber = value;
            }
        }

        public string CustomerState
        {
            get
            {
                return this.customerState;
            }
            set
            {
                this.customerState = value;
            }
        }

        public string CustomerZip
        {
            get
            {
                return this.customerZip;
            }
            set
            {
                this.customerZip = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// DueDate is not compared with CallDate or CloseDate here. Lateness, such as a close two
        /// days after the due date, is left to the caller to compute with CloseDate - DueDate.
        /// </summary>
        public System.DateTime DueDate
        {
            get
            {
                return this.dueDate;
            }
            set
            {
                this.dueDate = value;
            }
        }

        public string Email
        {
            get
            {
                return this.email;
            }
            set
            {
                this.email = value;
            }
        }

        /// <summary>
        /// EndDate and StartDate are not checked against each other. EndDate - StartDate gives a
        /// negative TimeSpan if they were set in reverse order, and a huge one if either is still
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }

        public string EquipmentContact
        {
            get
            {
                return this.equipmentContact;
            }
            set
            {
                this.equipmentContact = value;
            }
        }

        public string EquipmentContactPhone
        {
            get
            {
                return this.equipmentContactPhone;
            }
            set
            {
                this.equipmentContactPhone = value;
            }
        }

        public string EquipmentNumber
        {
            get
            {
                return this.equipmentNumber;
            }
            set
            {
                this.equipmentNumber = value;
            }
        }

        public string HoldCode
        {
            get
            {
                return this.holdCode;
            }
            set
            {
                this.holdCode = value;
            }
        }

        /// <summary>
        /// The property name matches its type name, so inside this class HoldCodes can mean either.
        /// C# resolves the name by context, and new HoldCodes() still creates the list type.
        /// </summary>
        public HoldCodes HoldCodes
        {
            get
            {
                return this.holdCodes;
            }
            set
            {
                this.holdCodes = value;
            }
        }

        public string HoldDescription
        {
            get
            {
                return this.holdDescription;
            }
            set
            {
                this.holdDescription = value;
            }
        }

        public string IncompleteCode
        {
            get
            {
                return this.incompleteCode;
            }
            set
            {
                this.incompleteCode = value;
            }
        }

        public string IncompleteDescription
        {
            get
            {
                return this.incompleteDescription;
            }
            set
            {
                this.incompleteDescription = value;
            }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue like the other dates, so an age computed as CallDate -
        /// InstallDate is meaningless until this is set.
        /// </summary>
        public System.DateTime InstallDate
        {
            get
            {
                return this.installDate;
            }
            set
            {
                this.installDate = value;
            }
        }

        public string InstalledAddress
        {
            get
            {
                return this.installedAddress;
            }
            set
            {
                this.installedAddress = value;
            }
        }

        public string InstalledCity
        {
            get
            {
                return this.installedCity;
            }
            set
            {
                this.installedCity = value;
            }
        }

        public string InstalledState
        {
            get
            {
                return this.installedState;
            }
            set
            {
                this.installedState = value;
            }
        }

        public string InstalledZip
        {
            get
            {
                return this.installedZip;
            }
            set
            {
                this.installedZip = value;
            }
        }

        public string InstalledLocationName
        {
            get
            {
                return this.installedLocationName;
            }
            set
            {
                this.installedLocationName = value;
            }
        }

        public string InstalledLocationNumber
        {
            get
            {
                return this.installedLocationNumber;
            }
            set
            {
                this.installedLocationNumber = value;
            }
        }

        /// <summary>
        /// Each labor entry is one visit with its own dispatch, arrival and departure times. The
        /// list stays in the order the caller added entries, with no sorting by date.
        /// </summary>
        public Labors Labors
        {
            get
            {
                return this.labors;
            }
            set
            {
                this.labors = value;
            }
        }

        public string Make
        {
            get
            {
                return this.make;
            }
            set
            {
                this.make = value;
            }
        }

        /// <summary>
        /// The only collection property whose name differs from its type: MaterialsUsed holds a
        /// Materials list.
        /// </summary>
        public Materials MaterialsUsed
        {
            get
            {
                return this.materialsUsed;
            }
            set
            {
                this.materialsUsed = value;
            }
        }

        /// <summary>
        /// Readings keep their own dates and types, and nothing here picks the latest one. A caller
        /// that wants it must compare MeterReadDate across the list.
        /// </summary>
        public MeterReadings MeterReadings
        {
            get
            {
                return this.meterReadings;
            }
            set
            {
                this.meterReadings = value;
            }
        }

        public string Model
        {
            get
            {
                return this.model;
            }
            set
            {
                this.model = value;
            }
        }

        public string Phone
        {
            get
            {
                return this.phone;
            }
            set
            {
                this.phone = value;
            }
        }

        public string Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                this.priority = value;
            }
        }

        /// <summary>
        /// ProblemCodes and ResolutionCodes are separate lists whose items have the same shape but
        /// different types. A problemCode cannot be added to ResolutionCodes without copying its
        /// Code and Description into a new resolutionCode.
        /// </summary>
        public ProblemCodes ProblemCodes
        {
            get
            {
                return this.problemCodes;
            }
            set
            {
                this.problemCodes = value;
            }
        }

        public ResolutionCodes ResolutionCodes
        {
            get
            {
                return this.resolutionCodes;
            }
            set
            {
                this.resolutionCodes = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return this.serialNumber;
            }
            set
            {
                this.serialNumber = value;
            }
        }

        public string ServiceCoverage
        {
            get
            {
                return this.serviceCoverage;
            }
            set
            {
                this.serviceCoverage = value;
            }
        }

        public System.DateTime StartDate
        {
            get
            {
                return this.startDate;
            }
            set
            {
                this.startDate = value;
            }
        }

        public string StatusCode
        {
            get
            {
                return this.statusCode;
            }
            set
            {
                this.statusCode = value;
            }
        }

        public string StatusCodeDescription
        {
            get
            {
                return this.statusCodeDescription;
            }
            set
            {
                this.statusCodeDescription = value;
            }
        }

        /// <summary>
        /// Free-text notes stored as given; no length limit is applied here.
        /// </summary>
        public string TechnicianClosingNotes
        {
            get
            {
                return this.technicianClosingNotes;
            }
            set
            {
                this.technicianClosingNotes = value;
            }
        }

        public string TechnicianName
        {
            get
            {
                return this.technicianName;
            }
            set
            {
                this.technicianName = value;
            }
        }

        public string TechnicianNumber
        {
            get
            {
                return this.technicianNumber;
            }
            set
            {
                this.technicianNumber = value;
            }
        }

        public string TerritoryCode
        {
            get
            {
                return this.territoryCode;
            }
            set
            {
                this.territoryCode = value;
            }
        }

        public string WorkOrderNumber
        {
            get
            {
                return this.workOrderNumber;
            }
            set
            {
                this.workOrderNumber = value;
            }
        }

        /// <summary>
        /// Null until assigned, so callers adding pairs must first create the list, for example
        /// _AdditionalParameters = new List&lt;KeyValuePair&lt;string, string&gt;&gt;().
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// List type for the call's hold entries. Like the other list wrappers here, it adds no members
    /// and repeats the Serializable attribute, which subclasses do not inherit.
    /// </summary>
    [System.Serializable()]
    public class HoldCodes : System.Collections.Generic.List<holdCode>
    {
        public HoldCodes() { }
    }

    /// <summary>
    /// One hold on a call. setTime and releaseTime are nullable, so a hold that has been set but
    /// not released keeps ReleaseTime null, and HasValue tells that apart from a recorded time.
    /// </summary>
    [System.Serializable()]
    public class holdCode
    {
        private string code;
        private string description;
        /// <summary>
        /// For a hold set at 09:00 and released at 11:30, ReleaseTime - SetTime gives a TimeSpan?
        /// of 2.5 hours. If either value is null, the lifted subtraction yields null rather than
        /// throwing.
        /// </summary>
        private System.Nullable<System.DateTime> releaseTime;
        private System.Nullable<System.DateTime> setTime;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public System.Nullable<System.DateTime> ReleaseTime
        {
            get
            {
                return this.releaseTime;
            }
            set
            {
                this.releaseTime = value;
            }
        }

        public System.Nullable<System.DateTime> SetTime
        {
            get
            {
                return this.setTime;
            }
            set
            {
                this.setTime = value;
            }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// List of labor visits for one call; the field holding it on historicalServiceCall is null
    /// until assigned.
    /// </summary>
    [System.Serializable()]
    public class Labors : System.Collections.Generic.List<labor>
    {
        public Labors() { }
    }

    /// <summary>
    /// One labor visit. Its three times are non-nullable DateTime, so a missing arrival or
    /// departure reads as DateTime.MinValue. On-site time from ArrivalDate 10:15 to DepartureDate
    /// 12:45 is 2.5 hours, but subtracting with one time unset gives a very large value instead of
    /// an error.
    /// </summary>
    [System.Serializable()]
    public class labor
    {
        private System.DateTime arrivalDate;
        private System.DateTime dispatchDate;
        private System.DateTime departureDate;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public System.DateTime ArrivalDate
        {
            get
            {
                return this.arrivalDate;
            }
            set
            {
                this.arrivalDate = value;
            }
        }

        /// <summary>
        /// No order among DispatchDate, ArrivalDate and DepartureDate is enforced; the values are
        /// stored exactly as assigned.
        /// </summary>
        public System.DateTime DispatchDate
        {
            get
            {
                return this.dispatchDate;
            }
            set
            {
                this.dispatchDate = value;
            }
        }

        public System.DateTime DepartureDate
        {
            get
            {
                return this.departureDate;
            }
            set
            {
                this.departureDate = value;
            }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// Readings list for one call. Meter types are strings, so any grouping by meter type is done
    /// by callers.
    /// </summary>
    [System.Serializable()]
    public class MeterReadings : System.Collections.Generic.List<meterReading>
    {
        public MeterReadings() { }
    }

    /// <summary>
    /// One meter reading. isSystemType defaults to false, meterRead to 0 and meterReadDate to
    /// DateTime.MinValue, so an entry created but never filled in looks like a zero reading with no
    /// date.
    /// </summary>
    [System.Serializable()]
    public class meterReading
    {
        private bool isSystemType;
        private string meterCategory;
        private string meterDescription;
        /// <summary>
        /// Decimal, so a reading such as 12345.6 is kept exactly. Usage between two readings, for
        /// instance 12500 - 12000 = 500, is not computed here.
        /// </summary>
        private decimal meterRead;
        private System.DateTime meterReadDate;
        private string meterType;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public bool IsSystemType
        {
            get
            {
                return this.isSystemType;
            }
            set
            {
                this.isSystemType = value;
            }
        }

        public string MeterCategory
        {
            get
            {
                return this.meterCategory;
            }
            set
            {
                this.meterCategory = value;
            }
        }

        public string MeterDescription
        {
            get
            {
                return this.meterDescription;
            }
            set
            {
                this.meterDescription = value;
            }
        }

        public decimal MeterRead
        {
            get
            {
                return this.meterRead;
            }
            set
            {
                this.meterRead = value;
            }
        }

        public System.DateTime MeterReadDate
        {
            get
            {
                return this.meterReadDate;
            }
            set
            {
                this.meterReadDate = value;
            }
        }

        public string MeterType
        {
            get
            {
                return this.meterType;
            }
            set
            {
                this.meterType = value;
            }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// Materials consumed on one call, exposed through historicalServiceCall.MaterialsUsed.
    /// </summary>
    [System.Serializable()]
    public class Materials : System.Collections.Generic.List<material>
    {
        public Materials() { }
    }

    /// <summary>
    /// One material line. Cost is decimal but Quantity is double, so a line total needs an explicit
    /// cast, for example Cost * (decimal)Quantity, where a quantity of 4 at 12.50 gives 50.00. This
    /// code does not fix whether Cost is per unit or per line.
    /// </summary>
    [System.Serializable()]
    public class material
    {
        private decimal cost;
        private string description;
        private string itemNumber;
        private string oemNumber;
        private double quantity;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public decimal Cost
        {
            get
            {
                return this.cost;
            }
            set
            {
                this.cost = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public string ItemNumber
        {
            get
            {
                return this.itemNumber;
            }
            set
            {
                this.itemNumber = value;
            }
        }

        /// <summary>
        /// OEMNumber and ItemNumber are separate identifiers; neither is derived from the other.
        /// </summary>
        public string OEMNumber
        {
            get
            {
                return this.oemNumber;
            }
            set
            {
                this.oemNumber = value;
            }
        }

        /// <summary>
        /// Double, so fractional quantities are allowed, though some, such as 0.1, are not stored
        /// exactly.
        /// </summary>
        public double Quantity
        {
            get
            {
                return this.quantity;
            }
            set
            {
                this.quantity = value;
            }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// Problem codes reported for a call. Entries are not de-duplicated, so the same code can
    /// appear twice.
    /// </summary>
    [System.Serializable()]
    public class ProblemCodes : System.Collections.Generic.List<problemCode>
    {
        public ProblemCodes() { }
    }

    /// <summary>
    /// Code and Description are set separately; nothing looks up the description from the code.
    /// </summary>
    [System.Serializable()]
    public class problemCode
    {
        private string code;
        private string description;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }

    /// <summary>
    /// Resolution codes recorded for a call. Like ProblemCodes, it allows duplicate entries and
    /// keeps insertion order.
    /// </summary>
    [System.Serializable()]
    public class ResolutionCodes : System.Collections.Generic.List<resolutionCode>
    {
        public ResolutionCodes() { }
    }

    /// <summary>
    /// Same fields as problemCode but a distinct type, so the two are not interchangeable.
    /// </summary>
    [System.Serializable()]
    public class resolutionCode
    {
        private string code;
        private string description;
        private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _additionalParameters;
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Each nested item carries its own pair list, separate from the call's, so pairs set on
        /// the call do not appear on its items.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _AdditionalParameters
        {
            get
            {
                return this._additionalParameters;
            }
            set
            {
                this._additionalParameters = value;
            }
        }
    }
}

#pragma warning restore 1591
