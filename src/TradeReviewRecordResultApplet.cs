using System;
using Welririx.Core;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Records the result of one review of a licence, as the group applet does for several.
	/// </summary>
	public class TradeReviewRecordResultApplet : TradeReviewRecordResultGroupApplet
	{
		public Result InitView(int key)
		{
			return InitView(new int[] { key });
		}
	}
}
