using System;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Adds a fee (its description and amount; a deposit when checked) to a licence.
	/// </summary>
	public class TradeFeeCreateApplet : TradeFeeAppletBase
	{
		private const string m_Fee = "Fee";

		protected override string PageName { get { return "TradeFeeCreate.aspx"; } }
		protected override string Title { get { return "Create Fee"; } }

		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			res = base.SetDefaultValues();
			CompList.Add(NewComponent("Welririx.CDR.Fee"), m_Fee);
			return res;
		}

		protected override Result Apply()
		{
			return License.AddFee(CompList.GetById<Fee>(m_Fee));
		}
	}
}
