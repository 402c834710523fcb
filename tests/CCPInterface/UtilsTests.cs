using System;
using CCPInterface;
using DG.Utils.LBI;
using Xunit;

namespace Backend.Tests.CCPInterface
{
    public class UtilsTests
    {
        [Fact]
        public void ElementNamesMapToChargeAccountTypes()
        {
            Assert.Equal(enmChargeAccountType.AMERICANEXPRESS, ElementUtils.GetChargeMethodTypeID("AMEX"));
            Assert.Equal(enmChargeAccountType.NOTSET, ElementUtils.GetChargeMethodTypeID("Unknown"));
            Assert.Equal("JCB", ElementUtils.GetChargeMethodTypeName(enmChargeAccountType.JCB));
            Assert.Equal("", ElementUtils.GetChargeMethodTypeName(enmChargeAccountType.CheckingAccount));
            Assert.Equal((int)enmChargeAccountType.SavingsAccount, ElementUtils.GetPaymentAccountTypeID("Savings", ""));
            Assert.Equal((int)enmChargeAccountType.VISA, ElementUtils.GetPaymentAccountTypeID("CreditCard", "Visa"));
            Assert.Equal("5551234567", ElementUtils.FormatPhone("(555) 123-4567"));
        }

        [Fact]
        public void SageValuesMapToResults()
        {
            Assert.Equal(enmChargeAccountType.MASTERCARD, SageUtils.GetChargeMethodTypeID("MasterCard"));
            Assert.Equal(enmChargeAccountType.NOTSET, SageUtils.GetChargeMethodTypeID(null));
            Assert.Equal(12, SageUtils.GetIntFromString("12"));
            Assert.Equal(99, SageUtils.GetIntFromString("E1"));
            Assert.Equal("", SageUtils.StringNZ(null));
        }

        [Fact]
        public void ChargeAccountReadsAsICCObject()
        {
            CCObject oCC = new CCObject();
            ICCObject account = oCC;
            account.ExpDateMMYYYY = "072027";
            account.PNREF = "T1";
            oCC.SetResults(20, "Declined");
            Assert.Equal(new DateTime(2027, 7, 1), oCC.ExpDate);
            Assert.Equal("0727", account.ExpDateMMYY);
            Assert.Equal("T1", oCC.TransactionNumber);
            Assert.Equal("Declined", account.ProcessingResults);
            Assert.Equal(20, oCC.ResultCode);
        }
    }
}
