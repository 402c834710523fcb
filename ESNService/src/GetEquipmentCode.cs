/*
 * Serializable equipment-code records and their list. Each item holds a code, a description and an
 * active flag, with no validation.
 */
namespace PriviLix.GARBERO.ESNService
{
    [System.Serializable()]
    public class GetEquipmentCode : System.Collections.Generic.List<getEquipmentCode> { }

    [System.Serializable()]
    public class getEquipmentCode
    {
        #region Private Members
        private string _equipmentcode = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Defaults to false, so an item built without setting it reads as inactive; the code and
        /// description start as empty strings.
        /// </summary>
        private bool _active;
        #endregion Private Members

        #region Public Properties
        public string _EquipmentCode
        {
            get { return _equipmentcode; }
            set { _equipmentcode = value; }
        }


        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }

        #endregion Public Properties
    }
}
