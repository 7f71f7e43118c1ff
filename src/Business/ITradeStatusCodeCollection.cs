using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Licence status codes; Load reads them all.
	/// </summary>
	public interface ITradeStatusCodeCollection : IComponentCollection
	{
		void Add(ITradeStatusCode tradeStatusCode);
	}
}
