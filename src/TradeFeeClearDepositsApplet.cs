using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Clears the balance of the licence's deposits (kept, not paid back).
	/// </summary>
	public class TradeFeeClearDepositsApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeDeposits.aspx"; } }
		protected override string Title { get { return "Clear Deposits"; } }

		protected override void InitPage()
		{
			List(m_Fees, Application.Deposits, o => ((Fee)o).DepositBalance > 0);
		}

		protected override Result Apply()
		{
			return License.ClearDeposits(Text("ebReason"));
		}
	}
}
