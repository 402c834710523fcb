/*
 * Holds the equipment ID, number and serial for a serial-number match, plus an error text.
 */
using DG.DB.Utils;

namespace SolmeNo
{
    public class ESN_EquipmentBySerial
    {
        public int EquipmentID;
        public string EquipmentNumber;
        public string SerialNumber;
        public string Error;
    }
}
