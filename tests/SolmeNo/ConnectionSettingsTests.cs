using System;
using System.IO;
using DG.Common.Utils.Encryption;
using SolmeNo;
using Xunit;

namespace Backend.Tests.SolmeNo
{
    public class ConnectionSettingsTests
    {
        // Runs in an application domain whose config file holds the service's settings.
        private static void ValidateRightsInThisDomain()
        {
            var auth = new AuthInfo { User = "admin", Password = "pw", CompanyID = "CO1", Version = "8.5.0" };
            try
            {
                DBUtils.ValidateRights(auth, "GetCustomer", 1, true);
                AppDomain.CurrentDomain.SetData("error", "");
            }
            catch (Exception ex)
            {
                AppDomain.CurrentDomain.SetData("error", ex.GetType().Name + ": " + ex.Message);
            }
        }

        [Fact]
        public void TheDatabaseSettingsAreReadAndAnUnreachableServerFailsTheRightsCheck()
        {
            // As the host copies them from ESNService.dll.config. Nothing listens on port 1, and
            // the password is stored encrypted, as ESNConfigurator writes it.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings>"
                + "<add key=\"DatabaseServer\" value=\"127.0.0.1,1;Connect Timeout=2\" />"
                + "<add key=\"DatabaseUser\" value=\"sa\" />"
                + "<add key=\"DatabasePassword\" value=\"" + new RijndaelHelper("enmParameterType.passwordenc").Encrypt("secret") + "\" />"
                + "</appSettings></configuration>");
            // The domain is left to the end of the run: unloading it under Mono can crash the host.
            AppDomain domain = AppDomain.CreateDomain("SolmeNoSettings", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });

            domain.DoCallBack(ValidateRightsInThisDomain);
            string error = (string)domain.GetData("error");
            File.Delete(config);

            // The open of CoSystem failed: the settings were used, not the registry fallback.
            Assert.StartsWith("ApplicationException: ", error);
            Assert.Contains(":  ", error);
            Assert.DoesNotContain("not properly configured", error);
        }

        [Fact]
        public void WithoutSettingsOrRegistryKeyTheServiceReportsItIsNotConfigured()
        {
            var ex = Assert.Throws<ApplicationException>(() => DBUtils.CreateConnection("CO1"));

            Assert.Contains("Unable to obtain database connection information", ex.Message);
        }
    }
}
