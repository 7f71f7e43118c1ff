/*
 * Log entries of a licence detail, selected by the key set in LicenseDetail.
 */
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseDetailLogCollection : IComponentCollection
	{
		int LicenseDetail { set; }
		Result Load();
	}
}
