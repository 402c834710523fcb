using System;
using System.Collections.Generic;

namespace quateMex {
    /// <summary>
    /// An EUC is an integer from 1000000 to 99999999, read as four two-digit blocks. The blocks
    /// start at powers 10^6, 10^4, 10^2 and 10^0, from top level to leaf.
    /// </summary>
    public class ExactorEucLogic {

        /// <summary>
        /// The level is determined by the amount of non-zero ending digits, so by testing the value of blocks of 2 digits, we can ascertain the level of the EUC.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public int GetLevel( int e ) {
            if ( !IsValidEUC( e ) ) { return -1; }
            // This counts the nonzero blocks from the top and stops at the first zero block. For
            // example, 1010000 gives blocks 1, 1, 0, so it is level 2; 1010101 is level 4 (a
            // leaf). An invalid value returns -1.
            int l = 0; for ( int i = 6; i >= 0; i -= 2 ) { if ( StripLowerDigits( e, i ) == 0 ) { break; } l++; }
            return l;
        }

        /// <summary>
        /// Test a value for falling within EUC range
        /// </summary>
        /// <param name="euc"></param>
        /// <returns></returns>
        public bool IsValidEUC( int euc ) { return euc >= EUC_MIN && euc <= EUC_MAX; }

        /// <summary>
        /// Should the ceiling be located, this function will return the first EUC past the Tree that starts at euc.  Examples:
        /// 1000000 -> returns 2000000, the first value past the Tree
        /// 1010000 -> returns 1020000, the first value past the Tree that starts at category 1010000
        /// A Leaf returns itself.
        /// </summary>
        /// <param name="euc"></param>
        /// <returns></returns>
        public int GetCategoryCeiling( int euc ) {
            if ( !IsValidEUC( euc ) ) { return -1; }
            if ( IsLeaf( euc ) ) { return euc; }
            int lvl = GetLevel( euc );
            // For 1000000 (level 1): cut = 10^6 and mid = 1 + 1 = 2, so the ceiling is 2000000.
            int cut = (int)Math.Pow( 10, _LevelToExp[lvl] );
            int mid = 1 + euc / cut % 100;
            if ( 1 == lvl ) { /* we already know this isn't the Leaf level, so we know this is a"root" type, i.e. 00000000.  Chop off the lowest digits to reveal the ceiling Leaf. */
                return cut * mid;
            } else {
                // For 1010000 (level 2): top = 10^6, cut = 10^4 and mid = 2. The ceiling is 10^6 *
                // 1 + 2 * 10^4 = 1020000. The higher blocks are kept and this level's block is
                // raised by one.
                int top = (int)Math.Pow( 10, _LevelToExp[GetLevel( euc ) - 1] );
                return top * (euc / top) + mid * cut;
            }
        }

        /// <summary>
        /// The minimum is seven digits. GetEUC pads with "D8", so 1000000 is written as
        /// "EUC-01000000".
        /// </summary>
        private int EUC_MIN = 1000000; private int EUC_MAX = 99999999;

        public String GetEUC( String eucIntString ) {
            // Int32.Parse throws FormatException on non-numeric text and OverflowException on
            // values outside Int32.
            Int32 euc = Int32.Parse( eucIntString );
            return GetEUC( euc );
        }

        public String GetEUC( Int32 euc ) {
            // An out-of-range value yields an empty string, not an exception.
            return IsValidEUC( euc ) ? "EUC-" + euc.ToString( "D8" ) : "";
        }

        /// <summary>
        /// Strip the lowest digits of euc, depending upon the caller, to obtain euc digits relative to a certain level.
        /// </summary>
        /// <param name="euc"></param>
        /// <returns></returns>
        private int StripLowerDigits(int euc, int exp) {
            // This returns the two-digit block starting at 10^exp. For example, exp 4 on 1010000
            // gives 101 % 100 = 1.
            return (int)(euc / Math.Pow( 10, exp ) % 100);
        }

        public Dictionary<int, int> _LevelToExp = new Dictionary<int, int>() { {1,6},{2,4},{3,2},{4,1} };

        /// <summary>
        /// A direct child must be numerically greater than the parent, below the parent's ceiling,
        /// and exactly one level deeper. For example, 1010000 is a child of 1000000, but 1010100 is
        /// not, because it is two levels deeper.
        /// </summary>
        public bool IsCategoryChildOf(int theCategory, int potentialParent) {
            // check if the are numerically order
            if (theCategory <= potentialParent) { return false; }

            // check if the category is beyond the ceiling
            if (theCategory >= GetCategoryCeiling(potentialParent)) { return false; }

            // check if the level is one greater
             if (GetLevel(potentialParent)+1 != GetLevel(theCategory)) { return false; }

            return true; // return true if all results have not returned false
        }

		public bool IsEUCSameLevel( Int32 a, Int32 b ) { return this.GetLevel(a) == this.GetLevel(b); }

		/// <summary>
		/// A root has a zero second block. For example, 1000000 and 5000000 are roots.
		/// </summary>
		public Boolean IsRoot( Int32 euc ) { return this.IsValidEUC(euc) && euc / 10000 % 100 == 0; }

		public Boolean IsCategory( Int32 euc ) { return !this.IsLeaf(euc); }

		/// <summary>
		/// A leaf is a valid EUC whose four blocks are all nonzero.
		/// </summary>
		public Boolean IsLeaf( Int32 euc ) { return this.IsValidEUC(euc) && 4 == this.GetLevel(euc); }

    }
}
