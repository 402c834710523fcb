/*
 * Loads a class by its short name from the test assembly itself, passing the assembly path with
 * the extension removed. An unknown class name gives null instead of an exception.
 */
using System.IO;
using DG.Utils.LBI;
using Xunit;

namespace Backend.Tests.DG.Utils.LBI
{
    /// <summary>
    /// This empty public class gives the loader something to instantiate by its short name.
    /// </summary>
    public class PlugInByShortName
    {
    }

    public class AssemblyLoaderTests
    {
        [Fact]
        public void LoadsAPlugInClassFromADllByItsShortName()
        {
            string sDll = Path.ChangeExtension(typeof(AssemblyLoaderTests).Assembly.Location, null);
            Assert.IsType<PlugInByShortName>(AssemblyLoader.GetAssemblyObject(sDll, "PlugInByShortName"));
            Assert.Null(AssemblyLoader.GetAssemblyObject(sDll, "NoSuchClass"));
        }
    }
}
