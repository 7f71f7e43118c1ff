using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence status code ("ACTIVE"); references to it hold the code.
	/// </summary>
	public interface ITradeStatusCode : IComponentCode
	{
		DateTime EffectiveDate { get; }
		DateTime ExpireDate { get; }
	}
}
