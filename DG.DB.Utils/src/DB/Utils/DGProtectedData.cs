/*
 * Stores and checks protected values, such as login passwords, in the ProtectedData table, keyed
 * by name and category. DGProtectedDataValue adds a category to the library's value type.
 * DGProtectedData.Get reads a row into one, and Set inserts or updates the row. TestValue first
 * refuses attempts while a user is locked out, then compares the candidate against the stored
 * value, records the outcome in ProtectedDataFailures, and on a match re-stores the value in the
 * preferred encryption type. Lockout limits come from ProtectedDataContexts, keyed by the
 * RequestContext member name.
 */
using System;
using System.Linq;
using DG.Common.Utils.Encryption;

namespace DG.DB.Utils
{
    public class DGProtectedDataValue : DG.Common.Utils.Encryption.ProtectedDataValue
    {
        public enum enmCategory
        {
            /// <summary>
            /// These numbers are what gets stored in CategoryID. The aliases below share value 1,
            /// so they read and write the same rows as EautomateLogin.
            /// </summary>
            EautomateLogin = 1, EinfoLogin = 2,
            // The CoUsers login password under the names newer callers use.
            UserAccount = EautomateLogin, CoUserPassword = EautomateLogin
        }

        protected DGProtectedDataValue.enmCategory _Category;

        private DGProtectedDataValue()
            : base()
        {
        }

        /// <summary>
        /// The private constructors leave _Category at its default. The public ones below chain to
        /// the parameterless constructor and set the category themselves.
        /// </summary>
        private DGProtectedDataValue(string Name, DG.Common.Utils.Encryption.ProtectedDataValue.enmType Type)
            : base(Name, Type)
        {
            _Type = Type;
            _Name = Name;
        }

        private DGProtectedDataValue(string Name, DG.Common.Utils.Encryption.ProtectedDataValue.enmType Type, string PlainValue)
            : this(Name, Type)
        {
            base.PlainValue = PlainValue;
        }

        private DGProtectedDataValue(string Name, DG.Common.Utils.Encryption.ProtectedDataValue.enmType Type, byte[] ProcessedValue, byte[] Salt)
            : this(Name, Type)
        {
            this.Salt = Salt;
            this.ProcessedValue = ProcessedValue;
        }

        public DGProtectedDataValue(DGProtectedDataValue.enmCategory Category, string Name, DG.Common.Utils.Encryption.ProtectedDataValue.enmType Type)
            : this()
        {
            _Category = Category;
            _Type = Type;
            _Name = Name;
        }

        public DGProtectedDataValue(DGProtectedDataValue.enmCategory Category, string Name, DG.Common.Utils.Encryption.ProtectedDataValue.enmType Type, string PlainValue)
            : this(Category, Name, Type)
        {
            base.PlainValue = PlainValue;
        }

        /// <summary>
        /// Used by Get to rebuild a stored value from its processed bytes and salt without knowing
        /// the plain text.
        /// </summary>
        public DGProtectedDataValue(DGProtectedDataValue.enmCategory Category, string Name, DG.Common.Utils.Encryption.ProtectedDataValue.enmType Type, byte[] ProcessedValue, byte[] Salt)
            : this(Category, Name, Type)
        {
            this.Salt = Salt;
            this.ProcessedValue = ProcessedValue;
        }

        /// <summary>
        /// Declared with new, so this category is seen only when the object is typed as
        /// DGProtectedDataValue; through a base-class reference the base member is used instead.
        /// </summary>
        public new DGProtectedDataValue.enmCategory Category
        {
            get { return _Category; }
        }
    }

    public class DGProtectedData
    {
        public enum RequestContext
        {
            other = 0,
            eautomate = 1,
            eadmin = 2,
            pip = 3,
            einfo = 4,
            WPUser = 5,
            CoUserPassword = 6,
        }

        public static readonly ProtectedDataValue.enmType enPreferredOneWayEncType = ProtectedDataValue.enmType.OneWay_SHA256;
        public static readonly ProtectedDataValue.enmType enPreferredReversibleEncType = ProtectedDataValue.enmType.Reversible_TripleDES;
        private static DGProtectedData _StaticInstance = null;
        /// <summary>
        /// Created on first access and reused afterwards; UpdateStorageType writes through this
        /// instance.
        /// </summary>
        public static DGProtectedData Instance
        {
            get
            {
                if (_StaticInstance == null)
                    _StaticInstance = new DGProtectedData();
                return _StaticInstance;
            }
        }

        /// <summary>
        /// Returns null when no row has this name and category. Otherwise the stored bytes, salt
        /// and EncType number are wrapped as they are, with no decryption.
        /// </summary>
        public DGProtectedDataValue Get(DGProtectedDataValue.enmCategory Category, string Name)
        {
            DGProtectedDataValue Value = null;
            SQLString sqlCommand = new SQLString(@"
SELECT pd.Value, pd.Salt, pd.EncType
FROM ProtectedData pd
WHERE pd.Name = [@Name] AND pd.CategoryID = [@Category]
");
            sqlCommand.addString("@Name", Name);
            sqlCommand.addInt("@Category", (int)Category);

            Results results;
            if (Connection.ExecuteSQLStringWithRs(sqlCommand, out results))
            {
                Value = new DGProtectedDataValue(Category, Name, (DG.Common.Utils.Encryption.ProtectedDataValue.enmType)results.FieldValueInt("EncType"), results.FieldValueBinary("Value"), results.FieldValueBinary("Salt"));
            }
            Connection.CloseResults(results);
            return Value;
        }

        public void Set(DGProtectedDataValue value)
        {
            // One round trip that updates the row for this name and category if it exists and
            // inserts it otherwise. Repeated calls therefore keep updating the same row instead of
            // adding new ones.
            SQLString sqlCommand = new SQLString(@"
IF EXISTS(
SELECT TOP 1 Value
FROM ProtectedData pd
WHERE pd.Name = [@Name] AND pd.CategoryID = [@Category])
BEGIN 
    UPDATE ProtectedData SET
    EncType = [@Type],
    Value = [@Value],    
    Salt = [@Salt]
    WHERE Name = [@Name] AND CategoryID = [@Category]
END
ELSE
BEGIN
    INSERT INTO ProtectedData (Name, CategoryID, EncType, Value, Salt) VALUES (
    [@Name],
    [@Category],
    [@Type],
    [@Value],
    [@Salt])
END
");

            sqlCommand.addString("@Name", value.Name);
            sqlCommand.addInt("@Category", (int)value.Category);
            sqlCommand.addInt("@Type", (int)value.Type);
            sqlCommand.addBinary("@Value", value.ProcessedValue);
            sqlCommand.addBinary("@Salt", value.Salt);

            Connection.ExecuteSQLString(sqlCommand);
        }

        /// <summary>
        /// Tests the password text passed in against the stored value.
        /// </summary>
        /// <returns>True, if testValue gives a match during a full match comparison.
        /// False, otherwise.</returns>
        public bool TestValue(RequestContext Context, string User, DGProtectedDataValue.enmCategory enCategory, string ValueName, string testValue)
        {
            // A missing row comes back as null, which the overload below turns into an
            // AssertionFailedException.
            DGProtectedDataValue realvalue = Get(enCategory, ValueName);
            return TestValue(Context, User, realvalue, testValue);
        }
        /// <summary>
        /// Tests the password text passed in against the stored value.
        /// </summary>
        /// <returns>True, if testValue gives a match during a full match comparison.
        /// False, otherwise.</returns>
        public bool TestValue(RequestContext Context, string User, DGProtectedDataValue realvalue, string testValue)
        {
            bool testResult = false;

            if (realvalue == null)
            {
                throw new DG.Exceptions.AssertionFailedException("Cannot compare to nonexistant key value in DGProtectedStorage for user "+User+".");
            }

            // The lockout check comes before any comparison, so while a user is locked even a
            // correct value fails. Callers in the eautomate and eadmin contexts get an exception;
            // every other context simply gets false.
            if (HasAccessFailure(Context, User))
            {
                if (Context == RequestContext.eautomate || Context == RequestContext.eadmin)
                    throw new DG.Exceptions.InvalidUserException("Security restriction:  login attempts are temporarily locked out because of too many consecutive failures.");
                else
                    return false;
            }

            // The candidate copies the stored category, name, type and salt, so both values are
            // processed with the same settings before CompareTo.
            DGProtectedDataValue requestVal = new DGProtectedDataValue(realvalue.Category, realvalue.Name, realvalue.Type);
            requestVal.Salt = realvalue.Salt;
            requestVal.PlainValue = testValue;

            testResult = realvalue.CompareTo(requestVal);
            // Every attempt, successful or not, goes through SetAccessFailure: a failure is
            // recorded and a success clears the failure count.
            SetAccessFailure(Context, User, realvalue.Name, testResult);

            // Storage is upgraded only after a successful match, since only then is testValue
            // known to be the real value. For example, a login stored as Reversible_TripleDES is
            // re-stored as OneWay_SHA256 after the user's next correct entry.
            if (testResult)
            {
                UpdateStorageType(realvalue, testValue);
            }
            return testResult;
        }

        public void UpdateStorageType(DGProtectedDataValue realvalue, string actualValue)
        {
            // Login categories, including the two aliases with value 1, move to the preferred
            // one-way type; every other category moves to the preferred reversible type. Values
            // already stored in their preferred type are not rewritten.
            switch (realvalue.Category)
            {
                case DGProtectedDataValue.enmCategory.EautomateLogin:
                case DGProtectedDataValue.enmCategory.EinfoLogin:
                    if (realvalue.Type != enPreferredOneWayEncType)
                        Instance.Set(new DGProtectedDataValue(realvalue.Category, realvalue.Name, enPreferredOneWayEncType, actualValue));
                    break;
                default:
                    if (realvalue.Type != enPreferredReversibleEncType)
                        Instance.Set(new DGProtectedDataValue(realvalue.Category, realvalue.Name, enPreferredReversibleEncType, actualValue));
                    break;
            }
        }

        private void SetAccessFailure(RequestContext Context, string User, string Name, bool bSuccess)
        {
            if (!bSuccess)
            {
                // These defaults apply when no ProtectedDataContexts row has this context name. A
                // row whose limits are null gets the same 3 and 5 from COALESCE.
                int MaxFails = 3;
                int LockoutMinutes = 5;
                // The SQL below resets the count to 1 when the previous failure came after a
                // lockout had been set. The row is only changed once EnabledAfter has passed, so
                // failures made during a lockout do not extend it. Lockout starts when FailCount
                // exceeds MaxFails: with 3, the fourth failure locks the user for LockoutMinutes.
                // The final UPDATE filters by user and context, so it applies only to that user's
                // row in this context.
                SQLString s = new SQLString(@"
SELECT TOP 1 COALESCE(ProtectedDataFailMax, 3) AS ProtectedDataFailMax, Coalesce(ProtectedDataLockoutMinutes, 5) AS ProtectedDataLockoutMinutes
FROM ProtectedDataContexts c 
WHERE c.Name = [@Context]");
                // The enum member name, for example eautomate, is the lookup key, so renaming a
                // member separates it from its stored rows.
                s.addString("@Context", Context.ToString());
                Results rs;
                if (Connection.ExecuteSQLStringWithRs(s, out rs))
                {
                    MaxFails = rs.FieldValueInt("ProtectedDataFailMax");
                    LockoutMinutes = rs.FieldValueInt("ProtectedDataLockoutMinutes");
                }
                Connection.CloseResults(rs);
                s.Reset();
                // A user with no row yet gets one with FailCount 1 and EnabledAfter set to now.
                // That first failure therefore locks the user only when MaxFails is 0, since 1 >
                // 0.
                s.Append(@"
DECLARE @ld_Now DATETIME
SELECT @ld_Now = GETDATE()
IF EXISTS(
SELECT TOP 1 l.Name
FROM ProtectedDataFailures l
WHERE l.Name = [@User] AND l.Context = [@Context])
BEGIN 
    UPDATE ProtectedDataFailures SET
        FailCount = (CASE WHEN DATEDIFF(second, FailDate, EnabledAfter) > 0 THEN 1 ELSE FailCount+1 END),
        FailDate = @ld_Now,
        FailedName = [@Name]
    WHERE Name = [@User] AND Context = [@Context] AND DATEDIFF(s, @ld_Now, EnabledAfter) <= 0
END
ELSE
BEGIN
    INSERT INTO ProtectedDataFailures (Name, Context, FailCount, FailDate, FailedName, EnabledAfter) VALUES (
        [@User],
        [@Context],
        1,
        @ld_Now,
        [@Name],
        @ld_Now )
END

UPDATE ProtectedDataFailures SET
    EnabledAfter = (CASE WHEN FailCount > [@MaxFails] THEN DATEADD(minute, [@LockoutMinutes], @ld_Now) ELSE @ld_Now END) 
WHERE Name = [@User] AND Context = [@Context]

");
                s.addString("@User", User);
                s.addString("@Context", Context.ToString());
                s.addInt("@LockoutMinutes", LockoutMinutes);
                s.addInt("@MaxFails", MaxFails);
                s.addString("@Name", Name);
                Connection.ExecuteSQLString(s);
            }
            else
            {
                // A match ends the run of failures, so only consecutive failures lead to a lockout.
                SQLString s = new SQLString(@"
UPDATE ProtectedDataFailures SET
    FailCount = 0
WHERE Name = [@User] AND Context = [@Context]");
                s.addString("@User", User);
                s.addString("@Context", Context.ToString());
                Connection.ExecuteSQLString(s);
            }
        }

        private bool HasAccessFailure(RequestContext Context, string User)
        {
            // Reports disabled when the context row has Enabled = 0 or the user's EnabledAfter is
            // still in the future. When neither row exists, SUM returns NULL, the CASE falls
            // through to 0, and the user counts as not locked.
            SQLString s = new SQLString(@"
SELECT CONVERT(BIT,CASE WHEN SUM(COALESCE(der.Disabled,0)) > 0 THEN 1 ELSE 0 END) AS Disabled FROM
(
	SELECT CASE WHEN c.Enabled = 0 THEN 1 ELSE 0 END AS Disabled
	FROM ProtectedDataContexts c
	WHERE c.Name = [@Context]
	UNION ALL
	SELECT CASE WHEN DATEDIFF(second, GETDATE(), l.EnabledAfter) > 0 THEN 1 ELSE 0 END AS Disabled
	FROM ProtectedDataFailures l
	WHERE l.Name = [@User] AND l.Context = [@Context]
) der");
            s.addString("@Context", Context.ToString());
            s.addString("@User", User);
            return Connection.GetSingleDBValueNZBool(s.getSQLString());
        }

        /// <summary>
        /// Enum.IsDefined on a string matches member names only, and case-sensitively. So "einfo"
        /// maps to einfo, while "EINFO" or "4" fall back to other.
        /// </summary>
        public static RequestContext ParseContext(string sContext)
        {
            RequestContext RC = RequestContext.other;
            if (System.Enum.IsDefined(typeof(RequestContext), sContext))
            {
                return (RequestContext)Enum.Parse(typeof(RequestContext), sContext);
            }
            return RC;
        }
    }
}
