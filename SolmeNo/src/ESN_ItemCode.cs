/*
 * Holds an item code's ID, starting at IDNull so that an unset code is recognisable, and its code
 * text.
 */
using DG.DB.Utils;

namespace SolmeNo {
    public class ESN_ItemCode {

        public enum CodeType {
            Inventory,
            Equipment,
            Sales,
            Service
        }

        public ESN_ItemCode() {
            ID = DG.DB.Utils.Basic.IDNull;
        }
        public int ID { get; set; }
        public string Code { get; set; }
    }//ItemCode
}
