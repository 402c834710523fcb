/*
 * Carries one managing customer's name and address as flat strings that start empty, plus a list
 * of linked location entries that starts null. It has no behavior and is [Serializable], so it is
 * copied by its private fields.
 */
using System;
using System.Collections.Generic;

namespace PriviLix.GARBERO.ESNService
{
    /// <summary>
    /// The managing customer of a GetCustomerLocations reply, with its linked location customers.
    /// </summary>
    [Serializable]
    public class CustomerLocationsArray
    {
        /// <summary>
        /// The address is split into separate fields rather than one line, and none is composed
        /// from the others here.
        /// </summary>
        private string _customerNumber = string.Empty;
        public string CustomerNumber { get { return _customerNumber; } set { _customerNumber = value; } }
        private string _customerName = string.Empty;
        public string CustomerName { get { return _customerName; } set { _customerName = value; } }
        private string _customerAddress = string.Empty;
        public string CustomerAddress { get { return _customerAddress; } set { _customerAddress = value; } }
        private string _customerCity = string.Empty;
        public string CustomerCity { get { return _customerCity; } set { _customerCity = value; } }
        private string _customerState = string.Empty;
        public string CustomerState { get { return _customerState; } set { _customerState = value; } }
        private string _customerZip = string.Empty;
        public string CustomerZip { get { return _customerZip; } set { _customerZip = value; } }
        private string _customerCountry = string.Empty;
        public string CustomerCountry { get { return _customerCountry; } set { _customerCountry = value; } }
        /// <summary>
        /// This list stays null until assigned, so an instance with no linked locations may hold
        /// null rather than an empty list; readers should test for both.
        /// </summary>
        private List<SolmeNo.ESN_CustomerLocation> _locationCustomers;
        public List<SolmeNo.ESN_CustomerLocation> LocationCustomers { get { return _locationCustomers; } set { _locationCustomers = value; } }
    }
}
