/*
 * A custom attribute that carries one string key: the constructor stores whatever value it is
 * given, null included, in the public Key field.
 */
using System;
using System.Reflection;

namespace DG.Resources
{
    [Obfuscation(Feature = "renaming", ApplyToMembers = true, Exclude = true, StripAfterObfuscation = true)]
    public class DGLanguageKey : System.Attribute
    {
        #region Public Constructors

        public DGLanguageKey(string key)
        {
            Key = key;
        }

        #endregion Public Constructors

        #region Public Fields

        public String Key;

        #endregion Public Fields
    }
}
