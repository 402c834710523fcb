/*
 * Exercises ParameterValidators and ARUtils.ValidatePayment on inputs that fail before any
 * database lookup. The parameter validators return a result whose IsValid and Description come
 * from a resource message plus the property name. ValidatePayment returns a list of statuses, one
 * per failed rule, in a fixed order. CashPayment builds a fresh well-formed payment that each test
 * spoils one field at a time, and one test checks that an earlier result list is not changed by a
 * later call.
 */
using System.Collections.Generic;
using System.Linq;
using SolmeNo;
using SolmeNo.Resources;
using Xunit;

namespace Backend.Tests.SolmeNo
{
    public class ValidationTests
    {
        [Fact]
        public void ARequiredValueThatIsMissingIsReportedByItsPropertyName()
        {
            // Checked before any lookup, so no database is needed.
            var customer = ParameterValidators.ValidateCustomer("", "CustomerNumber", true);
            // Whitespace alone counts as missing for a required string, as the assertion below
            // shows.
            var text = ParameterValidators.ValidateStringParameter("   ", "Description", true);

            Assert.False(customer.IsValid);
            // The description is the RECORD_REQUIRED text with its placeholder replaced by the
            // property name, followed by one trailing space.
            Assert.Equal(ResErrors.RECORD_REQUIRED.Replace("[[RECORDTYPE]]", "CustomerNumber") + " ", customer.Description);
            // Together with the equality above, this requires RECORD_REQUIRED to begin with its
            // placeholder.
            Assert.StartsWith("CustomerNumber", customer.Description);
            Assert.False(text.IsValid);
            // When the value is not required, an empty value passes.
            Assert.True(ParameterValidators.ValidateCustomer("", "CustomerNumber", false).IsValid);
        }

        [Fact]
        public void ValuesThatDoNotParseAreRejectedAndGoodOnesPass()
        {
            var badDate = ParameterValidators.ValidateDateTimeParameter("2021-13-45", "InvoiceDate");
            var badFlag = ParameterValidators.ValidateBooleanParameter("yes", "Taxable");

            Assert.False(badDate.IsValid);
            // Date errors append the property name in parentheses, followed by a trailing space.
            Assert.Equal(ResErrors.INVALID_DATE + " (InvoiceDate) ", badDate.Description);
            Assert.False(badFlag.IsValid);
            Assert.Contains("Taxable", badFlag.Description);
            // Two decimal points and a trailing letter are both rejected even with the last
            // argument false.
            Assert.False(ParameterValidators.ValidateDecimalParameter("1.2.3", "Amount", false).IsValid);
            Assert.False(ParameterValidators.ValidateIntParameter("12a", "Qty", false).IsValid);
            Assert.True(ParameterValidators.ValidateDecimalParameter("12.50", "Amount", true).IsValid);
            // "False" parses as a boolean, while "yes" above does not.
            Assert.True(ParameterValidators.ValidateBooleanParameter("False", "Taxable").IsValid);
        }

        private static Payment CashPayment()
        {
            // No invoices and no customer: the checks below run without a database.
            return new Payment { InvoiceNumbers = new List<string>(), PaymentType = "CH", PaymentDate = "2021-03-01", PaymentAmount = "10.00", CheckNumber = "1001" };
        }

        [Fact]
        public void APaymentWithoutInvoicesNeedsACustomer()
        {
            var statuses = ARUtils.ValidatePayment(CashPayment());

            // Everything else in the cash payment is well formed, so the missing customer is the
            // only status.
            var status = Assert.Single(statuses);
            Assert.Equal(ResStrings.FAILURE, status._Status);
            Assert.Equal(ResErrors.CUSTOMER_NUMBER_IS_REQUIRED, status._StatusDescription);
        }

        [Fact]
        public void ALaterValidationLeavesAnEarlierResultAsItWas()
        {
            var first = ARUtils.ValidatePayment(CashPayment());
            var payment = CashPayment();
            payment.CheckNumber = "";
            ARUtils.ValidatePayment(payment);

            // first still holds only its own status, so the second call, which adds a check-number
            // error, did not change the earlier list.
            Assert.Equal(ResErrors.CUSTOMER_NUMBER_IS_REQUIRED, Assert.Single(first)._StatusDescription);
        }

        [Fact]
        public void AMissingCheckNumberIsReportedOnce()
        {
            var payment = CashPayment();
            payment.CheckNumber = "";
            var statuses = ARUtils.ValidatePayment(payment).Select(s => s._StatusDescription);

            // The check-number error appears once and comes before the customer error, so a
            // duplicate would break this exact sequence.
            Assert.Equal(new[] { ResErrors.CHECK_NUMBER_IS_REQUIRED, ResErrors.CUSTOMER_NUMBER_IS_REQUIRED }, statuses);
        }

        [Fact]
        public void PaymentTypeDateAmountCheckNumberAndEftFeeAreEachChecked()
        {
            var payment = CashPayment();
            payment.CheckNumber = "";
            // A date without dashes fails the date check, while CashPayment's dashed date passes.
            payment.PaymentDate = "20210301";
            payment.PaymentAmount = "ten";
            var check = ARUtils.ValidatePayment(payment).Select(s => s._StatusDescription).ToList();

            Assert.Contains(ResErrors.CHECK_NUMBER_IS_REQUIRED, check);
            Assert.Contains(ResErrors.PAYMENT_DATE_MUST_BE_IN_CCYYMMDD_FORMAT, check);
            Assert.Contains(ResErrors.INVALID_PAYMENT_AMOUNT, check);

            payment = CashPayment();
            payment.PaymentType = "EFT";
            // An EFT payment needs a cashbook account and a non-negative fee, and the
            // fee-only-for-EFT rule stays silent because the type is EFT.
            payment.EFTFee = "-1";
            var eft = ARUtils.ValidatePayment(payment).Select(s => s._StatusDescription).ToList();

            Assert.Contains(ResErrors.MISSING_EFT_CASHBOOK_ACCOUNT, eft);
            Assert.Contains(ResErrors.NEGATIVE_FEE_AMOUNT_CANNOT_BE_PROCESSED, eft);
            Assert.DoesNotContain(ResErrors.FEE_ONLY_FOR_EFT, eft);

            payment = CashPayment();
            // Type codes are case-sensitive, so lower-case ch is not a valid type, and a fee on a
            // non-EFT payment is flagged.
            payment.PaymentType = "ch";
            payment.EFTFee = "1";
            var lower = ARUtils.ValidatePayment(payment).Select(s => s._StatusDescription).ToList();

            Assert.Contains(ResErrors.INVALID_PAYMENT_TYPE, lower);
            Assert.Contains(ResErrors.FEE_ONLY_FOR_EFT, lower);
        }
    }
}
