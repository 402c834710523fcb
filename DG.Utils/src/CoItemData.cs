/*
 * Holds a display name and an integer ID, and sorts items by the text before " - " in the name,
 * read as dot-separated integers. GetLineNumber extracts that prefix and LegalCompare orders two
 * prefixes, so the ID plays no part in sorting.
 */
using System;

namespace DG.Utils
{
    public class CoItemData : IComparable<CoItemData>
    {
        private string _sItemName;
        private int _iItemID;
        public string ItemName { get { return _sItemName; } set { _sItemName = value; } }
        public int ItemID { get { return _iItemID; } set { _iItemID = value; } }
        public override string ToString() { return _sItemName; }
        public CoItemData() { _sItemName = ""; _iItemID = 0; }
        public CoItemData(int iValue, string sText) { _sItemName = sText; _iItemID = iValue; }
        public int CompareTo(CoItemData o) { return LegalCompare(this.GetLineNumber(), o.GetLineNumber()); }
        /// <summary>
        /// Returns the text before the first " - ", e.g. "2.10 - Intro" gives "2.10"; a missing
        /// separator, one at the start, or a null name (exception swallowed) gives "0".
        /// </summary>
        internal string GetLineNumber()
        {
            try
            {
                int iFoundAt = _sItemName.IndexOf(" - ");
                if (iFoundAt > 0)
                    return _sItemName.Substring(0, iFoundAt);
                else
                    return "0";
            }
            catch {  }
            return "0";
        }

        /// <summary>
        /// Compares part by part as numbers, e.g. "2.10" vs "2.9": 2 equals 2, then 10 &gt; 9 gives
        /// 1.
        /// </summary>
        private int LegalCompare(string sLeft, string sRight)
        {
            int iResult = 0;
            int iLeftValue = 0;
            int iRightValue = 0;

            try
            {

                string[] aLeftValue = sLeft.Split(new char[1] { '.' });
                string[] aRightValue = sRight.Split(new char[1] { '.' });

                int iLeftUBound = aLeftValue.GetUpperBound(0) + 1;
                int iRightUBound = aRightValue.GetUpperBound(0) + 1;

                for (int iIndex = 0; iIndex < iLeftUBound; iIndex++)
                {
                    // Right has run out while left still has parts, so "2.1" vs "2" gives 1.
                    if (iIndex + 1 > iRightUBound)
                    {
                        iResult = 1;
                        break;
                    }

                    // A non-integer part throws, the catch swallows it and 0 is returned, since
                    // any decided result has already broken out.
                    iLeftValue = int.Parse(aLeftValue[iIndex]);
                    iRightValue = int.Parse(aRightValue[iIndex]);

                    if (iLeftValue > iRightValue)
                    {
                        iResult = 1;
                        break;
                    }
                    else if (iLeftValue < iRightValue)
                    {
                        iResult = -1;
                        break;
                    }
                }

                // Equal leading parts with extra parts on the right, e.g. "2" vs "2.1", sort left
                // first.
                if (iResult == 0 && iRightUBound > iLeftUBound)
                    iResult = -1;

            }
            catch {  }
            return iResult;
        }
    }
}
