// Stand-in for the platform's Welririx.Core.Data.DBOp (enum): called members only.
using System;

namespace Welririx.Core.Data
{
	public enum DBOp
	{
		Equals
	}
}
