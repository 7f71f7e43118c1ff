/*
 * Lets licence code read and write a condition through Condition; some members are set-only.
 */
using System;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	public interface ICondition : IComponent
	{
		IEmployee AppliedBy { get; }
		DateTime AppliedDateTime { set; }
		/// <summary>
		/// Condition wraps any other code in a new ApprovalCode with the same Code, and null gives
		/// a blank Code.
		/// </summary>
		IComponentCode ApprovalCode { get; set; }
		IEmployee ApprovedBy { get; set; }
		DateTime ApprovedDateTime { set; }
		IEmployee AssignedTo { get; }
		string Comments { get; set; }
		int ConditionKey { get; set; }
		IConditionType ConditionType { get; set; }
		bool IsApproved { get; set; }
		bool IsSupervisorRequired { set; }
		ITradeLicense TradeLicense { get; set; }
		Result LoadByKey();
		Result Update();
	}
}
