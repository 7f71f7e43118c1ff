using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Attachments;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;
using Welririx.Common.DataBridge;
using Welririx.Core.BatchProcessing;

namespace Welririx.CDR.TradeLicense
{
	public interface ITradeLicense : BusinessLogic.ITradeLicense
	{
		IApplication Application { get; }
		bool AutoLoad { set; }
		IParentChildRelationshipCollection ChildRelationships { get; }
		string Comments { get; set; }
		ICommonApplicationType CommonApplicationType { get; }
		IConditionCollection Conditions { get; }
		ILicenseDetailCollection Details { get; }
		DateTime ExpireDateTime { get; }
		IComponentCollection Inspections { get; }
		bool IsInactive { get; }
		bool IsLoaded { get; }
		ILicenseCategory LicenseCategory { get; }
		ILicenseContactCollection LicenseContacts { get; }
		IContact Licensee { get; }
		IComponentCollection LicenseEmployees { get; }
		object LicenseIssuedDateTime { get; }
		string LicenseNumber { get; set; }
		ILicenseType LicenseType { get; }
		IComponentCollection Log { get; }
		IParentChildRelationshipCollection ParentRelationships { get; }
		IPeriodicInspectionScheduleCollection PeriodicInspections { get; }
		object PrimaryKey { get; }
		IComponentCode Priority { get; }
		bool ProcessCollectionsRecursively { set; }
		ILicenseProcessState ProcessState { get; }
		IComponentCollection Reviews { get; }
		IComponentCollection StatusLog { get; }
		int TradeLicenseKey { get; set; }
		ITradeStatusCode TradeStatus { get; }
		Result AddCondition(ICondition cond);
		Result AddStartLicenseDetails();
		Result AddTradeLicense();
		Result BeginTransaction(string sTransactionID);
		void CheckLicenseStatus(bool bShowAll, ref DataTable dtMasterStatus);
		Result Clear();
		Result ClearAgencyChildren();
		Result CommitTransaction(string sTransactionID);
		void CopyFrom(ITradeLicense copyApp);
		Result DeleteCondition(ICondition condition);
		Result DeleteTradeLicense();
		Result GetNextProcessState(out ILicenseProcessState nextProcState);
		Result GetPrimaryApplicant(ref ICommonApplicant oCopyPrimary);
		bool IsCurrentMilestoneValid();
		Result Load();
		Result LoadByKey();
		Result ProcessBillingAccountTransfer(ISupervisorApproval oSupApp, BillingAccountChangeTransferType changeAccountTransferType);
		Result ProcessNextState();
		Result ProcessNextState(ISupervisorApproval supovr);
		Result RollBackTransaction(string sTransactionID);
		Result Update();
		Result UpdateCondition(ICondition cond);
		Result UpdateProcessState(IStatusLog oStatLog);
		Result UpdateStatusMilestoneForMultipleApplications(ArrayList oFilterLicenses, IStatusLog oStatLog, bool p2);
		Result VoidPayment(IFeePayment fp);
	}
}
