/*
 * A supervisor's approval of a move between two milestones; the approving user can be set, and the
 * key can only be written.
 */
using Welririx.Core.AccessControl;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ISupervisorApproval : BusinessLogic.ISupervisorApproval
	{
		ILicenseProcessState MilestoneFrom { get; }
		ILicenseProcessState MilestoneTo { get; }
		IAccessUser Supervisor { get; set; }
		int SupervisorApprovalKey { set; }
		void Clear();
	}
}
