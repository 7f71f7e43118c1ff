/*
 * Waives a fee's remaining balance. Fees with a balance above zero are listed, and Save hands the
 * checked fee and the reason to WaiveFee.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Waives what is left to pay of a fee.
	/// </summary>
	public class TradeFeeWaiveApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeList.aspx"; } }
		protected override string Title { get { return "Waive Fee"; } }

		protected override void InitPage()
		{
			List(m_Fees, Application.Fees, o => ((Fee)o).Balance > 0);
		}

		protected override Result Apply()
		{
			Fee fee = Selected<Fee>("gFees", m_Fees);
			if (fee == null)
			{
				// An unchecked grid ends here; the base rolls back and shows the message.
				return new Result(this, 1, ResultSeverity.Error, "Check the fee to waive.");
			}
			return License.WaiveFee(fee, Text("ebReason"));
		}
	}
}
