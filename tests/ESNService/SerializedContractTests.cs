/*
 * Tests create SerializedContract directly, one instance per call as WCF does, and check which
 * failures are reported before the rights check. With no database settings in this host, the
 * rights check itself fails with a database-connection message. Each answer is a single-element
 * list whose status and description are compared. The auto-update tests also hold a machine-wide
 * named mutex from another thread to show one update runs at a time. A second application domain
 * with its own config supplies the update address setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PriviLix.GARBERO.ESNService;
using PriviLix.InetPipeline.Encoder;
using Xunit;

namespace Backend.Tests.ESNService
{
    // WCF makes one SerializedContract per call; these make it the same way. The test host's
    // config holds no database settings.
    public class SerializedContractTests
    {
        [Fact]
        public void LeaseListsRequireACustomerNumberBeforeTheRightsCheck()
        {
            // The customer number is a space in one call and empty in the other, and both are
            // refused. The rights check would fail with the database message instead, so this
            // message shows validation ran first.
            var byLeaseCompany = new SerializedContract().GetContractLeaseList("pgm", "admin", "pw", "", " ", null).Single();
            var byCustomer = new SerializedContract().GetContractLeaseListByCustomer("pgm", "admin", "pw", "", "", null).Single();

            Assert.Equal(("Failure", "Customer number is required."), (byLeaseCompany.Status, byLeaseCompany.StatusDescription));
            Assert.Equal(("Failure", "Customer number is required."), (byCustomer.Status, byCustomer.StatusDescription));
        }

        [Fact]
        public void ServiceTypesListRefusesOnlyUnknownTypesBeforeTheRightsCheck()
        {
            // Only "Preventive" is refused. The empty entry does not cause the failure, and no
            // codes are returned.
            var answer = new SerializedContract().GetServiceTypesList("pgm", "admin", "pw", "", DateTime.Now, new List<string> { "Preventive", "" }, null).Single();

            Assert.Equal("Failure", answer._Status);
            Assert.Equal("Attempting to upload a preventative maintenance call type, system only performs corrective maintenance calls.", answer._StatusDescription);
            Assert.Empty(answer._ServiceTypeCodes);
        }

        [Fact]
        public void WithoutDatabaseSettingsTheRightsCheckFailsTheCall()
        {
            // "call" passes type validation, so the call reaches the rights check, which finds no
            // database settings.
            var answer = new SerializedContract().GetServiceTypesList("pgm", "admin", "pw", "CO1", DateTime.Now, new List<string> { "call" }, null).Single();

            Assert.Equal("Failure", answer._Status);
            Assert.Contains("Unable to obtain database connection information", answer._StatusDescription);
        }

        [Fact]
        public void CustomerServiceSummaryAnswersWithOneEntry()
        {
            var answer = new SerializedContract().TALVIVEXGetCustomerServiceSummary2("pgm", "admin", "pw", "CO1", "C1", DateTime.Now, null).Single();

            Assert.Equal("Failure", answer.Status);
            Assert.Contains("Unable to obtain database connection information", answer.StatusDescription);
        }

        /// <summary>
        /// Blank company and address make every call end with the same environment failure unless
        /// the lock is held.
        /// </summary>
        private static autoUpdate AutoUpdate() => new SerializedContract().TALVIVEXAutoUpdate("pgm", "admin", "pw", "", "", null).Single();

        [Fact]
        public void AutoUpdateRunsOneAtATimeAndOnlyFromAnEnvironmentAddress()
        {
            // While another update holds the lock, a call on its own thread, as WCF runs calls, is refused.
            autoUpdate busy = null;
            // The mutex is taken on this thread, while the call runs on another. A mutex is
            // re-entrant for its owner, so a call on this thread would acquire it again.
            using (var mutex = new Mutex(true, @"Global\TALVIVEXAutoUpdate"))
            {
                var call = new Thread(() => busy = AutoUpdate());
                call.Start();
                call.Join();
                // Release before disposal, or the mutex is left abandoned for the next waiter.
                mutex.ReleaseMutex();
            }
            Assert.Equal(("Failure", "There is already an update request queued for this file."), (busy.Status, busy.StatusDescription));

            // Each call lets the lock go when it ends, so the next one, on another thread, runs too.
            autoUpdate first = AutoUpdate(), next = null;
            // first ran on this thread. If it had kept the mutex, next would get the queued
            // message instead.
            var nextCall = new Thread(() => next = AutoUpdate());
            nextCall.Start();
            nextCall.Join();
            Assert.Equal(("Failure", "Invalid Environment."), (first.Status, first.StatusDescription));
            Assert.Equal(("Failure", "Invalid Environment."), (next.Status, next.StatusDescription));
        }

        /// <summary>
        /// A file address whose path does not exist, so nothing can be fetched.
        /// </summary>
        private const string UpdateAddress = "file:///nonexistent/update.sql";

        [Fact]
        public void AutoUpdateFetchesOnlyTheAddressThatItsSettingHolds()
        {
            // This domain's config lacks the AutoUpdateSqlUrl setting, so even this address is
            // refused as an invalid environment.
            var answer = new SerializedContract().TALVIVEXAutoUpdate("pgm", "admin", "pw", "CO1", UpdateAddress, null).Single();

            Assert.Equal(("Failure", "Invalid Environment."), (answer.Status, answer.StatusDescription));
        }

        [Fact]
        public void AutoUpdateChecksTheCallerBeforeFetchingTheScript()
        {
            // Run where the config holds the address, as the service's would.
            var config = Path.GetTempFileName();
            // The config holds the address but no database settings. The database message
            // therefore shows the caller check ran before any fetch.
            File.WriteAllText(config, $"<configuration><appSettings><add key='AutoUpdateSqlUrl' value='{UpdateAddress}' /></appSettings></configuration>");
            // A domain reads its config file when created, so a new domain is needed to give the
            // service this setting.
            var domain = AppDomain.CreateDomain("configured", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // The answer crosses domains through SetData and GetData.
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("result",
                    new SerializedContract().TALVIVEXAutoUpdate("pgm", "admin", "pw", "CO1", UpdateAddress, null).Single()));
                var answer = (autoUpdate)domain.GetData("result");

                Assert.Equal("Failure", answer.Status);
                Assert.Contains("Unable to obtain database connection information", answer.StatusDescription);
            }
            finally
            {
                // Unload the domain before deleting the config file it was given.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        [Fact]
        public void ServiceVersionNeedsNoDatabase()
        {
            // The test host's folder holds PriviLix.InetPipeline.exe, as the service's folder does.
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PriviLix.InetPipeline.exe")));

            // Version details come from assembly metadata, so this call succeeds where the
            // database-backed calls here fail.
            var version = new SerializedContract().InternalGetESNServiceVersion("pgm", "admin", "pw", "", null).Single();

            Assert.Equal(typeof(SerializedContract).Assembly.GetName().Version.ToString(), version._ESNVersion);
            Assert.Equal(typeof(PriviLixMessageEncodingBindingElement).Assembly.GetName().Version.ToString(), version._PipelineVersion);
            Assert.Equal("e-automate", version._ERP);
            Assert.NotEmpty(version._OSName);
            Assert.Equal("", version._ERPVersion);
        }
    }
}
