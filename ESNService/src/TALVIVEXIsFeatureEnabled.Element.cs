/*
 * Defines a serializable record of feature flags, each a bool that is false until set, together
 * with status text that starts as string.Empty and an optional key/value list that starts null.
 * Properties read and write their fields directly, with no logic between flags.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// A single record, not a list; a flag that was never set reads as false.
    /// </summary>
    [Serializable]
    public class talviVexIsFeatureEnabled
    {
        /// <summary>
        /// Each flag is independent, so setting one never changes another.
        /// </summary>
        private bool _serviceableItemsEnabled;
        private bool _encryptedNotesEnabled;
        private bool _trackableHoldCodesEnabled;
        private bool _agentQueuesEnabled;

        private bool _multiCurrencyEnabled;
        
        /// <summary>
        /// Null until assigned, so callers must check it before use.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalParameters;

        public bool ServiceableItemsEnabled
        {
            get { return _serviceableItemsEnabled; }
            set { _serviceableItemsEnabled = value; }
        }

        public bool EncryptedNotesEnabled
        {
            get { return _encryptedNotesEnabled; }
            set { _encryptedNotesEnabled = value; }
        }

        public bool TrackableHoldCodesEnabled
        {
            get { return _trackableHoldCodesEnabled; }
            set { _trackableHoldCodesEnabled = value; }
        }

        public bool AgentQueuesEnabled
        {
            get { return _agentQueuesEnabled; }
            set { _agentQueuesEnabled = value; }
        }

        public bool MultiCurrencyEnabled
        {
            get { return _multiCurrencyEnabled; }
            set { _multiCurrencyEnabled = value; }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _status = string.Empty;

        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }
        private string _statusDescription = string.Empty;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalParameters; }
            set { _additionalParameters = value; }
        }

    }
}
