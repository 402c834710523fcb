/*
 * Holds the results of an account lookup. Accounts is a serializable list of AccountsResponse
 * objects. Each response carries a status, a description, a record count, extra key/value pairs
 * and the ESN_Account records. The types only store values; nothing here fills, checks or links
 * them.
 */
using System;
using System.Collections.Generic;
using SyviZo.Filters;
using SyviZo.Models;
using SolmeNo;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class Accounts : List<AccountsResponse>
    {
        public Accounts()
        {

        }
    }

    [Serializable]
    public class AccountsResponse
    {
        /// <summary>
        /// Stays null until assigned. Being a list of pairs rather than a dictionary, it keeps
        /// insertion order and allows repeated keys.
        /// </summary>
        private List<KeyValuePair<string, string>> _additionalparameters;

        public List<KeyValuePair<string, string>> AdditionalParameters
        {
            get { return _additionalparameters; }
            set { _additionalparameters = value; }
        }

        /// <summary>
        /// Set on its own; nothing keeps RecordCount equal to Accounts.Count.
        /// </summary>
        private int _recordCount = 0;
        public int RecordCount
        {
            get { return _recordCount; }
            set { _recordCount = value; }
        }

        private string _status = string.Empty;
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        private string _statusDescription = string.Empty;
        public string StatusDescription
        {
            get { return _statusDescription; }
            set { _statusDescription = value; }
        }

        private List<ESN_Account> _Accounts;
        public List<SyviZo.Models.ESN_Account> Accounts
        {
            get { return _Accounts; }
            set { _Accounts = value; }
        }
    }
}
