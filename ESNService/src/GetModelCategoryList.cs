/*
 * Declares a serializable record of a description, a model category and an active flag, plus a
 * list type for many of them. The strings start empty and the flag starts false, and values pass
 * through the properties unchanged.
 */
using System; 
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable]
    // ReSharper disable InconsistentNaming
    public class GetModelCategoryList : List<getModelCategoryList>
    // ReSharper restore InconsistentNaming
    {
    }

    [Serializable]
    // ReSharper disable InconsistentNaming
    public class getModelCategoryList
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
        /// Stored exactly as set, with no trimming or case change, so category lookups done
        /// elsewhere must match character for character.
        /// </summary>
        string _modelCategory = string.Empty;
        public string _ModelCategory
        {
            get
            {
                return _modelCategory;
            }
            set
            {
                _modelCategory = value;
            }
        }
        /// <summary>
        /// Inactive by default, because bool starts false.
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
