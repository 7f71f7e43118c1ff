// Stand-in for the platform's Welririx.CDR.BusinessLogic.ICommonApplication (interface): called members only.
using Welririx.Core;
using System;

namespace Welririx.CDR.BusinessLogic
{
	public interface ICommonApplication : Welririx.CDR.ICommonApplication
	{
		Result GetPrimaryApplicant(out ICommonApplicant otherApplicant);
	}
}
