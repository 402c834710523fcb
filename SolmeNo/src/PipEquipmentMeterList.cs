/*
 * Keeps a list of meters, each with its identity, digit count, reading flags, volume figures and
 * latest reading. The backing ArrayList is created on the first addDetail or on a non-null Details
 * assignment, and clearDetails discards it. A null Details result therefore means no list exists,
 * while an empty array means an empty one was assigned.
 */
using System;
using System.Collections;

namespace SolmeNo
{
    public class pipEquipmentMeterList
    {
        private ArrayList _details;
        #region methods
        public void clearDetails()
        {
            if (null != _details)
                _details.Clear();
            _details = null;
        }

        public Int32 addDetail(pipEquipmentMeterDetail dt)
        {
            if (null == _details)
                _details = new ArrayList();
            return _details.Add(dt);
        }
        #endregion methods

        #region accessors
        public pipEquipmentMeterDetail[] Details
        {
            get
            {
                // ToArray copies into a new array on every read, so editing the returned array
                // leaves the stored list unchanged, though the entry objects themselves are
                // shared.
                if (_details != null)
                    return (pipEquipmentMeterDetail[])_details.ToArray(typeof(pipEquipmentMeterDetail));
                else
                    return null;
            }
            // Copies the given elements one by one into a new list, so later changes to the
            // caller's array do not reach this object.
            set
            {
                clearDetails();
                if (null != value)
                {
                    _details = new ArrayList();
                    foreach (pipEquipmentMeterDetail dt in value)
                        _details.Add(dt);
                }
            }

        }
        #endregion
    }

    public class pipEquipmentMeterDetail
    {
        public PIPTypes.Int_ex MeterID;
        public PIPTypes.String_ex MeterDescription;
        public PIPTypes.eaCodeType MeterType;
        public PIPTypes.Int_ex MeterDigits;
        public PIPTypes.Bool_ex Active;
        public PIPTypes.Bool_ex RequireReading;
        public PIPTypes.Double_ex AvgMonthlyVolume3Mo;
        public PIPTypes.Double_ex MfgSuggestedMonthlyVolume;
        public PIPTypes.Double_ex TargetMonthlyVolume;
        public PIPTypes.Bool_ex IncludeInMeterRequests;
        public PIPTypes.Bool_ex Virtual;
        public PIPTypes.DateTime_ex MostRecentReadingDate;
        public PIPTypes.Double_ex MostRecentReading;

    }
}
