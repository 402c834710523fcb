/*
 * Result shape for a problem-code history query: each entry carries a status, its description, and
 * a list of past problem codes, each code with its own description and optional extras.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    #region TALVIVEXGetProblemCodeHistory
    [Serializable]
    public class TALVIVEXGetProblemCodeHistory : List<talviVexGetProblemCodeHistory>
    {
    }
    [Serializable]
    public class talviVexGetProblemCodeHistory
    {
        /// <summary>
        /// No initializer, so the history list is null until assigned; check it before iterating.
        /// </summary>
        private ProblemCodeHistoryArray _problemCodeHistoryArray;
        private string _status = string.Empty;
        private string _statusDescription = string.Empty;
        private List<KeyValuePair<string, string>> _additionalParameters;

        /// <summary>
        /// The problem-code list is read and written through the property named
        /// ResolutionCodeHistory.
        /// </summary>
        public ProblemCodeHistoryArray ResolutionCodeHistory
        {
            get { return _problemCodeHistoryArray; }
            set { _problemCodeHistoryArray = value; }
        }
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    /// <summary>
    /// A plain List of problemCodeHistory entries with no members of its own.
    /// </summary>
    [Serializable]
    public class ProblemCodeHistoryArray : List<problemCodeHistory>
    {
    }
    [Serializable]
    public class problemCodeHistory
    {
        /// <summary>
        /// Code and description start empty, not null, on a new entry.
        /// </summary>
        private string _problemCode = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Null until assigned, unlike the two strings.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;
        public string ProblemCode
        {
            get { return _problemCode; }
            set { _problemCode = value; }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }
    }
    #endregion
}
