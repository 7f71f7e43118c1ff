using System;
using System.Collections;
using System.Data;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The licence's milestones and status, the checks of its milestone, and its conditions.
	/// </summary>
	public partial class TradeLicense
	{
		public Result AddCondition(ICondition cond)
		{
			throw new NotImplementedException();
		}
		public void CheckLicenseStatus(bool bShowAll, ref DataTable dtMasterStatus)
		{
			throw new NotImplementedException();
		}
		public Result DeleteCondition(ICondition condition)
		{
			throw new NotImplementedException();
		}
		public Result GetNextProcessState(out ILicenseProcessState nextProcState)
		{
			throw new NotImplementedException();
		}
		public bool IsCurrentMilestoneValid()
		{
			throw new NotImplementedException();
		}
		public Result ProcessNextState()
		{
			throw new NotImplementedException();
		}
		public Result ProcessNextState(ISupervisorApproval supovr)
		{
			throw new NotImplementedException();
		}
		public Result UpdateCondition(ICondition cond)
		{
			throw new NotImplementedException();
		}
		public Result UpdateProcessState(IStatusLog oStatLog)
		{
			throw new NotImplementedException();
		}
		public Result UpdateStatusMilestoneForMultipleApplications(ArrayList oFilterLicenses, IStatusLog oStatLog, bool p2)
		{
			throw new NotImplementedException();
		}
	}
}
