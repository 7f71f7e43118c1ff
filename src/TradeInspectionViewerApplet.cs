using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Shows one inspection of a licence; closing goes back to the caller.
	/// </summary>
	public class TradeInspectionViewerApplet : ChildVisualApplet
	{
		private const string m_INSPECTION = "Inspection";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.Inspection", m_INSPECTION);
			return res;
		}

		/// <summary>
		/// Opens the inspection with this key (a grid cell's value).
		/// </summary>
		public override Result InitView(object key)
		{
			Result res = Result.Success;
			Inspection inspection = (Inspection)CompList.GetByID(m_INSPECTION);
			inspection.PrimaryKey = key;
			res = inspection.LoadByKey();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				res = OpenModalWindow(PagePath + "/TradeInspectionViewer.aspx", 600, 400, "Inspection");
			}
			else
			{
				res = CloseView(false);
			}
			return res;
		}

		public Result OnClose()
		{
			return CloseView();
		}
	}
}
