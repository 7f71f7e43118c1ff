// Stand-in for the platform's Welririx.CDR.CDRRespAccountHolder (enum): called members only.
using System;

namespace Welririx.CDR
{
	public enum CDRRespAccountHolder
	{
		IsRespAccountHolder,
		No,
		Unknown,
		Yes
	}
}
