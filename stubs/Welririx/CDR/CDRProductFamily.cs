// Stand-in for the platform's Welririx.CDR.CDRProductFamily (enum): called members only. The values are stored in tables, so each is fixed.
using System;

namespace Welririx.CDR
{
	public enum CDRProductFamily
	{
		CDR_BP = 0,
		CDR_CE = 1,
		CDR_LIC = 2,
		CDR_PLAN = 3,
		CDR_PROJ = 4,
		CDR_TLIC = 5,
		CDR_USE = 6,
		TradeLicense = 7
	}
}
