using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A status code that a licence type allows.
	/// </summary>
	public class StatusCodeLink : Component, IStatusCodeLink
	{
		public int StatusCodeLinkKey { get; set; }
		/// <summary>The licence type (the name is the column's).</summary>
		public ILicenseType LicenseTypeKey { get; set; }
		public ITradeStatusCode TradeStatusCode { get; set; }
	}

	/// <summary>
	/// The status codes linked to licence types; with LicenseTypeKey set, those of one type.
	/// </summary>
	public class StatusCodeLinkCollection : ComponentCollection, IStatusCodeLinkCollection
	{
		public int LicenseTypeKey { get; set; }
	}
}
