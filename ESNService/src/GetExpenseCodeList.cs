/*
 * Serializable expense-code records and their List<T> subclass. Each getExpenseCodeList item is
 * one code with its description and active flag, not a list despite the name.
 */
namespace PriviLix.GARBERO.ESNService
{
    [System.Serializable()]
    public class GetExpenseCodeList : System.Collections.Generic.List<getExpenseCodeList> { }

    [System.Serializable()]
    public class getExpenseCodeList
    {
        #region Private Members
        private string _expenseCode = string.Empty;        
        private string _description = string.Empty;
        /// <summary>
        /// False by default. The two strings start empty, so no property returns null unless null
        /// is assigned.
        /// </summary>
        private bool _active;
        #endregion Private Members

        #region Public Properties
        public string _ExpenseCode
        {
            get { return _expenseCode; }
            set { _expenseCode = value; }
        }


        public string _Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public bool _Active
        {
            get { return _active; }
            set { _active = value; }
        }

        #endregion Public Properties
    }


}
