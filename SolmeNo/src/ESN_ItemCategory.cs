/*
 * Holds an item category's ID, starting at IDNull, and its name.
 */
using DG.DB.Utils;

namespace SolmeNo {
    public class ESN_ItemCategory {
        public ESN_ItemCategory() {
            CategoryID = DG.DB.Utils.Basic.IDNull;
        }
        public int CategoryID { get; set; }
        public string Category { get; set; }
    }

}
