/*
 * Links a status code to a licence type; both can only be read.
 */
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IStatusCodeLink : IComponent
	{
		ILicenseType LicenseTypeKey { get; }
		ITradeStatusCode TradeStatusCode { get; }
	}
}
