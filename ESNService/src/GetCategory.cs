/*
 * Serializable category records and their list. Each getCategory pairs a category code and
 * description with web-enabled and active flags. Items are plain property bags with no checks, so
 * the code that fills the list decides which values are valid.
 */
namespace PriviLix.GARBERO.ESNService
{
    [System.Serializable()]
    public class GetCategory : System.Collections.Generic.List<getCategory> { }

    [System.Serializable()]
    public class getCategory
    {
        #region Private Members
        private string _category = string.Empty;
        private string _description = string.Empty;
        /// <summary>
        /// Both flags default to false, so a new item reads as inactive and not web-enabled until
        /// they are set.
        /// </summary>
        private bool _webenabled;
        private bool _active;
        #endregion Private Members

        #region Public Properties
        public string _Category
        {
            get { return _category; }
            set { _category = value; }
        }


        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }


        public bool _WebEnabled
        {
            get { return _webenabled; }
            set { _webenabled = value; }
        }


        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }
        #endregion Public Properties
    }
}
