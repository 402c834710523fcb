/*
 * Holds a model category's ID, starting at IDNull until assigned, and its name.
 */
using DG.DB.Utils;

namespace SolmeNo {
    public class ESN_ModelCategory {
        public ESN_ModelCategory() {
            ModelCategoryID = DG.DB.Utils.Basic.IDNull;
        }

        public int ModelCategoryID { get; set; }
        public string ModelCategory { get; set; }
    }//ModelCategory
}
