using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Pays back an amount of the licence's overpayment, by default all of it.
	/// </summary>
	public class TradeFeeRefundOverpaymentApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeOverpayment.aspx"; } }
		protected override string Title { get { return "Refund Overpayment"; } }

		protected override void InitPage()
		{
			SetControlValue("ebAmount", Application.TotalOverpayments.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		protected override Result Apply()
		{
			return License.RefundOverpayment(Amount("ebAmount"), Text("ebReason"));
		}
	}
}
