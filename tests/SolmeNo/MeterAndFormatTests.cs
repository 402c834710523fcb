/*
 * Tests meter arithmetic (actual versus display readings across a roll-over), the estimated
 * reading and its sane maximum, zip and hours formatting, and note encryption keyed by the
 * updater.
 */
using SolmeNo;
using Xunit;

namespace Backend.Tests.SolmeNo
{
    public class MeterAndFormatTests
    {
        [Fact]
        public void ADisplayReadingBecomesACumulativeActualAcrossARollOver()
        {
            // A 4-digit meter: base display 9800 at actual 59800.
            double actual = 0, display = 0;
            bool rolled = false;

            // The display reading 150 is flagged as rolled over past 9999, so actual = 59800 +
            // (10000 - 9800) + 150 = 60150.
            pipMeterUtils.pipDRABENEXCalculateActualBase(System.DateTime.Today, 150, true, 9800, 59800, false, 0, 4, ref actual);
            Assert.Equal(60150, actual);
            // Not rolled: 9900 - 9800 = 100 above the base actual, which gives 59900.
            pipMeterUtils.pipDRABENEXCalculateActualBase(System.DateTime.Today, 9900, false, 9800, 59800, false, 0, 4, ref actual);
            Assert.Equal(59900, actual);
            // A reset base counts from its reset value instead of its display.
            pipMeterUtils.pipDRABENEXCalculateActualBase(System.DateTime.Today, 500, false, 9800, 59800, true, 0, 4, ref actual);
            // The reset value here is 0, so 59800 + (500 - 0) = 60300.
            Assert.Equal(60300, actual);

            // In reverse, 60150 - 59800 = 350 is added to display 9800, giving 10150, which wraps
            // on four digits to 150 and sets rolled.
            pipMeterUtils.pipDRABENEXCalculateDisplayBase(9800, 59800, false, 0, 4, 60150, ref display, ref rolled);
            Assert.Equal(150, display);
            Assert.True(rolled);
        }

        [Fact]
        public void TheEstimateGrowsByTheDailyAverageAndTheSaneMaximumAddsTheVariance()
        {
            // 3025 a month is 100 a day; ten days after a base actual of 1000.
            var today = System.DateTime.Today;
            double estActual = 0, estDisplay = 0, saneActual = 0, saneDisplay = 0;
            bool estRolled = false, saneRolled = false;

            pipMeterUtils.pipDRABENEXCalculateEstimatedReading(today, 3025, today.AddDays(-10), 1000, 1000, false, 0, 0, 0.5,
                ref estActual, ref estDisplay, ref estRolled, ref saneActual, ref saneDisplay, ref saneRolled);

            // 3025 over 30.25 days is 100 a day, so 1000 + 10 * 100 = 2000. The sane maximum
            // builds on the same base: 1000 + 1500 + 2025 = 4525.
            Assert.Equal(2000, estActual, 6);
            Assert.Equal(2000, estDisplay, 6);
            // 10 days * 100 * 1.5, plus the rest of the month's volume (20.25 days' worth).
            Assert.Equal(4525, saneActual, 6);

            // A base on the same day still counts as one day of use.
            pipMeterUtils.pipDRABENEXCalculateEstimatedReading(today, 3025, today, 1000, 1000, false, 0, 0, 0,
                ref estActual, ref estDisplay, ref estRolled, ref saneActual, ref saneDisplay, ref saneRolled);
            // The zero days count as one, so 1000 + 100 = 1100.
            Assert.Equal(1100, estActual, 6);
        }

        [Fact]
        public void ZipCodesAndHoursAreFormattedForDisplay()
        {
            // Nine digits get a dash after the fifth, and false removes it again. A code that is
            // not numeric keeps its form, and too few digits give empty text.
            Assert.Equal("12345-6789", Utils.FormatZip("12345 6789", true));
            Assert.Equal("123456789", Utils.FormatZip("12345-6789", false));
            Assert.Equal("K1A 0B1", Utils.FormatZip("K1A 0B1", true));
            Assert.Equal("", Utils.FormatZip("123", true));

            // 1.5 hours is 01:30. At 120.25 the hour part is capped at 99 while the minutes stay
            // 15. 1.999 hours rounds to 120 minutes, which carries into 0200.
            Assert.Equal("0130", Utils.ConvertToHHMM(1.5));
            Assert.Equal("9915", Utils.ConvertToHHMM(120.25));
            Assert.Equal("0200", Utils.ConvertToHHMM(1.999));
        }

        [Fact]
        public void ANoteDecryptsOnlyWithItsUpdatorsKey()
        {
            // Each encryptor takes its key from the UpdatorID in its info.
            var mine = new NoteDetailEncryptor(new NoteEncryptionInfo { UpdatorID = "jsmith" });
            var other = new NoteDetailEncryptor(new NoteEncryptionInfo { UpdatorID = "mjones" });

            string stored = mine.Encrypt("Toner replaced, tray 2 jammed.");

            Assert.NotEqual("Toner replaced, tray 2 jammed.", stored);
            Assert.Equal("Toner replaced, tray 2 jammed.", mine.Decrypt(stored));
            string withOtherKey = null;
            // Decrypting with another updater's key may throw or may return other text, and either
            // way the plain text must not come back.
            try { withOtherKey = other.Decrypt(stored); } catch (System.Security.Cryptography.CryptographicException) { }
            Assert.NotEqual("Toner replaced, tray 2 jammed.", withOtherKey);
        }
    }
}
