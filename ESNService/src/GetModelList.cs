/*
 * Declares two serializable record/list pairs: model entries with a name and an active flag, and
 * category entries with a category code, a description and an active flag. Each list class is an
 * empty List<T> subclass, so adding, indexing and enumeration all come from List<T>.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class GetModelList : System.Collections.Generic.List<getModelList> { }

    [Serializable()]
    public class getModelList
    {
        #region Private Members
        private string _model = string.Empty;
        private bool _active;
        #endregion Private Members

        #region Public Properties
        public string _Model
        {
            get { return _model; }
            set { _model = value; }
        }


        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }
        #endregion Public Properties
    }

    /// <summary>
    /// Same shape as getCategory in GetCategory.cs minus the web-enabled flag; the two types are
    /// separate and nothing converts between them.
    /// </summary>
    [Serializable()]
    public class GetCategoryList : System.Collections.Generic.List<getCategoryList> { }
    [Serializable()]
    public class getCategoryList
    {
        #region Private Members


        /// <summary>
        /// False until set.
        /// </summary>
        private bool _active;
        private string _description = string.Empty;
        private string _category = string.Empty;
        #endregion Private Members

        #region Public Properties

        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }
        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }
        public string _Category
        {
            get { return _category; }
            set { _category = value; }
        }
        #endregion Public Properties
    }
}
