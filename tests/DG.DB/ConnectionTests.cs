using System.Data.SqlClient;
using DG.DB;
using DG.Exceptions;
using Xunit;

namespace Backend.Tests.DG.DB
{
    public class ConnectionTests
    {
        [Fact]
        public void OpeningAnUnreachableServerFailsWithAnInformationalException()
        {
            // Nothing listens on port 1; the server text carries a short connect timeout.
            InformationalException ex = Assert.Throws<InformationalException>(
                () => Connection.OpenConnection("127.0.0.1,1;Connect Timeout=2", "CoSystem", "user", "pwd", "Tests"));
            Assert.IsType<SqlException>(ex.InnerException);
            Assert.False(Connection.IsOpen());
            // A later query on the same thread tries to reopen once, then fails.
            Assert.Throws<GeneralException>(() => Connection.GetSingleDBValueInt("SELECT 1"));
        }
    }
}
