using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Records one result (code, date, comments) for several reviews of a licence. Closes with true
	/// when results were recorded, false when cancelled.
	/// </summary>
	public class TradeReviewRecordResultGroupApplet : TradeActivityRecordResultGroupAppletBase
	{
		protected const string m_REVIEWS = "Reviews";

		public TradeReviewRecordResultGroupApplet()
			: base("Welririx.CDR.Review", m_REVIEWS, "/TradeReviewRecordResult.aspx", "Record Review Results")
		{
		}
	}
}
