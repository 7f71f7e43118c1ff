// Stand-in for the platform's Welririx.CDR.CDRStartTab (enum): called members only. The values are stored in tables, so each is fixed.
using System;

namespace Welririx.CDR
{
	public enum CDRStartTab
	{
		Applicants = 0,
		Details = 1,
		JobDescription = 2,
		Sites = 3
	}
}
