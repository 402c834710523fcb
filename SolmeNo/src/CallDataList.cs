/*
 * Groups CallData records under one WorkOrder code in an ArrayList that starts null. AddCall
 * appends and returns the index, ClearCalls resets the list to null, and the Calls property copies
 * entries in and out for serialization.
 */
namespace SolmeNo
{
    using System.Collections;
	using System.Web.Services;
	using System.Xml.Serialization;
    using SolmeNo.PIPTypes;

    [XmlInclude(typeof(CallData))]
    public class CallDataList
    {
        public eaCodeType WorkOrder;

        public void ClearCalls()
        {
            if (_calls != null)
                _calls.Clear();
            _calls = null;
        }

        public int AddCall(CallData call)
        {
            if ( _calls == null )
                _calls = new ArrayList();

            return _calls.Add(call);
        }

        private ArrayList _calls;

        public CallData[] Calls
        {
            set
            {
                ClearCalls();

                if ( value != null)
                {
                    _calls = new ArrayList();
                    foreach (CallData x in value)
                        _calls.Add(x);
                }
            }

            // Gives null, not an empty array, when no call has been added or set.
            get
            {
                if ( _calls != null )
                    return (CallData[])_calls.ToArray(typeof(CallData));
                
                return null;
            }
        }

    }
}
