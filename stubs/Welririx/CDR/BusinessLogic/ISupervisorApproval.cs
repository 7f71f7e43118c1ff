// Stand-in for the platform's Welririx.CDR.BusinessLogic.ISupervisorApproval (interface): called members only.
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.BusinessLogic
{
	public interface ISupervisorApproval : IComponent
	{
		IAccessUser Supervisor { get; }
	}
}
