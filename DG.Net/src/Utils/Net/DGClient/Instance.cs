namespace DG.Utils.Net.DGClient
{
    /// <summary>
    /// The one licence-server session that the application's login shares.
    /// </summary>
    public static class Instance
    {
        public static DGClient Connection { get; private set; }

        /// <summary>
        /// Ends any earlier session and starts a new client for this server; nothing is sent until
        /// the first call on it.
        /// </summary>
        public static void CreateConnectionInstance(int iApplicationID, string sClientRef, string sDGServerHostName, int iPort,
            string sSqlServer, string sUser, string sCompany)
        {
            KillConnectionInstance(iApplicationID);
            Connection = new DGClient();
            Connection.Init(iApplicationID, sClientRef, sDGServerHostName, iPort, sSqlServer, sUser, sCompany);
        }

        /// <summary>
        /// Gives up the lease, if one is held, and drops the session.
        /// </summary>
        public static void KillConnectionInstance(int iApplicationID)
        {
            if (Connection != null)
            {
                Connection.Disconnect();
                Connection.Dispose();
                Connection = null;
            }
        }
    }
}
