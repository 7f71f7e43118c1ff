using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Sets the fees whose amount differs from their value times their quantity back to it.
	/// </summary>
	public class TradeFeeRecalculateApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeList.aspx"; } }
		protected override string Title { get { return "Recalculate Fees"; } }

		protected override void InitPage()
		{
			List(m_Fees, Application.Fees, o => ((Fee)o).Amount != ((Fee)o).Value * ((Fee)o).Quantity
				&& (((Fee)o).FeeStatus == Fee.Unpaid || ((Fee)o).FeeStatus == Fee.Paid));
		}

		protected override Result Apply()
		{
			return License.RecalculateFees(Text("ebReason"));
		}
	}
}
