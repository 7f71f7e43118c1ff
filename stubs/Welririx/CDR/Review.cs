// Stand-in for the platform's CDR reviews: a review of an application (a licence), whom it is assigned to, when it
// is due and the result recorded for it, stored in table Review; ReviewResult holds the result codes.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class Review : Component, IReview, IApplicationActivity
	{
		public int ReviewKey { get; set; }
		/// <summary>The application (licence) the review is for.</summary>
		public ICommonApplication CommonApplication { get; set; }
		public string ReviewType { get; set; }
		public string Description { get; set; }
		/// <summary>The employee ID of the reviewer.</summary>
		public string AssignedTo { get; set; }
		public DateTime DueDate { get; set; }
		public ReviewResult ReviewResult { get; set; }
		public DateTime ResultDate { get; set; }
		public string Comments { get; set; }

		IComponentCode IReview.ReviewResult { get { return ReviewResult; } }
		IComponentCode IApplicationActivity.ResultCode { get { return ReviewResult; } }

		/// <summary>Stores the new review.</summary>
		public virtual Result AddReview()
		{
			Result res = Result.Success;
			ReviewKey = 1;
			res = Insert();
			return res;
		}
	}

	/// <summary>A review result code.</summary>
	[ComponentTable("ReviewResult", "Code")]
	public class ReviewResult : Component, IComponentCode
	{
		public string Code { get; set; }
		public string Description { get; set; }
		public bool IsSuccessful { get; set; }

		public override string ToString()
		{
			return Code;
		}
	}

	/// <summary>The reviews of an application.</summary>
	public class ReviewCollection : ComponentCollection
	{
	}
}
