// Stand-in for the platform's Welririx.CDR.CDRChangeApplicantsAppletBase (class): called members only.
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

namespace Welririx.CDR
{
	public class CDRChangeApplicantsAppletBase : Welririx.UI.Web.VisualApplet
	{
		public const long APPLICANT_PRIMARY_CHANGE_BILL_ACCT = 1;
		public const long APPLICANT_REQUIRE_NEW_ACCOUNT = 2;
		public const long APPLICANT_SINGLE_CHANGE_BILL_ACCT = 3;
		public virtual string _ChangeApplicantURL { get; set; }
		public virtual CDRApplicantChangeAction ApplicantChangeAction { get; set; }
		public virtual string ApplicantComponentId { get; set; }
		public virtual string ApplicationComponentId { get; set; }
		public virtual BillingAccountChangeTransferType ChangeAccountTransferType { get; set; }
		public virtual EventDelegate SetParentValues { get; set; }
		public virtual Result AddOrUpdateContactLinkInformation()
		{
			throw new NotImplementedException();
		}
		public virtual Result ApplicantEditSave(bool edit)
		{
			throw new NotImplementedException();
		}
		public virtual Result ChangeAccount()
		{
			throw new NotImplementedException();
		}
		public virtual Result ChangeAccountAndUpdate(ICommonApplication oApl, ICommonApplicant oApp)
		{
			throw new NotImplementedException();
		}
		public virtual Result ChangeContainerChild(string p0, object p1, string sMoniker, string sBind, bool p4, object[] p5)
		{
			throw new NotImplementedException();
		}
		public virtual Result CheckApplicantOkHandler()
		{
			throw new NotImplementedException();
		}
		protected virtual Result CheckBeforeAddOrUpdate()
		{
			throw new NotImplementedException();
		}
		protected virtual Result CheckContinue()
		{
			throw new NotImplementedException();
		}
		protected virtual Result CheckOtherPrimaryAccountHolders(BusinessLogic.ICommonApplication application, BusinessLogic.ICommonApplicant applicant)
		{
			throw new NotImplementedException();
		}
		protected virtual Result CloseAndCancel()
		{
			throw new NotImplementedException();
		}
		public virtual Result DeleteApplicants<T>(IComponentCollection licenseContacts, string p1)
		{
			throw new NotImplementedException();
		}
		public virtual string GetConfirmApplicantChangeWindowTitle(long p0)
		{
			throw new NotImplementedException();
		}
		public virtual string GetValidationMessage(ICommonApplication p0, Result oResult)
		{
			throw new NotImplementedException();
		}
		public virtual Result IsApprovalNeeded<T>(ICommonApplicant o_Licens, ArrayList oKeys, CDRApplicantChangeAction applicantChangeAction)
		{
			throw new NotImplementedException();
		}
		public virtual Result OnCheckApplicantCancel()
		{
			throw new NotImplementedException();
		}
		public virtual Result OnCheckApplicantCancel(ICommonApplicant p0)
		{
			throw new NotImplementedException();
		}
		public virtual Result OnCheckApplicantOk()
		{
			throw new NotImplementedException();
		}
		public virtual Result OnCheckApplicantOk(ICommonApplication oLicense, ICommonApplicant oLicenseApplicant, short p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result OnPrimaryCheckNoClick(ICommonApplicant p0)
		{
			throw new NotImplementedException();
		}
		public virtual Result OnPrimaryCheckYesClick(ICommonApplication oLicense, ICommonApplicant oLicenseApplicant)
		{
			throw new NotImplementedException();
		}
		public virtual Result OnRespAccountCheckNoClick(ICommonApplicant p0)
		{
			throw new NotImplementedException();
		}
		public virtual Result OnRespAccountCheckYesClick(ICommonApplication oLicense, ICommonApplicant oLicenseApplicant, short p2)
		{
			throw new NotImplementedException();
		}
		public virtual void OpenMessageBox(string prompt, CmdShowMessageBox.MessageBoxType p1, EventDelegate p2, CmdShowMessageBox.MessageBoxButton p3)
		{
			throw new NotImplementedException();
		}
		public virtual Result PrimaryCheckYesClickHandler()
		{
			throw new NotImplementedException();
		}
		public virtual Result RemoveApplicants<T>(ICommonApplicant o_Licens, ArrayList oKeys, IComponentCollection o_Failed)
		{
			throw new NotImplementedException();
		}
		public virtual Result RespAccountCheckYesClickHandler()
		{
			throw new NotImplementedException();
		}
		public virtual void SetControlAttribute(string p0, string p1, string p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRespAccountHolderCheckBoxProperties(ICommonApplicationType commonApplicationType, string respAccountHolderCBCtrlId)
		{
			throw new NotImplementedException();
		}
		public virtual bool TransferRequiresApproval()
		{
			throw new NotImplementedException();
		}
		public virtual Result UpdateAccountKey(ICommonApplication oApl)
		{
			throw new NotImplementedException();
		}
		public virtual Result ValidateApplicant(ICommonApplication oApl, ICommonApplicant oApp)
		{
			throw new NotImplementedException();
		}
		public virtual Result ValidateContact()
		{
			throw new NotImplementedException();
		}
	}
}
