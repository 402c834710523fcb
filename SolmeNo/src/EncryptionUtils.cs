/*
 * Decides which note types a user may see and provides the note-type lookup and cipher classes
 * used with encrypted notes. PermittedNoteTypes maps the user ID to an agent, loads that agent's
 * note types and keeps each unencrypted type plus each encrypted type whose PermittedUsers list is
 * null or names the user. The dictionary value records whether the type is encrypted.
 * NoteEncryptionInfo resolves a TypeID and UpdatorID either from an existing note row or from a
 * type name, preferring a type found in that dictionary. NoteDetailEncryptor keys its cipher with
 * UpdatorID, NoteTypeEncryptor with a fixed phrase.
 */
using DG.DB;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace SolmeNo
{
    public class EncryptionUtils
    {
        public static Dictionary<int, bool> PermittedNoteTypes(string userid)
        {
            Dictionary<int, bool> retval = new Dictionary<int, bool>();
            Command cmd = new Command();
            Results r;
            // Stays -1 when the user ID has no SHAgents row, and -1 is then passed to the
            // procedure.
            int agentid = -1;
            SQLString s = new SQLString("SELECT AgentID FROM SHAgents WHERE UserID=[@UserID]");
            s.addString("@UserID", userid);
            if (Connection.ExecuteSQLStringWithRs(s, out r))
            {
                // Reads column 0 of the first row only.
                agentid = r.FieldValueInt(0);
            }
            Connection.CloseResults(r);
            cmd.SetProcedure("[ESN].[Shared_LoadNoteTypes]");
            cmd.AddInt("@TechnicianID", agentid);
            if (Connection.ExecuteCommandWithRs(cmd, out r))
            {
                while (r.HasMoreRecords())
                {
                    int typeid = r.FieldValueInt("NoteTypeID");
                    bool encrypted = r.FieldValueBool("IsEncrypted");
                    bool includeType = false;
                    if (encrypted)
                    {
                        // A null PermittedUsers column on an encrypted type opens it to every
                        // user.
                        if (r.FieldValueIsNull("PermittedUsers"))
                        {
                            includeType = true;
                        }
                        else
                        {
                            NoteTypeEncryptor encryptor = new NoteTypeEncryptor();
                            string users = encryptor.Decrypt(r.FieldValueString("PermittedUsers"));
                            // Pads the user ID with spaces to 8 characters and wraps both sides in
                            // commas, comparing in upper case. Example: user abc becomes ",ABC
                            // ," and matches the list "XY      ,ABC     ".
                            if (("," + users + ",").ToUpper().Contains("," + userid.ToUpper().PadRight(8, ' ') + ","))
                            {
                                includeType = true;
                            }
                        }
                    }
                    // if not encrypted then everyone can see it
                    // if including type, the add it, but dont bother with encrypted values
                    // but turn encrypted notes into unencrypted notes
                    if ((!encrypted) || (includeType))
                    {
                        try
                        {
                            // Dictionary.Add throws on a duplicate key and the empty catch
                            // swallows it, so the first row for a NoteTypeID wins.
                            retval.Add(typeid, encrypted);
                        }
                        catch { }
                    }
                    r.MoveNext();
                }
            }
            Connection.CloseResults(r);
            return retval;
        }
    }

    public class NoteEncryptionInfo
    {
        #region ------------------------- Constructors --------------------------------

        public NoteEncryptionInfo()
        {
        }

        /// <summary>
        /// Defaults the table to SCContractDetailNoteDetails.
        /// </summary>
        public NoteEncryptionInfo(int NoteDetailID) :
            this(NoteDetailID, "SCContractDetailNoteDetails")
        {
        }

        public NoteEncryptionInfo(int NoteDetailID, string table)
        {
            // A name that fails the pattern ends the constructor early, leaving TypeID at -1 and
            // UpdatorID at its initial value.
            if (!IsSafeTableName(table))
            {
                return;
            }
            Results rs = null;
            try
            {
                // The table name is joined into the SQL text, which is why the pattern check runs
                // first; the note ID goes in as a parameter.
                SQLString sql = new SQLString("SELECT TypeID, UpdatorID FROM "
                        + table + " WHERE NoteDetailID=[@NoteDetailID]");
                sql.addInt("@NoteDetailID", NoteDetailID);
                if (Connection.ExecuteSQLStringWithRs(sql, out rs))
                {
                    TypeID = rs.FieldValueInt("TypeID");
                    // Only the first row is used. UpdatorID is trimmed, and NoteDetailEncryptor
                    // takes this value as its key phrase.
                    UpdatorID = rs.FieldValueString("UpdatorID").Trim();
                }
            }
            finally
            {
                Connection.CloseResults(rs);
            }
        }

        public NoteEncryptionInfo(string NoteType, string userid,
                Dictionary<int,bool> PermittedNoteTypes)
        {
            Results rs = null;
            UpdatorID = userid.Trim();
            try
            {
                // Returns rows highest NoteTypeID first, with CNT (the number of types sharing the
                // name) repeated on each row.
                SQLString sql = new SQLString(
                    "SELECT NoteTypeID,"
                    + "(SELECT COUNT(NoteType) FROM SHNoteTypes"
                        + " WHERE NoteType = [@NoteType]) AS [CNT]"
                    + " FROM SHNoteTypes WHERE NoteType = [@NoteType]"
                    + " ORDER BY NoteTypeID DESC");
                sql.addString("@NoteType", NoteType);
                int firsttype = -1;
                if (Connection.ExecuteSQLStringWithRs(sql, out rs))
                {
                    // A unique name takes its ID at once without consulting PermittedNoteTypes;
                    // the finally block still closes the results.
                    if (1 == rs.FieldValueInt("CNT"))
                    {
                        TypeID = rs.FieldValueInt("NoteTypeID");
                        return;
                    }
                    while (rs.HasMoreRecords())
                    {
                        int typeid = rs.FieldValueInt("NoteTypeID");
                        // Example: IDs 12, 9 and 4 share the name and only 9 is permitted.
                        // firsttype becomes 12 on the first row and 9 on the second, where the
                        // loop stops. With none permitted, the highest ID (12) is kept.
                        if (firsttype < 1)
                        {
                            firsttype = typeid;
                        }
                        if (PermittedNoteTypes.ContainsKey(typeid))
                        {
                            firsttype = typeid;
                            break;
                        }
                        rs.MoveNext();
                    }
                    TypeID = firsttype;
                }
            }
            finally
            {
                Connection.CloseResults(rs);
            }
        }

        /// <summary>
        /// Accepts one or more dot-separated parts, each either a bracketed name of letters,
        /// digits, underscores and spaces, or a bare identifier starting with a letter or
        /// underscore. For example, dbo.[Note Details] passes, while any semicolon or quote fails.
        /// Null returns false.
        /// </summary>
        private static bool IsSafeTableName(string table)
        {
            return table != null && Regex.IsMatch(table,
                @"^(\[[A-Za-z0-9_ ]+\]|[A-Za-z_][A-Za-z0-9_]*)(\.(\[[A-Za-z0-9_ ]+\]|[A-Za-z_][A-Za-z0-9_]*))*$");
        }

        #endregion

        #region ----------------- Persistent Variable Accessors -----------------------

        /// <summary>
        /// -1 marks a TypeID that no lookup has set.
        /// </summary>
        private int typeID = -1;
        private string updatorID = String.Empty;

        public int TypeID
        {
            get { return typeID; }
            set { typeID = value; }
        }
        public string UpdatorID
        {
            get { return updatorID; }
            set { updatorID = value; }
        }
        #endregion
    }

    public class NoteTypeEncryptor : RijndaelEncryptor
    {
        public NoteTypeEncryptor()
            : base("<NOTE_TYPE_KEY_PHRASE>")
        {
        }
    }

    /// <summary>
    /// Each note's cipher is keyed by the UpdatorID of its NoteEncryptionInfo.
    /// </summary>
    public class NoteDetailEncryptor : RijndaelEncryptor
    {
        public NoteDetailEncryptor(NoteEncryptionInfo EncryptionInfo)
            : base(EncryptionInfo.UpdatorID)
        {
        }
    }

    /// <summary>
    /// All cipher work is inherited from RijndaelHelper; this class only forwards the key phrase.
    /// </summary>
    public class RijndaelEncryptor : DG.Common.Utils.Encryption.RijndaelHelper
    {
        public RijndaelEncryptor(string keyPhrase)
            : base(keyPhrase)
        {
        }
    }
}
