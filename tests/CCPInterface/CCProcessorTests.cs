/*
 * These tests drive CCProcessor through the windows it opens and answer them from
 * Display.Answering, which polls on a timer, hands each new visible form to an answer callback and
 * returns the forms' type names in opening order. Answer saves the form's message text in the
 * shared _sPrompt field before it clicks a button, so each check of _sPrompt must follow the
 * Answering call that set it. The settings-dialog test then checks that each dialog's accept
 * button refuses to close the dialog while a text box is empty.
 */
using System.Windows.Forms;
using CCPInterface;
using DG.Utils.LBI;
using Xunit;

namespace Backend.Tests.CCPInterface
{
    /// <summary>
    /// The Display collection turns off parallel runs, so these windows never open at the same time
    /// as those of another test in the collection.
    /// </summary>
    [Collection("Display")]
    public class CCProcessorTests
    {
        /// <summary>
        /// The field is static because Answer runs inside the timer's tick handler, not in the test
        /// body; it holds only the last prompt seen.
        /// </summary>
        private static string _sPrompt;

        private static void Answer(Form f, string sButton)
        {
            // The label is read before the click, because the click answers the form and may close
            // it.
            _sPrompt = f.Controls.Find("lblMessage", true)[0].Text;
            Display.Click(f, sButton);
        }

        [Fact]
        public void ProcessCardRunsTheTransactionOnTheChosenVault()
        {
            // DGVault asks the tester through its Msgbox whether the processor succeeds.
            CCProcessor processor = new CCProcessor { VaultID = CCProcessor.DGVAULT_VAULT_ID };
            CCObject oCC = (CCObject)processor.GetCoCCAccount();
            oCC.PaymentAccountID = "P1";
            bool bResult = false;
            // Exactly one Msgbox opens for the sale. Its text names the by-PaymentAccountID path,
            // and answering cmdSucceed gives true and ResultCode 0.
            Assert.Equal(new[] { "Msgbox" }, Display.Answering(() => bResult = processor.ProcessCard(oCC, null, "S", 10, "CO"), f => Answer(f, "cmdSucceed")));
            Assert.True(bResult);
            Assert.Contains("by PaymentAccountID", _sPrompt);
            Assert.Equal(0, oCC.ResultCode);

            // With type V and the extra T9 argument the prompt is a reverse charge. Answering
            // cmdFail gives false and ResultCode 99 on the same card object.
            Display.Answering(() => bResult = processor.ProcessCard(oCC, null, "V", 10, "CO", "T9"), f => Answer(f, "cmdFail"));
            Assert.False(bResult);
            Assert.StartsWith("reverse charge", _sPrompt);
            Assert.Equal(99, oCC.ResultCode);
        }

        [Fact]
        public void UnknownVaultOrTransactionTypeFails()
        {
            ICCObject oCC = new CCObject();
            // The same oCC serves both calls, so each assertion sees the message from the call
            // just before it: first the unknown vault ID, then the unknown type X.
            Assert.False(new CCProcessor { VaultID = 42 }.ProcessCard(oCC, null, "S", 1, "CO"));
            Assert.Equal("No card vault is set up with ID 42.", oCC.ProcessingResults);
            Assert.False(new CCProcessor { VaultID = CCProcessor.DGVAULT_VAULT_ID }.ProcessCard(oCC, null, "X", 1, "CO"));
            Assert.Equal("Unknown transaction type X.", oCC.ProcessingResults);
        }

        /// <summary>
        /// Index 1 is the second window that opens; the first is the error about the settings that
        /// can't be read.
        /// </summary>
        [Theory]
        [InlineData(CCProcessor.ELEMENT_VAULT_ID, "ElementSettings")]
        [InlineData(CCProcessor.PROPAY_VAULT_ID, "ProPaySettings")]
        [InlineData(CCProcessor.SAGE_VAULT_ID, "SageSettings")]
        public void ShowOptionsOpensTheVaultsSettings(int iVaultID, string sForm)
        {
            // Without CoSystem the stored settings can't be read: that error is shown first.
            Assert.Equal(sForm, Display.Answering(() => new CCProcessor { VaultID = iVaultID }.ShowOptions(null, null, "CO"))[1]);
        }

        [Fact]
        public void SettingsDialogsKeepOpenUntilEveryRequiredFieldIsFilled()
        {
            IWin32Window frm = null;
            // Each dialog gets at least one empty text argument, so its first accept click must
            // refuse.
            Form[] dialogs =
            {
                new ElementSettings("", "s", "h", "a", "t", "c", "i", frm),
                new SageSettings("v", "c", "a", "t", "r", "h", "", "k", "", "", frm),
                new ProPaySettings("u", "t", "", frm)
            };
            foreach (Form dialog in dialogs)
            {
                dialog.Show();
                // The refusal shows one MessageBoxForm and leaves the dialog visible. After every
                // empty TextBox is filled with x, a second click opens nothing and sets
                // DialogResult to OK.
                Assert.Equal(new[] { "MessageBoxForm" }, Display.Answering(() => ((Button)dialog.AcceptButton).PerformClick()));
                Assert.True(dialog.Visible);
                foreach (TextBox txt in Find<TextBox>(dialog)) if (txt.Text == "") txt.Text = "x";
                Assert.Empty(Display.Answering(() => ((Button)dialog.AcceptButton).PerformClick()));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
        }

        /// <summary>
        /// Find walks the control tree depth first and yields matches at every nesting level, so
        /// text boxes inside containers are reached too.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control c in parent.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (T t in Find<T>(c)) yield return t;
            }
        }
    }
}
