/*
 * Tests text lookup by section and key. The Ops flags shape the result (capital, plural, colon,
 * mnemonic removal), keys that are not found come back in brackets unless IgnoreMissing is set,
 * and <@NN> placeholders take the arguments in order.
 */
using DG.Resources;
using Xunit;

namespace Backend.Tests.DG.Resources
{
    public class StringsTests
    {
        [Fact]
        public void ShippedTextsComeBackWithTheOpsApplied()
        {
            Assert.Equal("Databases", Strings.StringGet("ErrMod", "Database", Ops.Capitalize | Ops.Plural));
            Assert.Equal("OS user:", Strings.StringGet("ErrMod", "OSUser", Ops.AddColon));
            Assert.Equal("An unexpected error occurred.", Strings.ErrorStringGet("", "UnexpectedException"));
        }

        [Fact]
        public void MissingKeysAreMarkedUnlessIgnoredAndLeaveAloneSkipsFormatting()
        {
            // The key is not found, so it comes back in brackets, and with LeaveAlone set the
            // StripMnemonic flag is not applied, so the & stays.
            Assert.Equal("[&NoSuchKey]", Strings.StringGet("", "&NoSuchKey", Ops.StripMnemonic | Ops.LeaveAlone));
            // IgnoreMissing drops the brackets, and StripMnemonic then removes the &.
            Assert.Equal("NoSuchKey", Strings.StringGet("", "&NoSuchKey", Ops.StripMnemonic | Ops.IgnoreMissing));
            Assert.Equal("companies", Strings.FormatString("company", Ops.Plural));
        }

        [Fact]
        public void PlaceholdersAreFilledInOrder()
        {
            // <@01amount> takes the first argument and <@02> the second. The text after the number
            // inside the brackets is dropped along with the placeholder.
            Assert.Equal("Value 7 is over 5", Strings.MessageStringGet("", "Value <@01amount> is over <@02>", "7", "5"));
            // The text is not a known key, so it is bracketed, but its placeholders are still
            // filled.
            Assert.Equal("[a b]", Strings.StringGet("", "<@01> <@02>", Ops.None, "a", "b"));
        }

        [Fact]
        public void KeysTheCodeAsksForHaveTextWithTheArgumentsInPlace()
        {
            // The three arguments fill the shipped text in order: account, article, then account
            // type.
            Assert.Equal("1200 Cash is a 'Bank' PROTECTED account and cannot be used in this context.", Strings.MessageStringGet("CoGLAcctProtection",
                "StraccountnumbernameIsAnoraStrselectedaccountprotectiontypePROTECTEDAccountandCannotBeUsedInThisContext", "1200 Cash", "a", "Bank"));
            Assert.Equal("x\r\n\r\nNote: y", Strings.MessageStringGet("CoGLAcctProtection", "StrerrormessageNoteStrexpectedaccounttypes", "x", "y"));
            Assert.Equal("does not begin with", Strings.StringGet("CoListDialogFilterSet", "DoesNotBeginWith"));
        }
    }
}
