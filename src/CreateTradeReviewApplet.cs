using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Creates a review of a licence, given by its licence number, and closes back to the caller.
	/// </summary>
	public class CreateTradeReviewApplet : ChildVisualApplet
	{
		private const string m_APPL = "TradeLicense";
		private const string m_REVIEW = "Review";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
			CompList.Add("Welririx.CDR.Review", m_REVIEW);
			return res;
		}

		/// <summary>
		/// Loads the licence and opens the new review's page, due today.
		/// </summary>
		public Result InitView(string licenseNumber)
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
			license.LicenseNumber = licenseNumber;
			res = license.Load();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				Review review = (Review)CompList.GetByID(m_REVIEW);
				review.CommonApplication = license;
				review.DueDate = ServerApplication.GetDateToday();
				res = OpenModalWindow(PagePath + "/CreateTradeReview.aspx", 600, 400, "Create Review");
			}
			else
			{
				res = CloseView(false);
			}
			return res;
		}

		/// <summary>
		/// Stores the review and closes back to the caller.
		/// </summary>
		public Result OnSave()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				Review review = (Review)CompList.GetByID(m_REVIEW);
				res = review.AddReview();
				if (res.IsSuccess)
				{
					res = CloseView();
				}
			}
			return res;
		}

		public Result OnCancel()
		{
			return CloseView(false);
		}
	}
}
