/*
 * Collects CustomerListDetail rows in an ArrayList that is created on the first add, and exposes
 * them as a typed array copy.
 */
using System.Collections;

namespace SolmeNo
{
    public class CustomerListData
    {
        public string TimeStamp;

        private ArrayList _details;
        public void ClearDetails()
        {
            if (_details != null)
            {
                _details.Clear();
            }
            // Setting the list to null, not just clearing it, makes Details return null
            // afterwards.
            _details = null;
        }
        public int AddDetail(CustomerListDetail dt)
        {
            if (_details == null)
            {
                _details = new ArrayList();
            }
            // Returns the zero-based index the item took, from ArrayList.Add.
            return _details.Add(dt);
        }
        public CustomerListDetail[] Details
        {
            set
            {
                ClearDetails();
                // A null value leaves the list null; otherwise the array's elements are copied in.
                if (value != null)
                {
                    _details = new ArrayList();
                    foreach (CustomerListDetail i in value)
                    {
                        _details.Add(i);
                    }
                }
            }
            get
            {
                if (_details != null)
                {
                    // Builds a new array on each call, so replacing its entries does not change
                    // the stored list.
                    return (CustomerListDetail[])_details.ToArray(typeof(CustomerListDetail));
                }
                else
                {
                    return null;
                }
            }
        }
    }


    public class CustomerListDetail
    {
        public int CustomerID;
        public string CustomerNumber;
        public string CustomerName;
        public bool Active;
    }
}
