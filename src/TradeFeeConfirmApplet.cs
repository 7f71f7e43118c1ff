/*
 * Confirms a payment. The page lists only the payments awaiting confirmation, and Save hands the
 * checked one to ConfirmPayment inside the base's FeeChange transaction.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Confirms a payment that awaits confirmation.
	/// </summary>
	public class TradeFeeConfirmApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeePayments.aspx"; } }
		protected override string Title { get { return "Confirm Payment"; } }

		protected override void InitPage()
		{
			List(m_Payments, Application.FeePayments, o => ((FeePayment)o).PaymentStatus == PaymentStatus.Awaiting);
		}

		protected override Result Apply()
		{
			FeePayment payment = Selected<FeePayment>("gPayments", m_Payments);
			// With no row checked, this error is returned; the base then rolls back and shows it.
			if (payment == null)
			{
				return new Result(this, 1, ResultSeverity.Error, "Check the payment to confirm.");
			}
			return License.ConfirmPayment(payment);
		}
	}
}
