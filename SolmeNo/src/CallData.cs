/*
 * Holds one service call as flat public fields plus six collections: materials used, materials
 * needed, problem codes, repair codes, labor entries and meters. Each collection has a private
 * ArrayList that starts null, an Add method that creates the list on first use and returns the new
 * index, and a Clear method that sets the list back to null. Each also has a typed array property
 * whose getter copies the list out and whose setter rebuilds it. XmlSerializer writes only public
 * members, so these array properties carry the lists when the object is serialized.
 */
namespace SolmeNo
{
    using System.Collections;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Xml.Serialization;
    using SolmeNo.PIPTypes;

    /// <summary>
    /// XmlInclude registers the nested material, labor and meter types with XmlSerializer so that
    /// instances of them can be written and read back through this class.
    /// </summary>
    [XmlInclude(typeof(CallMaterial)),
        XmlInclude(typeof(CallLabor)),
        XmlInclude(typeof(CallMeter))]
    public class CallData
    {
        public DateTime_ex CallDate;
        public DateTime_ex ReqDate;
        public DateTime_ex EstStartDate;
        public String_ex EstDuration;
        public eaCodeType CallNumber;
        public eaCodeType WorkOrderNumber;
        public String_ex WorkOrderRemarks;
        public eaCodeType StatusCode;
        public eaCodeType HoldCode;
        public eaCodeType BillCode;
        public eaCodeType CallType;
        public String_ex Caller;
        public String_ex Description;
        public eaCodeType TermCode;
        public eaCodeType TerritoryCode;
        public eaCodeType TechnicianNumber;
        public String_ex Notes;
        public eaCodeType PriorityCode;
        public String_ex PONumber;
        public Bool_ex PORequired;
        public DateTime_ex CloseDate;
        public String_ex IncompleteDescription;
        public eaCodeType IncompleteCode;
        public DateTime_ex IncompleteRequiredDate;
        public eaCodeType IncompleteDeliveryMethod;
        public Int_ex Rank;
        public DateTime_ex WarrantyDate;
        public Bool_ex PreventativeMaintenance;
        public eaCodeType CancelCode;
        public String_ex CancelDescription;
        public Double_ex MiscCharge;
        public String_ex MiscDescription;
        public Int_ex StandardOffsetFromGMT;
        public eaCodeType JobID;
        /// <summary>
        /// A plain string, unlike most fields here, so it is null until something assigns it.
        /// </summary>
        public string User;
        public eaCodeType CustomerNumber;
        public eaCodeType BillToNumber;
        public String_ex CustomerName;
        public String_ex Address;
        public String_ex City;
        public String_ex State;
        public String_ex Zip;
        public String_ex Phone1;
        public String_ex Phone2;
        public String_ex Fax;
        public String_ex Country;
        public eaCodeType CallerContact;
        /// <summary>
        /// Plain ints, so they default to 0 and an unset count or ID cannot be told apart from a
        /// real 0.
        /// </summary>
        public int NoteCount;
        public int NoteID;
        public Bool_ex UseUnknownEquipment;
        public eaCodeType EquipmentNumber;
        public eaCodeType Model;
        public String_ex SerialNumber;
        public Double_ex AvgMonthlyVolume3Mo;
        public String_ex EquipmentContact;
        public String_ex EquipmentLocation;
        public eaCodeType ContractNumber;
        public Bool_ex UseContractInfo;
        public Int_ex Dispatched;
        public Bool_ex Callback;

        public class CallMaterial
        {
            public eaCodeType Item;
            public Double_ex Quantity;
            public eaCodeType UsageStatus;
            public String_ex SerialNumber;
        }

        public class LaborInterruption
        {
            public eaCodeType InterruptionCode;
            public Double_ex Hours;
        }

        public class CallLabor
        {
            public DateTime_ex DispatchDate;
            public DateTime_ex ArrivalDate;
            public DateTime_ex DepartureDate;
            public Int_ex OdometerStart;
            public Int_ex OdometerEnd;
            public eaCodeType TechnicianNumber;
            public Bool_ex Assist;
            public Double_ex TravelHours;
            /// <summary>
            /// Starts as an empty array rather than null, so a newly built CallLabor can be looped
            /// over without a null check. Assigning null removes that guarantee.
            /// </summary>
            public LaborInterruption[] Interruptions = new LaborInterruption[0];
            public eaCodeType ActivityCode;
            public Double_ex LaborHours;
            public Double_ex BillableMileage;
            public Int_ex TaxAs;
            public Double_ex LaborRate;
            public Double_ex OvertimeRate;
            public String_ex Remarks;
            public String_ex Notes;
            public Double_ex LaborOverride;
            public Double_ex MilesTravelled;
        }

        public class CallMeter
        {
            public Int_ex MeterID;
            public String_ex MeterDescription;
            public eaCodeType MeterType;
            public Double_ex MeterReading;
            public Double_ex MeterCredits;
            public DateTime_ex MeterReadingDate;
        }

        /// <summary>
        /// Empties the list and then drops it. Afterwards MaterialsUsed returns null, not an empty
        /// array, and the next AddMaterialUsed starts a fresh list.
        /// </summary>
        public void ClearMaterialsUsed()
        {
            if (_MaterialsUsed != null)
                _MaterialsUsed.Clear();
            _MaterialsUsed = null;
        }

        /// <summary>
        /// Returns the zero-based slot from ArrayList.Add, for example 0 for the first material
        /// after a clear and 1 for the next. A null argument is stored as an entry.
        /// </summary>
        public int AddMaterialUsed(CallMaterial mat)
        {
            if(_MaterialsUsed == null)
                _MaterialsUsed = new ArrayList();

            return _MaterialsUsed.Add(mat);
        }

        private ArrayList _MaterialsUsed;

        /// <summary>
        /// An empty array in gives an empty array out, while null in gives null out. The getter
        /// builds a new array on every call, so writing into the returned array leaves the stored
        /// list unchanged. The entries are the same CallMaterial objects, so changing a material's
        /// fields does show through.
        /// </summary>
        public CallMaterial[] MaterialsUsed
        {
            set
            {
                // Clearing first drops the old entries even when value is null.
                ClearMaterialsUsed();

                if (value != null)
                {
                    _MaterialsUsed = new ArrayList();
                    // Copies element by element, so later changes to the caller's array do not
                    // reach the stored list.
                    foreach (CallMaterial x in value)
                        _MaterialsUsed.Add(x);
                }
            }

            get
            {
                if (_MaterialsUsed != null)
                    return (CallMaterial[])_MaterialsUsed.ToArray(typeof(CallMaterial));

                return null;
            }
        }

        /// <summary>
        /// Resets only the needed list; MaterialsUsed keeps its entries.
        /// </summary>
        public void ClearMaterialsNeeded()
        {
            if (_MaterialsNeeded != null)
                _MaterialsNeeded.Clear();
            _MaterialsNeeded = null;
        }

        /// <summary>
        /// The returned index counts within MaterialsNeeded only, independent of MaterialsUsed.
        /// </summary>
        public int AddMaterialNeeded(CallMaterial mat)
        {
            if(_MaterialsNeeded == null)
                _MaterialsNeeded = new ArrayList();

            return _MaterialsNeeded.Add(mat);
        }

        private ArrayList _MaterialsNeeded;

        public CallMaterial[] MaterialsNeeded
        {
            set
            {
                ClearMaterialsNeeded();

                if (value != null)
                {
                    _MaterialsNeeded = new ArrayList();
                    foreach (CallMaterial x in value)
                        _MaterialsNeeded.Add(x);
                }
            }

            get
            {
                if (_MaterialsNeeded != null)
                    return (CallMaterial[])_MaterialsNeeded.ToArray(typeof(CallMaterial));

                return null;
            }
        }

        public void ClearProblems()
        {
            if (_ProblemCodes != null)
                _ProblemCodes.Clear();
            _ProblemCodes = null;
        }

        /// <summary>
        /// Codes are appended in call order, and duplicates are kept.
        /// </summary>
        public int AddProblem( eaCodeType prb )
        {
            if(_ProblemCodes == null)
                _ProblemCodes = new ArrayList();

            return _ProblemCodes.Add(prb);
        }

        private ArrayList _ProblemCodes;

        public eaCodeType[] ProblemCodes
        {
            set
            {
                ClearProblems();

                if (value != null)
                {
                    _ProblemCodes = new ArrayList();
                    foreach (eaCodeType x in value)
                        _ProblemCodes.Add(x);
                }
            }

            get
            {
                // ToArray() with no argument returns object[], which cannot be cast to
                // eaCodeType[]. Passing the type builds an array with the right element type.
                if (_ProblemCodes != null)
                    return (eaCodeType[])_ProblemCodes.ToArray(typeof(eaCodeType));
                
                return null;
            }
        }

        /// <summary>
        /// Afterwards RepairCodes returns null until a repair is added or the property is set.
        /// </summary>
        public void ClearRepairs()
        {
            if (_RepairCodes != null)
                _RepairCodes.Clear();
            _RepairCodes = null;
        }

        public int AddRepair( eaCodeType rep )
        {
            if(_RepairCodes == null)
                _RepairCodes = new ArrayList();

            return _RepairCodes.Add(rep);
        }

        private ArrayList _RepairCodes;

        /// <summary>
        /// Same copy-in and copy-out rules as ProblemCodes, kept in a separate list.
        /// </summary>
        public eaCodeType[] RepairCodes
        {
            set
            {
                ClearRepairs();

                if (value != null)
                {
                    _RepairCodes = new ArrayList();
                    foreach (eaCodeType x in value)
                        _RepairCodes.Add(x);
                }
            }

            get
            {
                if (_RepairCodes != null)
                    return (eaCodeType[])_RepairCodes.ToArray(typeof(eaCodeType));
                
                return null;
            }
        }

        public void ClearLabors()
        {
            if (_Labors != null)
                _Labors.Clear();
            _Labors = null;
        }

        /// <summary>
        /// Each labor entry keeps its own Interruptions array; only the CallLabor reference is
        /// stored here.
        /// </summary>
        public int AddLabor( CallLabor lbr )
        {
            if(_Labors == null)
                _Labors = new ArrayList();

            return _Labors.Add(lbr);
        }

        private ArrayList _Labors;

        public CallLabor[] Labors
        {
            set
            {
                ClearLabors();

                if (value != null)
                {
                    _Labors = new ArrayList();
                    foreach (CallLabor x in value)
                        _Labors.Add(x);
                }
            }

            get
            {
                if (_Labors != null)
                    return (CallLabor[])_Labors.ToArray(typeof(CallLabor));
                
                return null;
            }
        }

        public void ClearMeters()
        {
            if (_Meters != null)
                _Meters.Clear();
            _Meters = null;
        }

        /// <summary>
        /// For example, after ClearMeters the first AddMeter returns 0.
        /// </summary>
        public int AddMeter(CallMeter met)
        {
            if (_Meters == null)
                _Meters = new ArrayList();

            return _Meters.Add(met);
        }

        private ArrayList _Meters;

        /// <summary>
        /// Returns null when no meter has been added or set since the last clear.
        /// </summary>
        public CallMeter[] Meters
        {
            set
            {
                ClearMeters();

                if (value != null)
                {
                    _Meters = new ArrayList();
                    foreach (CallMeter x in value)
                        _Meters.Add(x);
                }
            }

            get
            {
                if (_Meters != null)
                    return (CallMeter[])_Meters.ToArray(typeof(CallMeter));

                return null;
            }
        }
    }

}
