/*
 * Constraints that can only be enumerated; ConstraintCollection implements it and adds no members.
 */
using System.Collections;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IConstraintCollection : IEnumerable
	{
	}
}
