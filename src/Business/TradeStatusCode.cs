using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence status code; the code is its key.
	/// </summary>
	[ComponentTable("TradeStatusCode", "Code")]
	public class TradeStatusCode : Component, ITradeStatusCode
	{
		public string Code { get; set; }
		public string Description { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		public override string ToString()
		{
			return Code;
		}
	}
}
