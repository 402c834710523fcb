/*
 * Small numeric helpers: choosing the value with the smaller magnitude, clamping an int, and an
 * interest-rate estimate in which Rate adjusts its arguments for payment timing and ApproxRate
 * solves them by Newton iteration.
 */
using System;

namespace DG.Utils
{
	public class Math
	{

		/// <summary>
		/// Equal magnitudes return curTwo, so MinAbs(-3, 3) gives 3.
		/// </summary>
		public static double MinAbs(double curOne, double curTwo)
		{
			if(System.Math.Abs(curOne) < System.Math.Abs(curTwo))
				return curOne;
			else
				return curTwo;
		}

        /// <summary>
        /// Constrains a singular value value between the two arguments provided
        /// </summary>
        /// <param name="iVal"></param>
        /// <param name="iLowBound"></param>
        /// <param name="iHighBound"></param>
        /// <returns></returns>
        public static int ConstrainedValue(int iVal, int iLowBound, int iHighBound)
        {
            // Raises the value to the low bound, then caps it at the high one: (15, 0, 10) gives
            // 10. If iLowBound exceeds iHighBound, the result is iHighBound.
            return System.Math.Min(System.Math.Max(iVal, iLowBound), iHighBound);
        }

        public class Financial
        {
            private static double ApproxRate(double TotalPaymentPeriods, double PeriodPaymentAmount, double InitialPrincipal, int iDecimalPrecision)
            {
                int Count = 0;
                double Rate = 0;
                double FinRound;
                double F;
                double y;

                Rate = 0;
                F = TotalPaymentPeriods;
                y = (PeriodPaymentAmount) / (InitialPrincipal);
                FinRound = 1.1;

                int iDivisor = (int)System.Math.Pow(10, iDecimalPrecision);
                // Newton's method on x^(F+1) - (y+1)x^F + y, where x is one plus the rate,
                // starting from 1.1. It stops after 1000 steps, or once two successive estimates
                // agree when truncated to iDecimalPrecision places (5 gives a divisor of 100000).
                while ((Count++ < 1000) && (System.Math.Floor((Rate - 1) * iDivisor) != System.Math.Floor((FinRound - 1) * iDivisor)))
                {
                    Rate = FinRound;
                    FinRound = Rate - (System.Math.Pow(Rate, F + 1) - System.Math.Pow(Rate, F) * (y + 1) + y) / ((F + 1) * System.Math.Pow(Rate, F) - F * (y + 1) * System.Math.Pow(Rate, F - 1));
                }
                // The root is one plus the rate, so subtracting 1 gives the rate per period.
                return FinRound - 1;
            }

            // Mimics the functionality of Excel's Rate function
            public static double Rate(double TotalPaymentPeriods, double PeriodPaymentAmount, double InitialPrincipal, DueDate enmDueDate)
            {
                // Return estimate of Interest Rate
                if (enmDueDate == DueDate.BegOfPeriod)
                    return ApproxRate(TotalPaymentPeriods - 1, -PeriodPaymentAmount, InitialPrincipal + PeriodPaymentAmount, 5);
                return ApproxRate(TotalPaymentPeriods, -PeriodPaymentAmount, InitialPrincipal, 5);
            }

            public enum DueDate : int
            {
                EndOfPeriod = 0,
                BegOfPeriod = 1
            }
        }
	}
}
