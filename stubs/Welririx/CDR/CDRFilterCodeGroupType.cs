// Stand-in for the platform's Welririx.CDR.CDRFilterCodeGroupType (enum): called members only.
using System;

namespace Welririx.CDR
{
	public enum CDRFilterCodeGroupType
	{
		LicenseCategory,
		TradeLicense,
		TradeLicenseCategory
	}
}
