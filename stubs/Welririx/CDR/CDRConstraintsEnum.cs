// Stand-in for the platform's Welririx.CDR.CDRConstraintsEnum (enum): called members only. The values are stored in tables, so each is fixed.
using System;

namespace Welririx.CDR
{
	public enum CDRConstraintsEnum
	{
		Change = 0,
		Disabled = 1,
		Display = 2,
		Hide = 3,
		Mandatory = 4,
		NoAction = 5,
		None = 6,
		NotAllowed = 7,
		Readonly = 8,
		ReadOnly = 9,
		Required = 10,
		Show = 11
	}
}
