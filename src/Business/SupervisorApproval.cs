using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A supervisor's approval: who approved, and for a supervisor override the milestone the licence left and the
	/// one it moved to. The licence stores it when the override moves it on.
	/// </summary>
	public class SupervisorApproval : Component, ISupervisorApproval
	{
		public int SupervisorApprovalKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public IAccessUser Supervisor { get; set; }
		public ILicenseProcessState MilestoneFrom { get; set; }
		public ILicenseProcessState MilestoneTo { get; set; }
		public DateTime ApprovalDateTime { get; set; }

		void ISupervisorApproval.Clear()
		{
			Clear();
		}

		/// <summary>Stores the approval as a new row.</summary>
		internal Result Add()
		{
			Result res = Result.Success;
			SupervisorApprovalKey = 1;
			ApprovalDateTime = ServerApplication.GetDateNow();
			res = Insert();
			return res;
		}
	}
}
