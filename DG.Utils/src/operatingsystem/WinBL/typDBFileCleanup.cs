/*
 * Plain data struct pairing a revision and content ID with a network path and display name.
 */
namespace DG.Utils.operatingsystem.WinBL
{
    public struct typDBFileCleanup
    {
        public int lRevision;
        public int lDBFileContentID;
        public string sNetworkFilePath;
        public string sDisplayName;
    }
}
