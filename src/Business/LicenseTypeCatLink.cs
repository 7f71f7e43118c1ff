using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Links a licence category to a licence type that offers it.
	/// </summary>
	public class LicenseTypeCatLink : Component
	{
		public int LicenseTypeCatLinkKey { get; set; }
		public ILicenseType LicenseType { get; set; }
		public ILicenseCategory LicenseCategory { get; set; }

		/// <summary>
		/// Stores the new link.
		/// </summary>
		public Result Add()
		{
			Result res = Result.Success;
			LicenseTypeCatLinkKey = 1;
			res = Insert();
			return res;
		}
	}
}
