/*
 * Refunds deposit balances. Deposits with a balance above zero are listed, and Save calls
 * RefundDeposits with the reason.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Pays back the balance of the licence's deposits.
	/// </summary>
	public class TradeFeeRefundDepositsApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeDeposits.aspx"; } }
		protected override string Title { get { return "Refund Deposits"; } }

		protected override void InitPage()
		{
			List(m_Fees, Application.Deposits, o => ((Fee)o).DepositBalance > 0);
		}

		protected override Result Apply()
		{
			// The grid selection is not read; only the trimmed reason is passed.
			return License.RefundDeposits(Text("ebReason"));
		}
	}
}
