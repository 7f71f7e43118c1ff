/*
 * The licence contract used across licence code. It extends the common CDR licence with typed
 * collections of contacts, details, conditions, relationships, inspections and logs. It also adds
 * the calls that add, copy and delete a licence and move it between milestones. Members marked new
 * narrow the common ones to this module's types.
 */
using System.Collections;
using System.Data;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A trade licence: its number, type, status and milestone, contacts, details, conditions, logs and links.
	/// </summary>
	public interface ITradeLicense : BusinessLogic.ITradeLicense
	{
		bool AutoLoad { set; }
		IParentChildRelationshipCollection ChildRelationships { get; }
		string Comments { get; set; }
		IConditionCollection Conditions { get; }
		ILicenseDetailCollection Details { get; }
		DateTime ExpireDateTime { get; set; }
		IComponentCollection Inspections { get; }
		bool IsInactive { get; }
		bool IsLoaded { get; }
		new ILicenseCategory LicenseCategory { get; }
		ILicenseContactCollection LicenseContacts { get; }
		IComponentCollection LicenseEmployees { get; }
		DateTime LicenseIssuedDateTime { get; }
		new string LicenseNumber { get; set; }
		new ILicenseType LicenseType { get; }
		IComponentCollection Log { get; }
		IParentChildRelationshipCollection ParentRelationships { get; }
		IPeriodicInspectionScheduleCollection PeriodicInspections { get; }
		IComponentCode Priority { get; }
		bool ProcessCollectionsRecursively { set; }
		new ILicenseProcessState ProcessState { get; }
		IComponentCollection Reviews { get; }
		IComponentCollection StatusLog { get; }
		ITradeStatusCode TradeStatus { get; }
		/// <summary>
		/// Condition's own Add and Delete are internal, so conditions are stored and removed
		/// through these licence calls.
		/// </summary>
		Result AddCondition(ICondition cond);
		Result AddStartLicenseDetails();
		Result AddTradeLicense();
		void CheckLicenseStatus(bool bShowAll, ref DataTable dtMasterStatus);
		Result Clear();
		Result ClearAgencyChildren();
		Result CopyFrom(ITradeLicense copyApp);
		Result DeleteCondition(ICondition condition);
		Result DeleteTradeLicense();
		Result GetNextProcessState(out ILicenseProcessState nextProcState);
		bool IsCurrentMilestoneValid();
		Result ProcessNextState();
		/// <summary>
		/// This overload takes a supervisor approval, which names the milestones moved from and to.
		/// </summary>
		Result ProcessNextState(ISupervisorApproval supovr);
		Result UpdateCondition(ICondition cond);
		Result UpdateProcessState(IStatusLog oStatLog);
		/// <summary>
		/// Takes the licences as an untyped list, together with a single status log.
		/// </summary>
		Result UpdateStatusMilestoneForMultipleApplications(ArrayList oFilterLicenses, IStatusLog oStatLog, bool p2);
		Result VoidPayment(IFeePayment fp);
	}
}
