// Stand-in for the platform's Welririx.Core.Data.Concatinator (enum): called members only.
using System;

namespace Welririx.Core.Data
{
	public enum Concatinator
	{
		And,
		AND,
		None,
		Nothing,
		Or,
		OR
	}
}
