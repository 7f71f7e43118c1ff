using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Pays a licence's unpaid fees: the page lists them and takes the payment, by default their total.
	/// </summary>
	public class TradeFeePayApplet : TradeFeeAppletBase
	{
		private const string m_Payment = "FeePayment";

		protected override string PageName { get { return "TradeFeePay.aspx"; } }
		protected override string Title { get { return "Pay Fees"; } }

		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			res = base.SetDefaultValues();
			CompList.Add(NewComponent("Welririx.CDR.FeePayment"), m_Payment);
			return res;
		}

		protected override void InitPage()
		{
			List(m_Fees, Application.Fees, o => ((Fee)o).Balance > 0);
			CompList.GetById<FeePayment>(m_Payment).PaymentAmount = Application.TotalUnpaidFees;
		}

		protected override Result Apply()
		{
			return License.PayFees(CompList.GetById<FeePayment>(m_Payment));
		}
	}
}
