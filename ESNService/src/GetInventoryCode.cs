/*
 * Serializable inventory-code records and their list. Each item holds a code, a description, a
 * department and an active flag. The department is a free string, and nothing here ties it to any
 * other list in this namespace.
 */
namespace PriviLix.GARBERO.ESNService
{
    [System.Serializable()]
    public class GetInventoryCode : System.Collections.Generic.List<getInventoryCode> { }

    [System.Serializable()]
    public class getInventoryCode
    {
        #region Private Members
        private string _inventorycode = string.Empty;
        private string _description = string.Empty;
        private string _department = string.Empty;
        /// <summary>
        /// Defaults to false; the three strings start empty, so unset values read back as "" rather
        /// than null.
        /// </summary>
        private bool _active;
        #endregion Private Members

        #region Public Properties
        public string _InventoryCode
        {
            get { return _inventorycode; }
            set { _inventorycode = value; }
        }


        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }


        public string _Department
        {
            get { return _department; }
            set { _department = value; }
        }


        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }
        #endregion Public Properties
    }
}
