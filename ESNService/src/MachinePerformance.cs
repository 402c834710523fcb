/*
 * Serializable record pairing a status and status description with a file path and extra key/value
 * parameters, plus its List<T> wrapper.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class MachinePerformance : List<machinePerformance> { }

    [Serializable()]
    public class machinePerformance
    {
        #region Private Members
        private string status = string.Empty;
        private string statusDescription = string.Empty;
        private string filePath = string.Empty;
        /// <summary>
        /// Unlike the AdditionalParameters lists on the ticket and attachment types, this one
        /// starts as an empty list. Callers can therefore Add to _AdditionalParameter on a new
        /// instance without a null check, but assigning null through the setter removes that
        /// guarantee. Because it is a list of pairs and not a dictionary, the same key can appear
        /// more than once.
        /// </summary>
        private List<KeyValuePair<string, string>> additionalParameter = new List<KeyValuePair<string, string>>();
        #endregion Private Members

        #region Public Properties
        public string _Status
        {
            get { return status; }
            set { status = value; }
        }

        public string _StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }

        

        public string _FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }

        public List<KeyValuePair<string, string>> _AdditionalParameter
        {
            get { return additionalParameter; }
            set { additionalParameter = value; }
        }

        #endregion Public Properties
    }
}
