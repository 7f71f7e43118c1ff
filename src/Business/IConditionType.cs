/*
 * A condition type as licence code sees it; reading IsSupervisorApprovalRequired may load the type
 * by its key.
 */
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IConditionType : IComponent
	{
		string Code { get; set; }
		int ConditionTypeKey { get; set; }
		bool IsSupervisorApprovalRequired { get; }
		void LoadByKey();
	}
}
