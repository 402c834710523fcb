/*
 * Wraps a List of strings with index access, stack-style Push and Pop, and a membership test.
 */
namespace DG.Utils
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion

    [System.Runtime.InteropServices.ProgId("clsVector_NET.clsVector")]
	public class clsVector
	{
        #region Methods

        public clsVector()
        {
            // If the array is null then initialize it here
            if (this.av == null)
            {
                this.av = new List<String>();
            }
        }


		/// <summary>
		/// Reads return an empty string for negative or out-of-range indexes instead of throwing.
		/// Writes insert at i and shift the later items rather than replacing one.
		/// </summary>
		public string this[int i]
		{
            get
            {
                String strRetVal = String.Empty;
                if (i >= 0)
                {
                    try
                    {
                        strRetVal = av[i];
                    }
                    catch { }
                }
                return strRetVal;
            }
			set
			{
				av.Insert(i, value);
			}
		}

		/// <summary>
		/// Equals the count, which is one past the last index.
		/// </summary>
		public int Last
		{
			get
			{
				return av.Count;
			}
		}

		public void Push(string pushme)
		{
			av.Insert(av.Count, pushme);
		}

		/// <summary>
		/// Throws when the list is empty.
		/// </summary>
		public string Pop()
		{
			string temp = av[av.Count-1];
			av.RemoveAt(av.Count-1);
			return temp;
		}

        /// <summary>
        /// True when no equal string is present; the comparison is case-sensitive.
        /// </summary>
        public bool IsItemUnique(String sCompareString)
        {
            bool bRetVal = false;
            bRetVal = !av.Contains(sCompareString);
            return bRetVal;
        }

        #endregion

        #region Private variables

        private List<String> av;

        #endregion
    }
}
