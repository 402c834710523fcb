namespace SolmeNo
{
    public class pipMeterReferenceMessages
    {
        /// <summary>
        /// Why a meter reading was flagged. The values are the @ri_SeverityType codes of
        /// MT_MeterReadings_Validate_Ex, which the service's own validation uses as well.
        /// </summary>
        public enum SeverityType
        {
            NoError = 0,
            ReadingLessThanPreviousPeriod = 1,
            ReadingLessThanPreviousPeriodMarkedEstimated = 2,
            ReadingLessThanLastReading = 3,
            ReadingGreaterThanFuturePeriod = 4,
            ReadingInTheFuture = 5,
            ReadsGreaterThanAllowed = 6,
            MissingPreviousReading = 7,
            PeriodTooHighForLastMonth = 8,
            ReadingBeforeTolerance = 9,
            ReadingAfterTolerance = 10,
            DuplicateReading = 12,
            PreviousReadingUsedForBilling = 13
        }
    }
}
