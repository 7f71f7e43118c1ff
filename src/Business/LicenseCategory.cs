using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence category; the code is its key.
	/// </summary>
	[ComponentTable("LicenseCategory", "Code")]
	public class LicenseCategory : Component, ILicenseCategory
	{
		public string Code { get; set; }
		public string Description { get; set; }
		public string DPDescription { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		public Result Add(int licenseTypeKey)
		{
			throw new NotImplementedException();
		}
		public Result Delete()
		{
			throw new NotImplementedException();
		}
		public Result Update(int licenseTypeKey)
		{
			throw new NotImplementedException();
		}

		public override string ToString()
		{
			return Code;
		}
	}
}
