/*
 * Declares two attributes that attach database mapping details to code. SQLTable gives a class a
 * table key. SQLField gives a property or field a column key, plus flags for nullability and
 * identity value and an optional type override. The shorter SQLField constructors chain to the
 * four-argument one, which fills false, false and null for any argument left out.
 */
using System;

namespace DG.DB.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SQLTable : Attribute
    {
        private string _sKey;

        public SQLTable(string sTableKey)
        {
            Key = sTableKey;
        }

        public string Key
        {
            set { _sKey = value; }
            get { return _sKey; }
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class SQLField : Attribute
    {
        private string _sKey;
        private bool _bIsDBNullable;
        private bool _bIsIDVal;
        private string _sTypeOverride;

        public SQLField(string sValueKey)
            : this(sValueKey, false, false, null)
        {
        }

        public SQLField(string sValueKey, bool bIsDBNullable)
            : this(sValueKey, bIsDBNullable, false, null)
        {
        }

        public SQLField(string sValueKey, bool bIsDBNullable, bool bIsIDVal)
            : this(sValueKey, bIsDBNullable, bIsIDVal, null)

        {
        }


        /// <summary>
        /// Every other constructor ends here, so an omitted TypeOverride is null rather than an
        /// empty string.
        /// </summary>
        public SQLField(string sValueKey, bool bIsDBNullable, bool bIsIDVal, string sTypeOverride)
        {
            Key = sValueKey;
            IsDBNullable = bIsDBNullable;
            IsIDVal = bIsIDVal;
            TypeOverride = sTypeOverride;
        }

        public string Key
        {
            set { _sKey = value; }
            get { return _sKey; }
        }

        public bool IsDBNullable
        {
            set { _bIsDBNullable = value; }
            get { return _bIsDBNullable; }
        }

        public bool IsIDVal
        {
            set { _bIsIDVal = value; }
            get { return _bIsIDVal; }
        }

        public string TypeOverride
        {
            set { _sTypeOverride = value; }
            get { return _sTypeOverride; }
        }
    }
}
