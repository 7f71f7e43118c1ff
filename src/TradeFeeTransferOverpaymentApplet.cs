using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Moves an amount of the licence's overpayment, by default all of it, to the fees of another licence.
	/// </summary>
	public class TradeFeeTransferOverpaymentApplet : TradeFeeAppletBase
	{
		protected override string PageName { get { return "TradeFeeTransferOverpayment.aspx"; } }
		protected override string Title { get { return "Transfer Overpayment"; } }

		protected override void InitPage()
		{
			SetControlValue("ebAmount", Application.TotalOverpayments.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		protected override Result Apply()
		{
			TradeLicense target = (TradeLicense)NewComponent("Welririx.CDR.TradeLicense.TradeLicense");
			target.LicenseNumber = Text("ebLicenseNumber");
			if (!target.Load().IsSuccess || target.TradeLicenseKey <= 1)
			{
				return new Result(this, 1, ResultSeverity.Error, "License # " + target.LicenseNumber + " does not exist.");
			}
			return License.TransferOverpayment(Amount("ebAmount"), target, Text("ebReason"));
		}
	}
}
