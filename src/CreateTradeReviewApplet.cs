using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Creates a review of a licence, given by its licence number, and closes back to the caller.
	/// </summary>
	public class CreateTradeReviewApplet : CreateTradeActivityAppletBase
	{
		public CreateTradeReviewApplet()
			: base("Welririx.CDR.Review", "Review", "/CreateTradeReview.aspx", "Create Review")
		{
		}

		/// <summary>A new review is due today.</summary>
		protected override void SetDateToday(IComponent activity)
		{
			((Review)activity).DueDate = ServerApplication.GetDateToday();
		}

		protected override Result AddActivity(IComponent activity)
		{
			return ((Review)activity).AddReview();
		}
	}
}
