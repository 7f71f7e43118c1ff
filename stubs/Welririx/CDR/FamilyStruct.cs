// Stand-in for the platform's Welririx.CDR.FamilyStruct (struct): called members only.
using System;

namespace Welririx.CDR
{
	public struct FamilyStruct
	{
		public bool bCanAdd { get; set; }
		public bool bCanDelete { get; set; }
		public bool bCanEdit { get; set; }
		public int Family { get; set; }
	}
}
