using System;
using System.Threading;
using DG.Common.Utils;
using DG.Common.Utils.Encryption;
using DG.Exceptions;
using Xunit;
using ExUtils = DG.Exceptions.Utils;

namespace Backend.Tests.DG
{
    public class ExceptionsTests
    {
        [Fact]
        public void TypeNameInBracesComesBackAsThatException()
        {
            string s = ExUtils.FormatMessageWithTypeName(new InvalidUserException("Bad login"));
            Exception ex = ExUtils.ParseByTypeName(s);
            Assert.IsType<InvalidUserException>(ex);
            Assert.Equal("Bad login ", ex.Message);
            Assert.IsType<GeneralException>(ExUtils.ParseByTypeName("oops {NoSuchException}"));
        }

        [Fact]
        public void ReissueWrapsOnlyNonInformationalExceptions()
        {
            Exception inner = new AssertionFailedException("x");
            Exception wrapped = ExUtils.ReissuedException(inner, "pre ");
            Assert.IsType<AssertionFailedException>(wrapped);
            Assert.Equal("pre x", wrapped.Message);
            Assert.Same(inner, wrapped.InnerException);
            Exception info = new InformationalException("i");
            Assert.Same(info, ExUtils.ReissuedException(info, "pre "));
            Assert.Throws<AssertionFailedException>(() => ExUtils.ReissuedException(null));
        }
    }

    public class EncryptionTests
    {
        [Fact]
        public void RijndaelRoundTripsAndReadsWhatTheEarlierEncryptorWrote()
        {
            RijndaelHelper helper = new RijndaelHelper("enmParameterType.passwordenc");
            Assert.Equal("x8sMrSJp5CpyMJTsHIGAsg==", helper.Encrypt("Pa55word!"));
            Assert.Equal("Pa55word!", helper.Decrypt("x8sMrSJp5CpyMJTsHIGAsg=="));
            Assert.Equal("", helper.Encrypt(" "));
        }

        [Fact]
        public void SimpleCryptRoundTripsAndUnMangleStaysHidden()
        {
            string enc = Legacy.SimpleCrypt(1, "sa-password", "coexecutive", true);
            Assert.Equal("OnwoJHZzd3NyaHc=", enc);
            Assert.Equal("sa-password", Legacy.SimpleCrypt(1, enc, "coexecutive", false));
            Assert.Throws<NotSupportedException>(() => Legacy.UnMangle("x"));
        }

        [Fact]
        public void ProtectedValuesMatchOnlyTheSameTextWithTheSameSalt()
        {
            foreach (ProtectedDataValue.enmType type in new[] { ProtectedDataValue.enmType.OneWay_SHA256, ProtectedDataValue.enmType.Reversible_TripleDES })
            {
                ProtectedDataValue stored = new ProtectedDataValue("u", type) { PlainValue = "secret" };
                ProtectedDataValue same = new ProtectedDataValue("u", type) { Salt = stored.Salt, PlainValue = "secret" };
                ProtectedDataValue other = new ProtectedDataValue("u", type) { Salt = stored.Salt, PlainValue = "Secret" };
                Assert.True(stored.CompareTo(same));
                Assert.False(stored.CompareTo(other));
            }
        }
    }

    public class TrackedThreadsTests
    {
        [Fact]
        public void WorkerFailureReachesThreadExitAndShutdownStillRuns()
        {
            Exception seen = null;
            bool bShutdown = false;
            TrackedThreads.TrackedThread thread = TrackedThreads.CreateWorkerThread("t",
                delegate { throw new InvalidOperationException("w"); },
                delegate { bShutdown = true; });
            thread.ThreadExit += (t, ex, args) => seen = ex;
            thread.Start();
            TrackedThreads.Shutdown();
            Assert.IsType<InvalidOperationException>(seen);
            Assert.True(bShutdown);
        }
    }
}
