// Replacement for Tamir.SharpSsh (not served), used by SolmeNo Utils.FileUploadUsingSftp.
// Only the members that caller uses; the work is handed on to SSH.NET's SftpClient.
using System.IO;
using Renci.SshNet;

namespace Tamir.SharpSsh
{
    public class Sftp
    {
        private readonly SftpClient _client;

        public Sftp(string host, string user, string password)
        {
            _client = new SftpClient(host, user, password);
        }

        public bool Connected { get { return _client.IsConnected; } }

        public void Connect() { _client.Connect(); }

        public void Put(string localPath, string remotePath)
        {
            using (FileStream source = File.OpenRead(localPath))
                _client.UploadFile(source, remotePath, true);
        }

        public void Close()
        {
            if (_client.IsConnected)
                _client.Disconnect();
        }
    }
}

namespace Tamir.SharpSsh.java.lang
{
    public class Thread
    {
        public static void Sleep(int milliseconds) { System.Threading.Thread.Sleep(milliseconds); }
    }
}
