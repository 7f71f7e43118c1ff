using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence category, offered for the licence types it is linked to.
	/// </summary>
	public interface ILicenseCategory : IComponentCode
	{
		string Description { get; set; }
		string DPDescription { get; set; }
		DateTime EffectiveDate { get; set; }
		DateTime ExpireDate { get; set; }
		Result Add(int licenseTypeKey);
		Result Delete();
		Result Update(int licenseTypeKey);
	}
}
