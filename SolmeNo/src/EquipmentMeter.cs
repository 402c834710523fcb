/*
 * Plain data holder for one equipment meter: its type, digit count, last reading in display and
 * actual forms, and due state; the nullable dates let a missing reading or due date stay null.
 */
using System;
using DG.DB.Utils;

namespace SolmeNo
{
    public class EquipmentMeter
    {
        public int MeterId { get; set; }

        public string MeterType { get; set; }

        public string MeterDescription { get; set; }

        public bool IsVirtual { get; set; }

        public bool IsRequired { get; set; }

        public int MeterDigits { get; set; }

        public long LastMeterDisplay { get; set; }

        public long LastMeterActual { get; set; }

        public DateTime? LastMeterDate { get; set; }

        public DateTime? MeterDueDate { get; set; }

        public bool MeterIsDue { get; set; }

        public bool MeterIsOverDue { get; set; }
    }
}
