using System.Collections;
using System.Data;
using System.Globalization;
using Welririx.CDR;
using Welririx.CDR.Common;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The licence's milestones and status, the checks of its milestone, and its conditions.
	/// </summary>
	public partial class TradeLicense
	{
		/// <summary>The status of a check in the status table: every item of it is done, or not.</summary>
		private const string CheckPassed = "Passed";
		private const string CheckFailed = "Failed";
		/// <summary>The status of an item (a condition, review...) in the status table.</summary>
		private const string ItemSuccessful = "Successful";
		private const string ItemPending = "Pending";

		#region Conditions

		/// <summary>
		/// Stores a new condition of this licence: who applied it and when, whether its type needs a supervisor, and
		/// its approval when it has an approval code.
		/// </summary>
		public Result AddCondition(ICondition cond)
		{
			Result res = Result.Success;
			Condition condition = (Condition)cond;
			condition.TradeLicense.TradeLicenseKey = TradeLicenseKey;
			if (condition.AppliedBy.EmployeeID.Length == 0 && CurrentUser != null)
			{
				condition.AppliedBy.EmployeeID = CurrentUser.Employee.EmployeeID;
			}
			if (condition.AppliedDateTime == DateTime.MinValue)
			{
				condition.AppliedDateTime = ServerApplication.GetDateNow();
			}
			SetApproval(condition);
			res = condition.Add();
			((ComponentCollection)Conditions).Reset();
			return res;
		}

		/// <summary>
		/// Stores the changes of a condition of this licence, with its approval.
		/// </summary>
		public Result UpdateCondition(ICondition cond)
		{
			Result res = Result.Success;
			Condition condition = (Condition)cond;
			condition.TradeLicense.TradeLicenseKey = TradeLicenseKey;
			SetApproval(condition);
			res = condition.Update();
			((ComponentCollection)Conditions).Reset();
			return res;
		}

		/// <summary>
		/// Removes a condition of this licence.
		/// </summary>
		public Result DeleteCondition(ICondition condition)
		{
			Result res = Result.Success;
			res = ((Condition)condition).Delete();
			((ComponentCollection)Conditions).Reset();
			return res;
		}

		/// <summary>
		/// A condition with an approval code is approved (by whoever approved it, else the current user, at the
		/// time it was approved, else now); one without is not.
		/// </summary>
		private void SetApproval(Condition condition)
		{
			condition.IsSupervisorRequired = condition.ConditionType.IsSupervisorApprovalRequired;
			if (condition.ApprovalCode.Code.Trim().Length > 0)
			{
				if (condition.ApprovedBy.EmployeeID.Length == 0 && CurrentUser != null)
				{
					condition.ApprovedBy.EmployeeID = CurrentUser.Employee.EmployeeID;
				}
				if (condition.ApprovedDateTime == DateTime.MinValue)
				{
					condition.ApprovedDateTime = ServerApplication.GetDateNow();
				}
				condition.IsApproved = true;
			}
			else
			{
				condition.ApprovalCode.Code = "";
				condition.ApprovedBy.EmployeeID = "";
				condition.ApprovedDateTime = DateTime.MinValue;
				condition.IsApproved = false;
			}
		}

		#endregion

		#region Milestones

		/// <summary>
		/// Whether the licence's milestone is a milestone of its type.
		/// </summary>
		public bool IsCurrentMilestoneValid()
		{
			LicenseProcessState state = ProcessState as LicenseProcessState;
			if (state == null || state.ProcessStateKey <= 1)
			{
				return false;
			}
			if (!state.IsLoaded)
			{
				state.LoadByKey();
			}
			return state.IsLoaded && state.LicenseType.LicenseTypeKey == LicenseType.LicenseTypeKey;
		}

		/// <summary>
		/// The milestone of the licence's type that follows its milestone (the next in sequence); null when there is
		/// none.
		/// </summary>
		public Result GetNextProcessState(out ILicenseProcessState nextProcState)
		{
			Result res = Result.Success;
			nextProcState = null;
			if (IsCurrentMilestoneValid())
			{
				object key = DataStore.Scalar("SELECT ProcessStateKey FROM LicenseProcessState WHERE LicenseType = @p0 AND Sequence > @p1 ORDER BY Sequence LIMIT 1",
					LicenseType.LicenseTypeKey, ((LicenseProcessState)ProcessState).Sequence);
				if (key != null)
				{
					LicenseProcessState next = new LicenseProcessState();
					next.ProcessStateKey = Convert.ToInt32(key, CultureInfo.InvariantCulture);
					res = next.LoadByKey();
					nextProcState = next;
				}
			}
			return res;
		}

		/// <summary>
		/// Moves the licence to its next milestone when every check of its milestone has passed (a milestone with no
		/// checks, or a completed one, keeps it).
		/// </summary>
		public Result ProcessNextState()
		{
			Result res = Result.Success;
			if (HasKey)
			{
				res = LoadByKey();
			}
			if (res.IsSuccess && IsLoaded && IsCurrentMilestoneValid() && !ProcessState.IsCompletedProcessState)
			{
				DataTable status = null;
				CheckLicenseStatus(true, ref status);
				bool passed = false;
				foreach (DataRow row in status.Rows)
				{
					if ((int)row["Key"] == 0)
					{
						passed = (string)row["Status"] == CheckPassed;
						if (!passed) break;
					}
				}
				ILicenseProcessState next = null;
				if (passed)
				{
					res = GetNextProcessState(out next);
				}
				if (res.IsSuccess && next != null)
				{
					res = MoveToMilestone(next);
				}
			}
			return res;
		}

		/// <summary>
		/// Moves the licence to its next milestone on a supervisor's approval, whatever its checks, and stores the
		/// approval.
		/// </summary>
		public Result ProcessNextState(ISupervisorApproval supovr)
		{
			Result res = Result.Success;
			ILicenseProcessState next = null;
			if (!ProcessState.IsCompletedProcessState)
			{
				res = GetNextProcessState(out next);
			}
			if (res.IsSuccess && next == null)
			{
				res = new Result(this, -1, ResultSeverity.Error, "There is no next milestone to move this license to.");
			}
			if (res.IsSuccess)
			{
				SupervisorApproval approval = (SupervisorApproval)supovr;
				approval.TradeLicense = this;
				approval.MilestoneFrom = ProcessState;
				approval.MilestoneTo = next;
				res = BeginTransaction("SupervisorOverride");
				res += MoveToMilestone(next);
				if (res.IsSuccess)
				{
					res = approval.Add();
				}
				if (res.IsSuccess)
				{
					res = CommitTransaction("SupervisorOverride");
				}
				else
				{
					RollBackTransaction("SupervisorOverride");
				}
			}
			return res;
		}

		/// <summary>
		/// Puts the licence at a milestone (with the milestone's status, when it names one) and logs the change.
		/// </summary>
		private Result MoveToMilestone(ILicenseProcessState milestone)
		{
			Result res = Result.Success;
			ProcessState = milestone;
			if (milestone.TradeStatus.Code.Length > 0)
			{
				TradeStatus = milestone.TradeStatus;
			}
			res = Update();
			if (res.IsSuccess)
			{
				res = new StatusLog().AddFor(this);
			}
			return res;
		}

		/// <summary>
		/// Saves the milestone (found by its code in the licence's type) and the status set on the licence, and logs
		/// the change with the log's state and comments.
		/// </summary>
		public Result UpdateProcessState(IStatusLog oStatLog)
		{
			Result res = Result.Success;
			res = FindMilestone(ProcessState.Code, LicenseType.LicenseTypeKey, ProcessState);
			if (res.IsSuccess)
			{
				res = BeginTransaction("UpdateProcessState");
				res += Update();
				if (res.IsSuccess)
				{
					res = ((StatusLog)oStatLog).AddFor(this);
				}
				if (res.IsSuccess)
				{
					res = CommitTransaction("UpdateProcessState");
				}
				else
				{
					RollBackTransaction("UpdateProcessState");
				}
			}
			return res;
		}

		/// <summary>
		/// Gives each licence of the list this licence's milestone (found by code in the licence's type) and status,
		/// where they are set, and logs each change with the log's state and comments.
		/// </summary>
		/// <param name="differentTypes">whether the licences may be of different types; the milestone is found in each
		/// licence's own type either way</param>
		public Result UpdateStatusMilestoneForMultipleApplications(ArrayList oFilterLicenses, IStatusLog oStatLog, bool differentTypes)
		{
			Result res = Result.Success;
			res = BeginTransaction("UpdateMultipleStatus");
			foreach (object key in oFilterLicenses)
			{
				TradeLicense license = new TradeLicense();
				license.CurrentUser = CurrentUser;
				license.TradeLicenseKey = Convert.ToInt32(key, CultureInfo.InvariantCulture);
				res = license.LoadByKey();
				if (res.IsSuccess && ProcessState.Code.Trim().Length > 0)
				{
					res = FindMilestone(ProcessState.Code, license.LicenseType.LicenseTypeKey, license.ProcessState);
				}
				if (res.IsSuccess && TradeStatus.Code.Trim().Length > 0)
				{
					license.TradeStatus.Code = TradeStatus.Code;
				}
				if (res.IsSuccess)
				{
					res = license.Update();
				}
				if (res.IsSuccess)
				{
					res = ((StatusLog)oStatLog).AddFor(license);
				}
				if (!res.IsSuccess)
				{
					break;
				}
			}
			if (res.IsSuccess)
			{
				res = CommitTransaction("UpdateMultipleStatus");
			}
			else
			{
				RollBackTransaction("UpdateMultipleStatus");
			}
			return res;
		}

		/// <summary>
		/// Loads into a milestone component the milestone with this code of a licence type.
		/// </summary>
		private static Result FindMilestone(string code, int licenseTypeKey, ILicenseProcessState milestone)
		{
			Result res = Result.Success;
			milestone.Code = code.Trim();
			milestone.LicenseType.LicenseTypeKey = licenseTypeKey;
			res = milestone.LoadByID();
			if (res.IsNoDataFound)
			{
				res = new Result(-1, ResultSeverity.Error, "Invalid Milestone " + code);
			}
			return res;
		}

		#endregion

		#region Status checks

		/// <summary>
		/// The status of each check of the licence's milestone: a row of key 0 for the check, passed or failed, then a
		/// row for each of its items (each item with showAll, else the outstanding ones); a milestone that is not valid
		/// gets one failed row. Columns: status, title, description, item status, type (Condition, Fee, Review,
		/// Inspection, Formula), key, description of the type, milestone key, assigned to, due date, procedure, item
		/// type, series number, partial.
		/// </summary>
		public void CheckLicenseStatus(bool bShowAll, ref DataTable dtMasterStatus)
		{
			dtMasterStatus = NewStatusTable();
			if (!IsCurrentMilestoneValid())
			{
				// The only check left: the milestone itself.
				AddStatusRow(dtMasterStatus, CheckFailed, "Milestone", "The milestone is not one of the license type's.", ProcessState.Code, "Formula", 0, "", "",
					"", "");
				return;
			}
			ProcessStateStatusCheckCollection checks = new ProcessStateStatusCheckCollection();
			checks.ProcessState = ProcessState.ProcessStateKey;
			checks.Load();
			foreach (ProcessStateStatusCheck check in checks)
			{
				if (!check.IsEffective)
				{
					continue;
				}
				switch ((EnumsMessages.ProcessStatusCheckType)check.CheckType)
				{
					case EnumsMessages.ProcessStatusCheckType.Conditions:
					case EnumsMessages.ProcessStatusCheckType.ManualConditions:
						AddConditionStatus(dtMasterStatus, check, bShowAll);
						break;
					case EnumsMessages.ProcessStatusCheckType.Fees:
						AddFeeStatus(dtMasterStatus, check, bShowAll);
						break;
					case EnumsMessages.ProcessStatusCheckType.Reviews:
						AddReviewStatus(dtMasterStatus, check, bShowAll);
						break;
					case EnumsMessages.ProcessStatusCheckType.Inspections:
						AddInspectionStatus(dtMasterStatus, check, bShowAll);
						break;
					case EnumsMessages.ProcessStatusCheckType.ManualMisc:
						// A manual check is never passed by the system.
						AddStatusRow(dtMasterStatus, CheckFailed, check.Description, "", "Manual check", "Formula", 0, "", "", "", "");
						break;
				}
			}
		}

		private static DataTable NewStatusTable()
		{
			DataTable t = new DataTable();
			t.Columns.Add("Status", typeof(string));
			t.Columns.Add("Title", typeof(string));
			t.Columns.Add("Description", typeof(string));
			t.Columns.Add("ItemStatus", typeof(string));
			t.Columns.Add("Type", typeof(string));
			t.Columns.Add("Key", typeof(int));
			t.Columns.Add("DPDescription", typeof(string));
			t.Columns.Add("ProcessStateKey", typeof(int));
			t.Columns.Add("AssignedTo", typeof(string));
			t.Columns.Add("DueDate", typeof(string));
			t.Columns.Add("SOP", typeof(string));
			t.Columns.Add("ItemType", typeof(string));
			t.Columns.Add("SeriesNumber", typeof(string));
			t.Columns.Add("IsPartial", typeof(string));
			return t;
		}

		private DataRow AddStatusRow(DataTable t, string status, string title, string description, string itemStatus, string type, int key,
			string typeDescription, string assignedTo, string dueDate, string itemType)
		{
			return t.Rows.Add(status, title, description, itemStatus, type, key, typeDescription, ProcessState.ProcessStateKey, assignedTo, dueDate, "",
				itemType, "", "");
		}

		/// <summary>Adds the check's row, passed when every item is done, and under it the items' rows: all of them with
		/// showAll, else those not done. addItem adds an item's row and tells whether the item is done.</summary>
		private void AddItemsStatus(DataTable t, ProcessStateStatusCheck check, bool showAll, IEnumerable list, string type, string done,
			Func<DataTable, object, bool> addItem)
		{
			int passed = 0;
			int count = 0;
			DataTable items = t.Clone();
			foreach (object item in list)
			{
				count++;
				if (addItem(items, item))
				{
					passed++;
					if (!showAll) items.Rows.RemoveAt(items.Rows.Count - 1);
				}
			}
			AddStatusRow(t, passed == count ? CheckPassed : CheckFailed, check.Description, "", passed + " of " + count + " " + done, type, 0, "", "", "", "");
			t.Merge(items);
		}

		/// <summary>Passed when every condition of the licence is approved.</summary>
		private void AddConditionStatus(DataTable t, ProcessStateStatusCheck check, bool showAll)
		{
			((ComponentCollection)Conditions).Reset();
			AddItemsStatus(t, check, showAll, Conditions, "Condition", "approved", (items, item) =>
			{
				Condition c = (Condition)item;
				ConditionType type = (ConditionType)c.ConditionType;
				AddStatusRow(items, c.IsApproved ? ItemSuccessful : ItemPending, type.Code, c.Comments, c.IsApproved ? "Approved" : "Not Approved",
					"Condition", c.ConditionKey, type.Description, c.AssignedTo.EmployeeID, "", type.Code);
				return c.IsApproved;
			});
		}

		/// <summary>Passed when nothing is left to pay of the fees of the licence's application.</summary>
		private void AddFeeStatus(DataTable t, ProcessStateStatusCheck check, bool showAll)
		{
			AddItemsStatus(t, check, showAll, Application.Fees, "Fee", "paid", (items, item) =>
			{
				Fee f = (Fee)item;
				AddStatusRow(items, f.Balance == 0 ? ItemSuccessful : ItemPending, f.Description, f.Amount.ToString("0.00", CultureInfo.InvariantCulture), f.FeeStatus,
					"Fee", f.FeeKey, "", f.AppliedBy, "", "");
				return f.Balance == 0;
			});
		}

		/// <summary>Passed when every review of the licence has a successful result.</summary>
		private void AddReviewStatus(DataTable t, ProcessStateStatusCheck check, bool showAll)
		{
			Reviews.Reset();
			AddItemsStatus(t, check, showAll, Reviews, "Review", "passed", (items, item) =>
			{
				Review r = (Review)item;
				AddStatusRow(items, r.ReviewResult.IsSuccessful ? ItemSuccessful : ItemPending, r.ReviewType, r.Description,
					r.ReviewResult.Code.Length > 0 ? r.ReviewResult.Code : ItemPending, "Review", r.ReviewKey, "", r.AssignedTo, ControlDate(r.DueDate), r.ReviewType);
				return r.ReviewResult.IsSuccessful;
			});
		}

		/// <summary>Passed when every inspection of the licence has a successful result.</summary>
		private void AddInspectionStatus(DataTable t, ProcessStateStatusCheck check, bool showAll)
		{
			Inspections.Reset();
			AddItemsStatus(t, check, showAll, Inspections, "Inspection", "passed", (items, item) =>
			{
				Inspection i = (Inspection)item;
				AddStatusRow(items, i.InspectionResult.IsSuccessful ? ItemSuccessful : ItemPending, i.InspectionType, i.Description,
					i.InspectionResult.Code.Length > 0 ? i.InspectionResult.Code : ItemPending, "Inspection", i.InspectionKey, "", i.Inspector,
					ControlDate(i.ScheduledDate), i.InspectionType);
				return i.InspectionResult.IsSuccessful;
			});
		}

		private static string ControlDate(DateTime d)
		{
			return d == DateTime.MinValue ? "" : d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
		}

		#endregion
	}
}
