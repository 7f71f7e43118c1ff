/*
 * Adjusts a fee by hand. Once the base has loaded the licence and opened the amount page, the
 * unpaid and paid fees are listed, and Save hands the checked fee, the amount and the reason to
 * AdjustFee.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Sets the amount of a fee by hand.
	/// </summary>
	public class TradeAdjustFeeApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeAmount.aspx"; } }
		protected override string Title { get { return "Adjust Fee"; } }

		public override Result InitView(object objKey)
		{
			Result res = Result.Success;
			res = base.InitView(objKey);
			if (res.IsSuccess)
			{
				List(m_Fees, Application.Fees, o => ((Fee)o).FeeStatus == Fee.Unpaid || ((Fee)o).FeeStatus == Fee.Paid);
			}
			return res;
		}

		protected override Result Apply()
		{
			Fee fee = Selected<Fee>("gFees", m_Fees);
			if (fee == null)
			{
				return new Result(this, 1, ResultSeverity.Error, "Check the fee to adjust.");
			}
			// An amount that is not a number reaches AdjustFee as 0.
			return License.AdjustFee(fee, Amount("ebAmount"), Text("ebReason"));
		}
	}
}
