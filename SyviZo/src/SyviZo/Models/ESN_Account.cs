/*
 * A GL account as plain data; NoteID, CreateDate and LastUpdate are nullable and read null when
 * absent, while NoteCount, AccountID and Active default to 0 or false.
 */
using System;

namespace SyviZo.Models
{
    /// <summary>
    /// GL account record as listed by GetGLAccounts.
    /// </summary>
    public class ESN_Account
    {
        public int AccountID { get; set; }
        public string AccountNumber { get; set; }
        public string AccountName { get; set; }
        public string AccountType { get; set; }
        public string AccountProtectionType { get; set; }
        public string Remarks { get; set; }
        public int? NoteID { get; set; }
        public int NoteCount { get; set; }
        public bool Active { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? LastUpdate { get; set; }
    }
}
