namespace DG.Utils
{
    #region Using Directives

    using System;

    #endregion

	/// <summary>
	/// Exposed interface that acts as a collection peice of data that comprises
	///		properties about an object.
	/// </summary>
	public class AuProperty : ICoCollectable
	{
        /// <summary>
        /// Support string for Err.Raise events
        /// </summary>
        private const string ME_NAME = "AuProperty";

        #region private variables

        /// <summary>
        /// Starts empty rather than null, so a property created without a name yields "" when read.
        /// </summary>
        private String _strName = String.Empty;
        /// <summary>
        /// May hold any type, including null; the typed readers in AuProperties convert it on read.
        /// </summary>
        private Object _oValue;

        #endregion

        #region Properties

        /// <summary>
        /// The name of the AuProperty
        /// </summary>
        public String Name
        {
            get { return _strName; }
            set { _strName = value; }
        }

        /// <summary>
        /// The value of the AuProperty
        /// </summary>
        public Object Value
        {
            get { return _oValue; }
            set { _oValue = value; }
        } 

        #endregion

    }
}
