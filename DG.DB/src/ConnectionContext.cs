using System;
using DG.DB;
using DG.Exceptions;

namespace DG.DB
{
	/// <summary>
	/// Opens the shared connection for a using scope, and on dispose closes it only if this
	/// instance was the one that opened it, so nested scopes leave it open for the outer owner.
	/// </summary>
	public class ConnectionContext :IDisposable
	{
		#region CONNECTION CONTEXT CONSTRUCTORS...
		/// <summary>
		/// This will ensure that the connection is opened.
		/// If a connection was already ran, the method will return.
		/// If a connection was not previously opened, it will attempt to open with the provided
		/// connection string.
		/// On dispose, it will only attempt to close the connection if one was opened by this specific
		/// instance of ConnectionContext.
		/// </summary>
		/// <param name="SQLServer"></param>
		/// <param name="Database"></param>
		/// <param name="SQLUser"></param>
		/// <param name="SQLPwd"></param>
		/// <param name="AppName"></param>
		public ConnectionContext(string SQLServer, string Database, string SQLUser,string SQLPwd, string AppName)
			: this(SQLServer,Database,SQLUser,SQLPwd,AppName,false)
		{

		}

		
		/// <summary>
		/// This will ensure that the connection is opened.
		/// If a connection was already ran, the method will return.
		/// If a connection was not previously opened, it will attempt to open with the provided
		/// connection string.
		/// On dispose, it will only attempt to close the connection if one was opened by this specific
		/// instance of ConnectionContext.
		/// </summary>
		/// <param name="SQLServer"></param>
		/// <param name="Database"></param>
		/// <param name="SQLUser"></param>
		/// <param name="SQLPwd"></param>
		/// <param name="AppName"></param>
		/// <param name="bRequireSuccess">if this is true, if no connection is opened, and the requested context can't open, an error will be thrown.</param>
		public ConnectionContext(string SQLServer, string Database, string SQLUser,string SQLPwd, string AppName, bool bRequireSuccess)
		{
			// This overload does not check IsOpen first. _bOpened reflects only what
			// OpenConnection returns, so it decides whether Dispose closes the connection.
			_bOpened = Connection.OpenConnection(SQLServer, Database,SQLUser,SQLPwd,AppName);

			if (bRequireSuccess && !_bOpened) {
				throw new GeneralException("Failed to ensure that a connection is available.");
			}
		}

		/// <summary>
		/// This will ensure that a connection is opened.
		/// If a connection was already ran, the method will return.
		/// If a connection was not previously opened, since the connection string will not be provided, 
		/// it will attempt to pull the connection string from the configuration file.
		/// On dispose, it will only attempt to close the connection if one was opened by this specific
		/// instance of ConnectionContext.
		/// </summary>
		public ConnectionContext()
			: this( false )
		{
			
		}
		#endregion
		
		#region PROPERTIES...

		private bool _bOpened = false;
		/// <summary>
		/// Gets whether or not this instance of the connection context was responsible for opening the connection.
		/// </summary>
		public bool Opened
		{
			get { return _bOpened; }
		}
		#endregion

		public ConnectionContext(bool bRequireSuccess)
		{
			
			// A connection that is already open counts as a success here, but this context does
			// not take ownership of it.
			bool bConnectionStillActive = Connection.IsOpen();
			if (bConnectionStillActive)
			{

				_bOpened = false;
			}
			
			else
			{
				_bOpened = Connection.OpenConnection();
				bConnectionStillActive = _bOpened ;
			}

			if (bRequireSuccess &&  !bConnectionStillActive) {
				throw new GeneralException("Failed to ensure that a connection is available.");
			}
		}


		#region IDISPOSABLE IMPLOMENTATION...
		/// <summary>
		/// If this connection context opened the connection, it will be closed.
		/// If the connection was already opened before this context was created,
		/// it will be allowed to pass, since the last caller will be in charge of closing
		/// the shared connection.
		/// </summary>
		public void Dispose()
		{
			// _bOpened is reset after closing so that a second Dispose does not close a connection
			// opened by someone else.
			if (_bOpened) {
			Connection.CloseConnection();
				_bOpened = false;
			}

		}
		#endregion
	}
}
