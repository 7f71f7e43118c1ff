/*
 * A page-control constraint as licence code reads it: the kind of control and its setting, loaded
 * by the given filters.
 */
using Welririx.Core;
using Welririx.Core.Data;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IConstraint : BusinessLogic.IConstraint
	{
		CDRConstraintControlEnum ConstraintControlType { get; }
		CDRConstraintsEnum Setting { get; }
		Result Load(DBOperativeCollection oDBOps);
	}
}
