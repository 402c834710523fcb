namespace DG.Utils
{
    #region Using Directives

    using System;

    #endregion

    /// <summary>
    /// Exposed interface that acts as a collection of AuProperty items, which
    ///		in turn are informational properties about the objects they live in.
    /// </summary>
    public class AuProperties : ICoCollectable
    {
        /// <summary>
        /// Support string for Err.Raise events
        /// </summary>
        private const string ME_NAME = "AuProperties";

        #region Ordinary Data Descriptors

        #region Property (collection) Descriptors

        /// <summary>
        /// Ordered collection of AuProperty
        /// </summary>
        private CoCollection<AuProperty> _m_colProperties = null;

        /// <summary>
        /// Property accessor for _colProperties
        /// </summary>
        private CoCollection<AuProperty> _colProperties
        {
            // Created on first read with keyed access already switched on, because CoCollection
            // refuses to enable keys once it holds items.
            get
            {
                if (this._m_colProperties == null)
                {
                    this._m_colProperties = new CoCollection<AuProperty>();
                    this._m_colProperties.EnableKeyedAccess();
                }
                return this._m_colProperties;
            }
            // A collection assigned here is used as given; keyed access is not enabled on it, so
            // later keyed adds and lookups throw unless the caller enabled it.
            set
            {
                this._m_colProperties = value;
            }
        }


        #endregion

        #endregion

        #region Public methods

        #region collection manipulation methods

        /// <summary>
        /// CoCollection funtion 
        /// </summary>
        public void Clear()
        {
            this._colProperties.Clear();
        }

        /// <summary>
        /// CoCollection funtion 
        /// </summary>
        public int Count
        {
            get
            {
                return this._colProperties.Count;
            }
        }


        /// <summary>
        /// Add a generic object to the _colProperties collection.
        /// </summary>
        /// <param name="strName">The name of the new Property.</param>
        /// <param name="oValue">The value of the new property.</param>
        /// <returns>AuProperty type object that is the new addition to collection</returns>
        public AuProperty AddObject(String strName, Object oValue)
        {
            AuProperty newItem = new AuProperty();
            newItem.Name = strName;
            newItem.Value = oValue;
            // The name is also the key, so adding a second property with the same name throws from
            // the key dictionary and nothing is appended. An empty name is stored without a key
            // and can only be reached by index.
            this._colProperties.Add(newItem, strName);
            return newItem;
        }

        /// <summary>
        /// Add a boolean object to the _colProperties collection  Is effectively wraps AddObject.
        /// </summary>
        /// <param name="strName">Name of the boolean value.</param>
        /// <param name="bValue">Boolean value.</param>
        /// <returns>AuProperty type object that is the new addition to collection</returns>
        public AuProperty AddBool(String strName, Boolean bValue)
        {
            // Booleans are stored as 1 or 0, not as Boolean, so ValueString returns "1" or "0" and
            // ValueInt returns the number.
            return AddObject(strName, bValue ? 1 : 0);
        }


        /// <summary>
        /// Add an integer object to the _colProperties collection  Is effectively wraps AddObject.
        /// </summary>
        /// <param name="strName">Name of the integer value.</param>
        /// <param name="iValue">Integer value.</param>
        /// <returns>AuProperty type object that is the new addition to collection</returns>
        public AuProperty AddInt(String strName, int iValue)
        {
            return AddObject(strName, iValue);
        }

        /// <summary>
        /// Add a string object to the _colProperties collection  Is effectively wraps AddObject.
        /// </summary>
        /// <param name="strName">Name of the string value.</param>
        /// <param name="sValue">String value.</param>
        /// <returns>AuProperty type object that is the new addition to collection</returns>
        public AuProperty AddString(String strName, String sValue)
        {
            return AddObject(strName, sValue);
        }

        /// <summary>
        /// Add a double object to the _colProperties collection  Is effectively wraps AddObject.
        /// </summary>
        /// <param name="strName">Name of the double value.</param>
        /// <param name="dblValue">double value.</param>
        /// <returns>AuProperty type object that is the new addition to collection</returns>
        public AuProperty AddDouble(String strName, Double dblValue)
        {
            return AddObject(strName, dblValue);
        }     

        #endregion

        #region Access Shortcuts

        /// <summary>
        /// Return a boolean that is keyed by name from the _colProperties
        /// </summary>
        /// <param name="strKey">string that is the name of the property.</param>
        /// <returns>The value of the property as a boolean.</returns>
        public Boolean ValueBool(String strKey)
        {
            // An unknown key makes the key lookup throw rather than return false.
            Object oVariant = _colProperties.get_ItemByKey(strKey).Value;
            if (oVariant == null || string.IsNullOrEmpty(oVariant.ToString()))
                return false;

            int iValueFromParse = 0;
            // Any integer text counts: 0 is false and any other value, for example "-3" or "2", is
            // true.
            if (int.TryParse(oVariant.ToString(), out iValueFromParse)) {
                if(iValueFromParse == 0){
                    return false;
                }else{
                    return true;
                }
            }

            // Reached only for non-integer text; "True"/"False" convert, while text such as "yes"
            // makes Convert.ToBoolean throw FormatException.
            return Convert.ToBoolean(oVariant);
        }

        /// <summary>
        /// Return an integer that is keyed by name from the _colProperties
        /// </summary>
        /// <param name="strKey">string that is the name of the property.</param>
        /// <returns>The value of the property as an integer.</returns>
        public int ValueInt(String strKey)
        {
            int iValue = 0;
            // A null Value throws here when ToString is called; unparsable text, or a number
            // outside the int range such as "3000000000", gives 0 instead.
            if (int.TryParse(_colProperties.get_ItemByKey(strKey).Value.ToString(), out iValue))
            {
                return iValue;
            }

            return 0;
        }

        /// <summary>
        /// Return a double that is keyed by name from the _colProperties
        /// </summary>
        /// <param name="strKey">string that is the name of the property.</param>
        /// <returns>The value of the property as a double.</returns>
        public Double ValueDouble(String strKey)
        {
            double dValue = 0;
            // Parsing uses the current culture, so "1,5" and "1.5" can read differently by locale;
            // a null Value throws.
            if (double.TryParse(_colProperties.get_ItemByKey(strKey).Value.ToString(), out dValue))
            {
                return dValue;
            }

            return 0;
        }

        /// <summary>
        /// Return a string that is keyed by name from the _colProperties
        /// </summary>
        /// <param name="strKey">string that is the name of the property.</param>
        /// <returns>The value of the property as a string.</returns>
        public String ValueString(String strKey)
        {
            Object oValue = _colProperties.get_ItemByKey(strKey).Value;
            if (oValue == null)
            {
                // A null value comes back as an empty string, unlike ValueInt and ValueDouble,
                // which throw on null.
                oValue = "";
            }
            return oValue.ToString();
        }

        /// <summary>
        /// Return a string that is found by index in the _colProperties
        /// </summary>
        /// <param name="iIndex">int that denotes the index.</param>
        /// <returns>The value of the property as a string.</returns>
        public String ValueString(int iIndex)
        {
            Object oValue = _colProperties[iIndex].Value;
            if (oValue == null)
            {
                oValue = "";
            }
            return oValue.ToString();
        }

        #endregion

        #region collection property operations

        /// <summary>
        /// Returns an AuProperty from _colProperties dictionary, based on a lookup key.
        ///		Example:  pPropertyObject = thisInstance.Property("thirst");
        /// </summary>
        /// <param name="strKey">The string representation of the key used to lookup property.</param>
        /// <returns>Returns an AuProperty from _colProperties dictionary, based on a lookup key.</returns>
        public AuProperty Property(String strKey)
        {
            return _colProperties.get_ItemByKey(strKey);
        }

        /// <summary>
        /// Returns an AuProperty from _colProperties dictionary, based on a lookup index.
        ///		Example:  pPropertyObject = thisInstance.Property(123);
        /// </summary>
        /// <param name="iIndex">The value of the index used to lookup property.</param>
        /// <returns>Returns an AuProperty from _colProperties dictionary, based on a lookup index.</returns>
        public AuProperty Property(int iIndex)
        {
            return _colProperties[iIndex];
        }


        /// <summary>
        /// Removes an AuProperty from _colProperties dictionary, based on a lookup key.
        ///		Example:  thisInstance.PropertyRemove("thirst");
        /// </summary>
        /// <param name="strKey">The string representation of the key used to lookup property.</param>
        public void PropertyRemove(String strKey)
        {
            // A missing key throws from the key dictionary.
            _colProperties.Remove(strKey);
        }

        /// <summary>
        /// Removes an AuProperty from _colProperties dictionary, based on a lookup index.
        ///		Example:  thisInstance.PropertyRemove(123);
        /// </summary>
        /// <param name="iIndex">The value of the index used to lookup property.</param>
        public void PropertyRemove(int iIndex)
        {
            _colProperties.Remove(iIndex);
        }


        #endregion

        /// <summary>
        /// This definition, is interface independant.  Compare these instances and return true if
        ///		they are effectively the same data
        /// </summary>
        /// <param name="rhs">AuProperties type object.  The object on the right side of the comparison.</param>
        /// <returns>Boolean true if rhs equals the local object, false if not.</returns>
        public Boolean Equals(AuProperties rhs)
        {
            Boolean bReturnVal = true;
            // One-directional: only this instance's names are checked, so an rhs with extra
            // properties still compares equal. A name missing from rhs throws, and a null Value on
            // either side throws at ToString.
            for (int i = 0; i < this.Count; i++)
            {
                // Values are compared as text, so 1 stored as int equals "1" stored as string, and
                // AddBool(true) equals AddInt(1).
                if (this.Property(i).Value.ToString() != rhs.Property(this.Property(i).Name).Value.ToString())
                {
                    bReturnVal = false;
                    break;
                }
            }
            return bReturnVal;
        }

        #endregion

    }
}
