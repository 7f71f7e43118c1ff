/*
 * Typed Add that accepts only licence status codes and passes each to the base collection.
 */
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Licence status codes.
	/// </summary>
	public class TradeStatusCodeCollection : ComponentCollection, ITradeStatusCodeCollection
	{
		public void Add(ITradeStatusCode tradeStatusCode)
		{
			base.Add(tradeStatusCode);
		}
	}
}
