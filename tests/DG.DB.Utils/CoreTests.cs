/*
 * Checks three helpers: settings sections map to their key paths, a revision number is read from a
 * script's marker line, and protected-data contexts are parsed.
 */
using System.IO;
using DG.DB.Utils;
using DG.Exceptions;
using Xunit;

namespace Backend.Tests.DG.DB.Utils
{
    public class CoreTests
    {
        [Fact]
        public void SettingsSectionsMapToTheirKeyPaths()
        {
            Assert.Equal(@"Config\A/R", Core.GetRegSubKeyText(Core.REG_SUBKEY_ENUM.cfgAR));
            Assert.Equal("System", Core.GetRegSubKeyText(Core.REG_SUBKEY_ENUM.cfgSys));
            // An enum value with no mapping gives an empty string instead of throwing.
            Assert.Equal("", Core.GetRegSubKeyText((Core.REG_SUBKEY_ENUM)99));
        }

        [Fact]
        public void ScriptRevisionIsReadFromItsMarkerLine()
        {
            Assert.Equal("100857", Core.GetScriptRevision(new StreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("-- header\n-- $LastChangedRevision: 100857 $\nGO\n")))));
            // An empty stream has no marker line, so the revision comes back empty.
            Assert.Equal("", Core.GetScriptRevision(new StreamReader(new MemoryStream(new byte[0]))));
        }

        [Fact]
        public void ProtectedDataContextsParseByExactNameAndAMissingValueIsRefused()
        {
            Assert.Equal(DGProtectedData.RequestContext.eadmin, DGProtectedData.ParseContext("eadmin"));
            // Parsing is case-sensitive: EAdmin matches no name and falls to other.
            Assert.Equal(DGProtectedData.RequestContext.other, DGProtectedData.ParseContext("EAdmin"));
            // A null value makes TestValue throw AssertionFailedException.
            Assert.Throws<AssertionFailedException>(() => DGProtectedData.Instance.TestValue(DGProtectedData.RequestContext.pip, "jdoe", null, "pw"));
        }
    }
}
