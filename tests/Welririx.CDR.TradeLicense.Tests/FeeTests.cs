/*
 * Tests for the fee applets of a licence: create, pay, confirm, void, reverse, refund, waive and
 * clear deposits, plus the transaction view. Save starts an applet by short name on the licence
 * key and posts OnFeeSave, so most steps are a single call. Results are read back from Fee,
 * FeePayment and FeeTransaction. Each test chains its steps, so every applet acts on the fees and
 * payments the earlier steps left.
 */
using System;
using System.Data;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class FeeTests : TestSite
	{
		/// <summary>
		/// Fee applets are named by short name, and this namespace is put in front of them.
		/// </summary>
		private const string Ns = "Welririx.CDR.TradeLicense.";

		/// <summary>Starts a fee applet on a licence, posts the values and saves; answers the applet.</summary>
		private static VisualApplet Save(string applet, int key, params object[] nameValues)
		{
			VisualApplet a = AppletHost.Start(Ns + applet, key);
			Show();
			Post(a, "OnFeeSave", nameValues);
			return a;
		}

		private static object Cell(string sql, params object[] args)
		{
			return DataStore.Scalar(sql, args);
		}

		private static decimal Money(string sql, params object[] args)
		{
			// Converting to decimal lets amounts compare with decimal literals whatever numeric
			// type the store returns.
			return Convert.ToDecimal(Cell(sql, args));
		}

		[Fact]
		public void AFeeIsCreatedPaidAndListedWithItsTransactions()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet create = AppletHost.Start(Ns + "TradeFeeCreateApplet", key);
			Assert.Equal("/TradeFeeCreate.aspx", Show().ViewPage);
			Post(create, "OnFeeSave", "_ctl0_ebDescription", "Licence fee", "_ctl0_ebAmount", "120.50");
			// Saving a new fee closes the applet, leaving nothing active.
			Assert.Null(AppletHost.Active);
			// Fees belong to the licence's Application, so the query joins through TradeLicense to
			// find this one.
			Assert.Equal(120.5m, Money("SELECT f.Amount FROM Fee f JOIN TradeLicense t ON t.Application = f.Application WHERE t.TradeLicenseKey = @p0", key));

			VisualApplet pay = AppletHost.Start(Ns + "TradeFeePayApplet", key);
			// The pay page suggests the unpaid amount, shown as "120.5" for 120.50.
			Assert.Equal("120.5", Show().GetControlValue("_ctl0_ebPaymentAmount"));
			Post(pay, "OnFeeSave", "_ctl0_ebPaymentAmount", "150", "_ctl0_ebPaymentMethod", "Cash");
			Assert.Equal("Paid", Cell("SELECT FeeStatus FROM Fee"));
			// Paying 150 against 120.50 marks the fee Paid and records the 29.50 difference as
			// overpayment on a payment with PaymentStatus 0.
			Assert.Equal(29.5m, Money("SELECT Overpayment FROM FeePayment WHERE PaymentStatus = 0 AND PaymentMethod = 'Cash'"));

			VisualApplet view = AppletHost.Start(Ns + "TradeViewTransactionApplet", key);
			Assert.Equal("/TradeViewTransaction.aspx", Show().ViewPage);
			DataTable rows = ((GridState)view.GetControlValue("_ctl0_gFeeTransactions")).Table;
			// Transactions are listed fee first, then payment. The payment row still carries the
			// fee's description.
			Assert.Equal(new[] { "Fee", "Payment" }, rows.Rows.Cast<DataRow>().Select(r => (string)r["FeeTransaction.TransactionType"]));
			Assert.Equal("Licence fee", rows.Rows[1]["FeeTransaction.Fee.Description"]);
		}

		[Fact]
		public void OnlyAnAwaitingPaymentIsVoidedAndOnlyAPaidOneReversed()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			Save("TradeFeeCreateApplet", key, "_ctl0_ebDescription", "Licence fee", "_ctl0_ebAmount", "80");
			Save("TradeFeePayApplet", key, "_ctl0_ebPaymentAmount", "80");
			// The licence is loaded here, and its Application's TotalUnpaidFees is read only at
			// the end, after the reversal.
			TradeLicense license = new TradeLicense();
			license.TradeLicenseKey = key;
			license.LoadByKey();
			Welririx.CDR.FeePayment payment = new Welririx.CDR.FeePayment();
			payment.PaymentKey = Convert.ToInt32(Cell("SELECT PaymentKey FROM FeePayment"));

			VisualApplet reverse = AppletHost.Start(Ns + "TradeFeeReverseApplet", key, payment.PaymentKey);
			Show();
			Post(reverse, "OnFeeSave");
			// The first payment has not been confirmed as paid, so reversing it is refused.
			Assert.Equal(new[] { "Only a paid payment can be reversed." }, reverse.Messages);
			VisualApplet viewer = AppletHost.Start(Ns + "TradeLicenseViewerApplet", key);
			Show();
			LicenseViewerTests.Click(viewer, "Rule_swpFees", "_ctl0_uccTabPages_tpgFees");
			// Voiding the last payment puts the fee back to Unpaid. A second void finds no payment
			// awaiting confirmation and is refused.
			Post(viewer, "OnVoidLastPayment");
			Assert.Equal("Unpaid", Cell("SELECT FeeStatus FROM Fee"));
			Post(viewer, "OnVoidLastPayment");
			Assert.Equal(new[] { "Only a last payment that awaits confirmation can be voided." }, viewer.Messages);

			Save("TradeFeePayApplet", key, "_ctl0_ebPaymentAmount", "80");
			VisualApplet confirm = AppletHost.Start(Ns + "TradeFeeConfirmApplet", key);
			Show();
			// Confirming row 0 of the payment grid makes the new payment paid. From then on void
			// refuses it and reverse accepts it.
			Post(confirm, "OnFeeSave", "_ctl0_gPayments", "0");
			payment.PaymentKey = Convert.ToInt32(Cell("SELECT MAX(PaymentKey) FROM FeePayment"));
			Post(viewer, "OnVoidLastPayment");
			Assert.Equal(new[] { "Only a last payment that awaits confirmation can be voided." }, viewer.Messages);
			// Reverse started without a payment key is refused with a message.
			Assert.Equal(new[] { "Check the payment to reverse." }, Save("TradeFeeReverseApplet", key).Messages);
			reverse = AppletHost.Start(Ns + "TradeFeeReverseApplet", key, payment.PaymentKey);
			Show();
			Post(reverse, "OnFeeSave");
			// PaymentStatus is compared as long, the type the store returns for integers.
			Assert.Equal((long)Welririx.CDR.PaymentStatus.Reverse, Cell("SELECT PaymentStatus FROM FeePayment WHERE PaymentKey = @p0", payment.PaymentKey));
			// After the reversal the full 80 is unpaid again.
			Assert.Equal(80m, license.Application.TotalUnpaidFees);
		}

		[Fact]
		public void RefundWaiveAndClearDepositsChangeTheFees()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			Save("TradeFeeCreateApplet", key, "_ctl0_ebDescription", "Licence fee", "_ctl0_ebAmount", "100");
			Save("TradeFeeCreateApplet", key, "_ctl0_ebDescription", "Inspection fee", "_ctl0_ebAmount", "40");
			Save("TradeFeeCreateApplet", key, "_ctl0_ebDescription", "Site deposit", "_ctl0_ebAmount", "500", "_ctl0_cbDeposit", "on");
			Save("TradeFeePayApplet", key, "_ctl0_ebPaymentAmount", "100");

			// A refund of 30 on the licence fee, paid at 100, lowers both AmountPaid and Amount to
			// 70.
			VisualApplet refund = Save("TradeFeeRefundApplet", key, "_ctl0_gFees", "0", "_ctl0_ebAmount", "30", "_ctl0_ebReason", "Smaller shop");
			Assert.Equal(70m, Money("SELECT AmountPaid FROM Fee WHERE Description = 'Licence fee'"));
			Assert.Equal(70m, Money("SELECT Amount FROM Fee WHERE Description = 'Licence fee'"));

			VisualApplet waive = AppletHost.Start(Ns + "TradeFeeWaiveApplet", key);
			DataTable listed = ((GridState)Show().GetControlValue("_ctl0_gFees")).Table;
			// The waive page lists only the inspection fee and the deposit, not the licence fee
			// that was already paid.
			Assert.Equal(new[] { "Inspection fee", "Site deposit" }, listed.Rows.Cast<DataRow>().Select(r => (string)r["Fee.Description"]));
			Post(waive, "OnFeeSave", "_ctl0_gFees", "0");
			Assert.Equal("Waived", Cell("SELECT FeeStatus FROM Fee WHERE Description = 'Inspection fee'"));

			Save("TradeFeePayApplet", key, "_ctl0_ebPaymentAmount", "500");
			// Paying 500 goes to the deposit, which holds it as DepositBalance.
			Assert.Equal(500m, Money("SELECT DepositBalance FROM Fee WHERE Description = 'Site deposit'"));
			// Clearing marks the deposit Cleared and brings its balance to 0.
			Save("TradeFeeClearDepositsApplet", key, "_ctl0_ebReason", "Work done");
			Assert.Equal("Cleared", Cell("SELECT FeeStatus FROM Fee WHERE Description = 'Site deposit'"));
			Assert.Equal(0m, Money("SELECT DepositBalance FROM Fee WHERE Description = 'Site deposit'"));
			// Voiding row 1 of the payments leaves the cleared deposit at 500 paid with a zero
			// balance.
			Save("TradeFeeVoidApplet", key, "_ctl0_gPayments", "1");
			Assert.Equal(500m, Money("SELECT AmountPaid FROM Fee WHERE Description = 'Site deposit' AND FeeStatus = 'Cleared' AND DepositBalance = 0"));
			// Refund, waive, clear and void each add one FeeTransaction, in the order they were
			// done.
			Assert.Equal(new[] { "Refund", "Waive", "Clear Deposit", "Void" }, DataStore.Query("SELECT TransactionType FROM FeeTransaction WHERE TransactionType NOT IN ('Fee', 'Payment') ORDER BY FeeTransactionKey")
				.Rows.Cast<DataRow>().Select(r => (string)r[0]));
		}
	}
}
