/*
 * Each test builds one vault and points its private settings at a local gateway object's Url,
 * using reflection. Run then calls each operation first with the gateway declining and then
 * approving. After every call it checks the gateway's newest recorded operation name and the
 * card's ResultCode and ProcessingResults. The gateway lives for one using block. The last test
 * leaves the settings unset and expects the call to fail with code 99.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using CardGateways;
using CCPInterface;
using Xunit;

namespace Backend.Tests.CCPInterface
{
    /// <summary>
    /// Sales, refunds and voids through IVaultSystem against the gateway stand-ins. The settings
    /// normally come from CoCompanyRegValues; here the processor's settings fields are set
    /// directly, the stand-in's address as every URL.
    /// </summary>
    public class VaultGatewayTests
    {
        /// <summary>
        /// Only private instance string fields whose names start with _s are set. Those listed in
        /// urlFields get sUrl and every other one gets T1, so no setting is left empty. For
        /// Element, _sTransactionURL and _sServiceURL get the gateway's Url. The vault is returned
        /// so the call can be used inline.
        /// </summary>
        private static IVaultSystem Settings(IVaultSystem vault, string sUrl, params string[] urlFields)
        {
            foreach (FieldInfo fi in vault.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                if (fi.FieldType == typeof(string) && fi.Name.StartsWith("_s"))
                {
                    fi.SetValue(vault, Array.IndexOf(urlFields, fi.Name) >= 0 ? sUrl : "T1");
                }
            }
            return vault;
        }

        /// <summary>
        /// Runs each call declined, then approved, and checks the operation it reached.
        /// </summary>
        private static void Run(StandInGateway gateway, CCObject oCC, params Tuple<Func<bool>, string>[] calls)
        {
            // Approve tells the gateway which answer to give, and every call in the list runs once
            // for each answer.
            foreach (bool bApprove in new[] { false, true })
            {
                gateway.Approve = bApprove;
                foreach (Tuple<Func<bool>, string> call in calls)
                {
                    // The transaction text is reset before each call, so every call starts from
                    // the same value whatever the previous call left in it.
                    oCC.TransactionNumber = "<TID></TID><VAN>42</VAN>";
                    Assert.Equal(bApprove, call.Item1());
                    // Only the newest entry in Operations is checked. A decline must give
                    // ResultCode 20 and Declined; an approval must give 0 and Approved.
                    Assert.Equal(call.Item2, gateway.Operations[gateway.Operations.Length - 1]);
                    Assert.Equal(bApprove ? 0 : 20, oCC.ResultCode);
                    Assert.Equal(bApprove ? "Approved" : "Declined", oCC.ProcessingResults);
                }
            }
        }

        private static CCObject Card()
        {
            // One card object, with amount 12.5 and type VISA, is shared by every call in a test.
            return new CCObject { PaymentAccountID = "P1;M1", Amount = 12.5, ChargeAccountTypeID = (int)enmChargeAccountType.VISA };
        }

        [Fact]
        public void ElementSaleRefundAndVoidReachTheGateway()
        {
            using (ElementGateway gateway = new ElementGateway())
            {
                CCObject oCC = Card();
                IWin32Window frm = null;
                // Element has two URL settings, and both point at the gateway.
                IVaultSystem vault = Settings(new Element(ref oCC, ref frm), gateway.Url, "_sTransactionURL", "_sServiceURL");
                Run(gateway, oCC,
                    Tuple.Create<Func<bool>, string>(vault.ProcessCardByPaymentAccountID, "CreditCardSale"),
                    Tuple.Create<Func<bool>, string>(vault.CreditCardByPaymentAccountID, "CreditCardCredit"),
                    Tuple.Create<Func<bool>, string>(vault.ReverseCharge, "CreditCardReturn"));
            }
        }

        [Fact]
        public void ProPaySaleRefundAndCreditReachTheGateway()
        {
            using (ProPayGateway gateway = new ProPayGateway())
            {
                CCObject oCC = Card();
                IWin32Window frm = null;
                // ProPay has a single URL setting, _sURL.
                IVaultSystem vault = Settings(new ProPay(ref oCC, ref frm), gateway.Url, "_sURL");
                Run(gateway, oCC,
                    Tuple.Create<Func<bool>, string>(vault.ProcessCardByPaymentAccountID, "ProcessPaymentMethodTransaction"),
                    Tuple.Create<Func<bool>, string>(vault.CreditCardByTransactionID, "RefundPaymentV2"),
                    Tuple.Create<Func<bool>, string>(vault.CreditCardByPaymentAccountID, "CreditPayment"));
            }
        }

        [Fact]
        public void SageSaleRefundAndVoidReachTheGateway()
        {
            using (SageGateway gateway = new SageGateway())
            {
                CCObject oCC = Card();
                IWin32Window frm = null;
                // Sage has three URL settings: the vault transaction, the transaction and the
                // reporting address.
                IVaultSystem vault = Settings(new Sage(ref oCC, ref frm), gateway.Url, "_sCCVaultTransURL", "_sTransURL", "_sReportingURL");
                Run(gateway, oCC,
                    Tuple.Create<Func<bool>, string>(vault.ProcessCardByPaymentAccountID, "VAULT_BANKCARD_SALE"),
                    Tuple.Create<Func<bool>, string>(vault.CreditCardByTransactionID, "BANKCARD_CREDIT"));
                // A transaction still in an open batch is voided instead of credited.
                gateway.OpenBatch = true;
                // This Run covers ReverseCharge alone, again declined and then approved.
                Run(gateway, oCC, Tuple.Create<Func<bool>, string>(vault.ReverseCharge, "BANKCARD_VOID"));
            }
        }

        [Fact]
        public void MissingSettingsFailBeforeAnyCall()
        {
            CCObject oCC = Card();
            IWin32Window frm = null;
            // Settings is never called here, so the private fields keep their defaults and the
            // call stops with code 99 before reaching any gateway.
            Assert.False(new Element(ref oCC, ref frm).ProcessCardByPaymentAccountID());
            Assert.Equal(99, oCC.ResultCode);
            Assert.Equal("Settings are missing for the Element vault.", oCC.ProcessingResults);
        }
    }
}
