/*
 * A serializable list of talviVexAttachmentDetail2 entries, so several attachment results travel
 * together as one collection.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;
using SolmeNo;
using log4net;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// Collection of attachment results.
    /// </summary>
    [Serializable]
    public class TALVIVEXAttachmentDetail2 : System.Collections.Generic.List<talviVexAttachmentDetail2>
    {
        /// <summary>
        /// The list starts empty; XML serialization needs this public parameterless constructor.
        /// </summary>
        public TALVIVEXAttachmentDetail2() { }
    }
}
