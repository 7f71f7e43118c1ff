/*
 * Reverses a paid payment. InitPage lists every paid payment, and the two-argument InitView then
 * narrows the list to the payment whose key it is given. Save reverses the checked payment, or
 * else that one.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Reverses a paid payment: the one it is given (the last payment), or the one checked among the paid ones.
	/// </summary>
	public class TradeFeeReverseApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeePayments.aspx"; } }
		protected override string Title { get { return "Reverse Payment"; } }

		protected override void InitPage()
		{
			List(m_Payments, Application.FeePayments, o => ((FeePayment)o).PaymentStatus == PaymentStatus.Paid);
		}

		/// <summary>
		/// Takes a licence key and a payment key; the saved key marks that a single payment was
		/// given.
		/// </summary>
		public Result InitView(object objKey, object objPaymentKey)
		{
			Result res = Result.Success;
			res = base.InitView(objKey);
			if (res.IsSuccess)
			{
				int paymentKey = Convert.ToInt32(objPaymentKey);
				SaveStateValue(m_Payments, paymentKey);
				List(m_Payments, Application.FeePayments, o => ((FeePayment)o).PaymentKey == paymentKey);
			}
			return res;
		}

		protected override Result Apply()
		{
			FeePayment payment = Selected<FeePayment>("gPayments", m_Payments);
			Welririx.Core.Business.ComponentCollection listed = CompList.GetById<Welririx.Core.Business.ComponentCollection>(m_Payments);
			// When nothing is checked but a key was saved, the list holds just that payment. For
			// example, key 42 yields payment 42 as listed[0].
			if (payment == null && GetStateValue(m_Payments) != null)
			{
				payment = (FeePayment)listed[0];
			}
			if (payment == null)
			{
				return new Result(this, 1, ResultSeverity.Error, "Check the payment to reverse.");
			}
			return License.ReversePayment(payment);
		}
	}
}
