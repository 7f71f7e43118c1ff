/*
 * Refunds part of what was paid on a fee. Only fees with an amount paid are listed, and Save hands
 * the checked fee, the amount and the reason to RefundFee.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Refunds an amount of what was paid of a fee.
	/// </summary>
	public class TradeFeeRefundApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeAmount.aspx"; } }
		protected override string Title { get { return "Refund Fee"; } }

		protected override void InitPage()
		{
			List(m_Fees, Application.Fees, o => ((Fee)o).AmountPaid > 0);
		}

		protected override Result Apply()
		{
			Fee fee = Selected<Fee>("gFees", m_Fees);
			if (fee == null)
			{
				return new Result(this, 1, ResultSeverity.Error, "Check the fee to refund.");
			}
			// A typed amount that is not a number is passed as 0.
			return License.RefundFee(fee, Amount("ebAmount"), Text("ebReason"));
		}
	}
}
