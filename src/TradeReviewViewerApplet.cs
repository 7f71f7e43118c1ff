using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Shows one review of a licence; closing goes back to the caller.
	/// </summary>
	public class TradeReviewViewerApplet : ChildVisualApplet
	{
		private const string m_REVIEW = "Review";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.Review", m_REVIEW);
			return res;
		}

		/// <summary>
		/// Opens the review with this key (a grid cell's value). The information viewer passes
		/// true as its flag, the licence viewer false; the review shows the same either way.
		/// </summary>
		public Result InitView(object key, bool bInfoViewer)
		{
			return InitView(key);
		}

		public override Result InitView(object key)
		{
			Result res = Result.Success;
			Review review = (Review)CompList.GetByID(m_REVIEW);
			review.PrimaryKey = key;
			res = review.LoadByKey();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				res = OpenModalWindow(PagePath + "/TradeReviewViewer.aspx", 600, 400, "Review");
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
