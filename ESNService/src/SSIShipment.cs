/*
 * Defines AddShipmentPackage as a serializable list of addShipmentPackage results, each holding
 * only a status and a status description, both starting empty.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The two class names differ only in the case of the first letter.
    /// </summary>
    [Serializable]
    public class AddShipmentPackage : List<addShipmentPackage> { }

    [Serializable]
    public class addShipmentPackage
    {
        private string status = string.Empty;
        public string Status
        {
            get { return status; }
            set { status = value; }
        }
        private string statusDescription = string.Empty;
        public string StatusDescription
        {
            get { return statusDescription; }
            set { statusDescription = value; }
        }
    }
}
