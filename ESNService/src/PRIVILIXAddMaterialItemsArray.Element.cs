/*
 * Holds the result for one material item: its number, a status message, and whether it was valid.
 */
using System;


namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    public class privilixAddMaterialItemsArray
    {
        public string ItemNumber;
        public string StatusMessage;
        public bool IsValid; 
    }
}
