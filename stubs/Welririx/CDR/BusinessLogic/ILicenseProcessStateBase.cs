// Stand-in for the platform's Welririx.CDR.BusinessLogic.ILicenseProcessStateBase (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.BusinessLogic
{
	public interface ILicenseProcessStateBase : IComponent
	{
		int ProcessStateKey { get; }
	}
}
