/*
 * Holds a time stamp and a lazily created list of equipment entries, each pairing an equipment
 * number with an active flag. Entries go in through addDetail or the Details setter and come out
 * as a fresh typed array from the getter. clearDetails drops the list, so the getter returns null
 * again.
 */
using System;
using System.Collections;

namespace SolmeNo
{
    public class pipEquipmentListData
	{
        public string TimeStamp;
        private ArrayList _details;
        #region methods
        public void clearDetails()
        {
            if (null != _details)
                _details.Clear();
            _details = null;
        }

        /// <summary>
        /// Returns the zero-based position from ArrayList.Add, so on a new object the first call
        /// gives 0 and the second gives 1.
        /// </summary>
        public Int32 addDetail(pipEquipmentListDetail dt)
        {
            if (null == _details)
                _details = new ArrayList();
            return _details.Add(dt);
        }
        #endregion methods

        #region accessors
        public pipEquipmentListDetail[] Details
        {
            get
            {
                if (_details != null)
                    return (pipEquipmentListDetail[])_details.ToArray(typeof(pipEquipmentListDetail));
                else
                    return null;
            }
            set
            {
                clearDetails();
                if (null != value)
                {
                    _details = new ArrayList();
                    foreach (pipEquipmentListDetail dt in value)
                        _details.Add(dt);
                }
            }

        }
        #endregion
    }


    public class pipEquipmentListDetail
    {
        public PIPTypes.eaCodeType EquipmentNumber;
        public PIPTypes.Bool_ex Active;

    }
}
