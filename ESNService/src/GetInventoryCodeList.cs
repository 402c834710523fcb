/*
 * Declares a serializable record of a description, an inventory code and an active flag, plus a
 * list type for a sequence of them. The strings start empty and the flag starts false, and the
 * properties pass values through without checking them.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetInventoryCodeList : List<getInventoryCodeList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getInventoryCodeList
    {
        string _description = string.Empty;
        public string _Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
        /// <summary>
        /// The code is stored exactly as set: no trimming and no case change, so two codes that
        /// differ only in spacing are kept as distinct values.
        /// </summary>
        private string _inventoryCode = string.Empty;
        public string _InventoryCode
        {
            get
            {
                return _inventoryCode;
            }
            set {
                _inventoryCode = value;
            }
        }
        /// <summary>
        /// An unset record reads as inactive because bool defaults to false.
        /// </summary>
        bool _active = false;
        public bool _Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }
    }
    // ReSharper restore InconsistentNaming
}
