/*
 * Holds a unit of measure's ID, starting at IDNull, and its TextID.
 */
using DG.DB.Utils;

namespace SolmeNo {
    public class ESN_UnitOfMeasure {
        public ESN_UnitOfMeasure() {
            ID = DG.DB.Utils.Basic.IDNull;
        }
        public int ID { get; set; }
        public string TextID { get; set; }
    }
}
