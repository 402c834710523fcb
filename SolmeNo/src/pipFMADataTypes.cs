/*
 * Declares meter-reading data shapes: an asset with its readings, a result set with status text, a
 * single reading, and a validation record. The first three use wrapper types and List<T> fields.
 * The validation record instead uses plain CLR value types, so its numeric, bool and DateTime
 * fields always hold a value and default to 0, false or DateTime.MinValue when unset. No type here
 * contains logic.
 */
namespace SolmeNo
{
    using System;
    using System.Web.Services;
    using System.Xml.Serialization;
    using SolmeNo.PIPTypes;
    using System.Collections.Generic;

    /// <summary>
    /// Names the reading type that appears inside Meters.
    /// </summary>
    [XmlInclude(typeof(pipFMAMeterReading))]
    public class pipFMAAssetMeterReadings
    {
        public String_ex AssetID;
        public String_ex MACAddress;
        public String_ex IPAddress;
        public DateTime_ex LastAuditDate;
        /// <summary>
        /// Has no initializer, so it is null on a new object and must be assigned before Add is
        /// called on it.
        /// </summary>
        public List<pipFMAMeterReading> Meters;
    }

    [XmlInclude(typeof(pipFMAMeterReading))]
    public class pipFMAMeterResults
    {
        /// <summary>
        /// Also null until assigned. Status and StatusDescription describe the whole result, while
        /// each reading carries its own StatusMessage.
        /// </summary>
        public List<pipFMAMeterReading> MeterResults;
        public String_ex Status;
        public String_ex StatusDescription;
    }

    public class pipFMAMeterReading
    {
        public String_ex MeterCode;
        public DateTime_ex MeterDate;
        public Double_ex MeterReading;
        public String_ex StatusMessage;
    }

    public class pipFMAMeterValidation
    {
        // Equipment Info
        public int           EquipmentID;
        public string        EquipmentNumber;

        // Meter Being Processed
        public int           MeterTypeID;
        public string        MeterType;
        public int           MeterID;
        public int           MeterDigits;
        /// <summary>
        /// DateTime is a value type, so an unassigned due date reads as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public DateTime      MeterDueDate;
        public bool          RequireReading;
        public bool          IncludeInMeterRequests;
        public bool          SequentialMeter;
        public string        MeterFormula;
        public bool          IsDefault;
        public double        Average3Mo;
        public double        Average6Mo;
        public double        Average12Mo;
        public double        AverageInstall;
        public double        AverageMfg;
        public double        AverageMfgModel;
        public double        AverageTarget;
        public string        Remarks;

        // Previous Reading Data
        public int           PrevReadingID;
        /// <summary>
        /// The previous, previous real, next and next real groups share one layout: ID, date,
        /// actual, display, reset flag and value, estimate flag and billing flag. Code handling one
        /// group can therefore mirror the others.
        /// </summary>
        public DateTime      PrevReadingDate;
        public double        PrevReadingActual;
        public double        PrevReadingDisplay;
        public bool          PrevReadingWasReset;
        public double        PrevReadingResetValue;
        public bool          PrevReadingIsEstimate;
        public bool          PrevReadingUsedForBilling;

        // Previous Real Reading Data
        public int           PrevRealReadingID;
        public DateTime      PrevRealReadingDate;
        public double        PrevRealReadingActual;
        public double        PrevRealReadingDisplay;
        public bool          PrevRealReadingWasReset;
        public double        PrevRealReadingResetValue;
        public bool          PrevRealReadingIsEstimate;
        public bool          PrevRealReadingUsedForBilling;

        // Next Reading Data
        public int           NextReadingID;
        public DateTime      NextReadingDate;
        public double        NextReadingActual;
        public double        NextReadingDisplay;
        public bool          NextReadingWasReset;
        public double        NextReadingResetValue;
        public bool          NextReadingIsEstimate;
        public bool          NextReadingUsedForBilling;

        // Next Real Reading Data
        public int           NextRealReadingID;
        public DateTime      NextRealReadingDate;
        public double        NextRealReadingActual;
        public double        NextRealReadingDisplay;
        public bool          NextRealReadingWasReset;
        public double        NextRealReadingResetValue;
        public bool          NextRealReadingIsEstimate;
        public bool          NextRealReadingUsedForBilling;

        // Last Actual Used For Billing
        public bool          LastActualUsedForBillingExists;
        /// <summary>
        /// A double cannot be null, so the Exists flag beside it is what separates a stored 0 from
        /// no value.
        /// </summary>
        public double        LastActualUsedForBilling;

        // Reading Being Validated
        public double        Actual;
        public double        Display;
        public DateTime      ReadingDate;

        // Resulting Validation Data
        public bool          IsRollover;
        /// <summary>
        /// These start as false and 0; nothing in this class sets them.
        /// </summary>
        public bool          SanityChecked;
        public bool          IsValid;
        public bool          IsValidForBilling;
        public bool          IsEstimate;
        public int           Severity;
        public int           SeverityType;
    }
}
