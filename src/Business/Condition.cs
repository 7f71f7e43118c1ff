using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A condition put on a licence: its type, who applied it and when, whom it is assigned to, and its approval
	/// (approval code, approver, date). The licence adds, updates and deletes it (AddCondition, UpdateCondition,
	/// DeleteCondition).
	/// </summary>
	public class Condition : Component, ICondition
	{
		public int ConditionKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public IConditionType ConditionType { get; set; }
		public ApprovalCode ApprovalCode { get; set; }
		public bool IsApproved { get; set; }
		public IEmployee ApprovedBy { get; set; }
		public DateTime ApprovedDateTime { get; set; }
		public IEmployee AppliedBy { get; set; }
		public DateTime AppliedDateTime { get; set; }
		public IEmployee AssignedTo { get; set; }
		/// <summary>Whether its type asked for a supervisor's approval when it was applied.</summary>
		public bool IsSupervisorRequired { get; set; }
		public string Comments { get; set; }

		IComponentCode ICondition.ApprovalCode
		{
			get { return ApprovalCode; }
			set
			{
				ApprovalCode code = value as ApprovalCode;
				if (code == null)
				{
					code = new ApprovalCode();
					code.Code = value == null ? "" : value.Code;
				}
				ApprovalCode = code;
			}
		}

		/// <summary>Stores the new condition.</summary>
		internal Result Add()
		{
			Result res = Result.Success;
			ConditionKey = 1;
			res = Insert();
			return res;
		}

		/// <summary>Removes the condition's row.</summary>
		internal Result Delete()
		{
			return DeleteRow();
		}
	}

	/// <summary>
	/// Conditions: those of a licence, or a set gathered by key (Add).
	/// </summary>
	public class ConditionCollection : ComponentCollection, IConditionCollection
	{
		public void Add(ICondition newCondition)
		{
			base.Add(newCondition);
		}
		void IConditionCollection.Load()
		{
			Load();
		}
	}

	/// <summary>
	/// A condition approval code; the code is its key.
	/// </summary>
	[ComponentTable("ApprovalCode", "Code")]
	public class ApprovalCode : Component, IComponentCode
	{
		public string Code { get; set; }
		public string Description { get; set; }

		public override string ToString()
		{
			return Code;
		}
	}
}
