/*
 * Holds employee records in a serializable List<T> subclass. Each employeelist item carries three
 * strings with no validation, and the collection adds nothing to List<T>.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    [Serializable()]
    public class EmployeeList : List<employeelist> { }

    [Serializable()]
    public class employeelist
    {
        #region Private Members

        /// <summary>
        /// Strings start empty, so an unset field reads back "" rather than null; the setters still
        /// accept null.
        /// </summary>
        private string _name = string.Empty;
        private string _employeenumber = string.Empty;
        private string _representativenumber = string.Empty;

        #region Public Properties
       
        
        public string _Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string _EmployeeNumber
        {
            get { return _employeenumber; }
            set { _employeenumber = value; }
        }

        public string _RepresentativeNumber
        {
            get { return _representativenumber; }
            set { _representativenumber = value; }
        }

        #endregion Public Properties
        
        #endregion Private Members
    }
}
