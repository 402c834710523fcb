/*
 * Tests round-tripping an exception through a message that carries its type name in braces,
 * rewrapping an exception with a prefix, and two encryptors checked against fixed cipher texts.
 */
using System;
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
            // The formatted message parses back into the named exception type, and the text comes
            // back with a trailing space. An unknown name in braces falls back to
            // GeneralException.
            Exception ex = ExUtils.ParseByTypeName(s);
            Assert.IsType<InvalidUserException>(ex);
            Assert.Equal("Bad login ", ex.Message);
            Assert.IsType<GeneralException>(ExUtils.ParseByTypeName("oops {NoSuchException}"));
        }

        [Fact]
        public void ReissueWrapsOnlyNonInformationalExceptions()
        {
            Exception inner = new AssertionFailedException("x");
            // The wrapper has the inner exception's type, its message is the prefix plus the inner
            // message, and it holds the original exception as InnerException.
            Exception wrapped = ExUtils.ReissuedException(inner, "pre ");
            Assert.IsType<AssertionFailedException>(wrapped);
            Assert.Equal("pre x", wrapped.Message);
            Assert.Same(inner, wrapped.InnerException);
            Exception info = new InformationalException("i");
            // An InformationalException is returned as it is, without wrapping, and a null
            // argument makes the call throw AssertionFailedException.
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
            // The fixed expected text pins the output, so any change to the key or the mode fails
            // here. Text that is only whitespace encrypts to empty text.
            Assert.Equal("x8sMrSJp5CpyMJTsHIGAsg==", helper.Encrypt("Pa55word!"));
            Assert.Equal("Pa55word!", helper.Decrypt("x8sMrSJp5CpyMJTsHIGAsg=="));
            Assert.Equal("", helper.Encrypt(" "));
        }

        [Fact]
        public void SimpleCryptReadsWhatItWrote()
        {
            // SolmeNo's own encoding, moved here: logins before 8.1 compare it with CoUsers.Password.
            string enc = Legacy.SimpleCrypt(1, "sa-password", "coexecutive", true);
            // The same call with the last argument false decodes the text back to the password.
            Assert.Equal("OnwoJHZzd3NyaHc=", enc);
            Assert.Equal("sa-password", Legacy.SimpleCrypt(1, enc, "coexecutive", false));
        }
    }
}
