/*
 * Carries code entries plus a TimeStamp string. addDetail creates the ArrayList on first use and
 * returns the new index, clearDetails sets it to null, and Details copies entries to and from an
 * array so that XmlSerializer can carry them.
 */
namespace SolmeNo
{
    using System.Web.Services;
    using System.Xml.Serialization;
    using System.Collections;
    using SolmeNo.PIPTypes;

    [XmlInclude(typeof(CodeListDetail))]
    public class CodeListData
    {
        public void clearDetails()
        {
            if (_details != null)
                _details.Clear();
            _details = null;
        }

        public int addDetail(CodeListDetail dt)
        {
            if (_details == null)
                _details = new ArrayList();

            return _details.Add(dt);
        }

        /// <summary>
        /// A plain string kept as given; nothing in this class parses or checks it.
        /// </summary>
        public string TimeStamp;
        
        private ArrayList _details;

        public CodeListDetail[] Details
        {
            set
            {
                clearDetails();

                if (value != null)
                {
                    _details = new ArrayList();
                    foreach (CodeListDetail x in value)
                        _details.Add(x);
                }
            }

            get
            {
                if (_details != null)
                    return (CodeListDetail[])_details.ToArray(typeof(CodeListDetail));

                return null;
            }
        }

    }
}
