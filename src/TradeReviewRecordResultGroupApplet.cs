using System;
using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Records one result (code, date, comments) for several reviews of a licence. Closes with true
	/// when results were recorded, false when cancelled.
	/// </summary>
	public class TradeReviewRecordResultGroupApplet : ChildVisualApplet
	{
		protected const string m_REVIEWS = "Reviews";
		/// <summary>The review whose bound result fields the page edits.</summary>
		protected const string m_ENTRY = "Entry";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.ReviewCollection", m_REVIEWS);
			CompList.Add("Welririx.CDR.Review", m_ENTRY);
			return res;
		}

		/// <summary>
		/// Lists the reviews with these keys and opens the result page, dated today.
		/// </summary>
		public Result InitView(int[] keys)
		{
			Result res = Result.Success;
			IComponentCollection reviews = (IComponentCollection)CompList.GetByID(m_REVIEWS);
			foreach (int key in keys)
			{
				Review review = (Review)NewComponent("Welririx.CDR.Review");
				review.ReviewKey = key;
				if (review.LoadByKey().IsSuccess)
				{
					reviews.Add(review);
				}
			}
			res = OpenResultPage();
			return res;
		}

		protected Result OpenResultPage()
		{
			((Review)CompList.GetByID(m_ENTRY)).ResultDate = ServerApplication.GetDateToday();
			return OpenModalWindow(PagePath + "/TradeReviewRecordResult.aspx", 700, 500, "Record Review Results");
		}

		/// <summary>
		/// The reviews the result is recorded for: every one listed.
		/// </summary>
		protected virtual ArrayList ReviewsToRecord()
		{
			ArrayList reviews = new ArrayList();
			foreach (Review review in (IEnumerable)CompList.GetByID(m_REVIEWS))
			{
				reviews.Add(review);
			}
			return reviews;
		}

		public Result OnRecordResults()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				ArrayList reviews = ReviewsToRecord();
				if (reviews.Count > 0)
				{
					Review entry = (Review)CompList.GetByID(m_ENTRY);
					foreach (Review review in reviews)
					{
						review.ReviewResult.Code = entry.ReviewResult.Code;
						review.ResultDate = entry.ResultDate;
						review.Comments = entry.Comments;
						res += review.Update();
					}
					if (res.IsSuccess)
					{
						res = CloseView(new object[] { true });
					}
				}
				else
				{
					OpenMessageBox(LoadLocalString("NoRowsSelectedInGrid"));
				}
			}
			return res;
		}

		public Result OnCancel()
		{
			return CloseView(new object[] { false });
		}
	}
}
