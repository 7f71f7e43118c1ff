// Stand-in for the platform's Welririx.CDR.BusinessLogic.IConstraint (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.BusinessLogic
{
	public interface IConstraint : IComponent
	{
		CDRConstraintsEnum Setting { get; }
		void Clear();
	}
}
