/*
 * Describes the XML read by XmlSerializer for per-form overrides. A Form element carries a name
 * attribute and a Controls list, and each Control entry has a name attribute and a
 * MnemonicPosition element.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace DG.Resources
{
    public class Serialization
    {
        #region Public Classes
        
        public class Form
        {
            #region Public Fields

            [XmlAttribute(AttributeName = "name")]
            public String name = "";

            public List<Control> Controls = new List<Control>();

            #endregion Public Fields
        }

        public class Control
        {
            #region Public Fields

            [XmlAttribute(AttributeName = "name")]
            public String name = "";

            /// <summary>
            /// Stays -1 when the element is absent, which means no override.
            /// </summary>
            public int MnemonicPosition = -1;

            #endregion Public Fields
        }
        
        #endregion Public Classes
    }
}
