// Stand-in for the platform's Welririx.CDR.CDRChangeApplicantsAppletBase (class): called members only.
using Welririx.UI.Web.Controls;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using System;

namespace Welririx.CDR
{
	/// <summary>The base of the applets that change the applicants of CDR applications: the application and the
	/// applicant in CompList (ApplicationComponentId, ApplicantComponentId), their contact child applet, saving the
	/// applicant's link, removing applicants, and the responsible account holder and billing account (billing
	/// matters, closed without CDR Billing).</summary>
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
		/// <summary>Saves the applicant's link to the application (a new one is added). A primary applicant takes the
		/// place of the application's other primary applicant.</summary>
		public virtual Result AddOrUpdateContactLinkInformation()
		{
			Result res = Result.Success;
			ICommonApplication application = CompList.GetById<ICommonApplication>(ApplicationComponentId);
			ICommonApplicant applicant = CompList.GetById<ICommonApplicant>(ApplicantComponentId);
			if (application == null || applicant == null) return Result.NoDataFound;
			applicant.CommonApplication = application;
			if (applicant.IsPrimary)
			{
				foreach (ICommonApplicant other in application.ContactLinks)
				{
					if (other.IsPrimary && other.PrimaryKey != applicant.PrimaryKey) application.ContactLinks.RemoveByKey(other.PrimaryKey);
				}
			}
			res = applicant.Update();
			return res;
		}
		/// <summary>Puts the edited applicant into the application's applicants (a new one gets the next working
		/// key), or saves its link when the application is stored; then hands over to the parent (SetParentValues,
		/// then the delegate it was called with).</summary>
		public virtual Result ApplicantEditSave(bool edit)
		{
			Result res = Result.Success;
			ICommonApplication application = CompList.GetById<ICommonApplication>(ApplicationComponentId);
			ICommonApplicant applicant = CompList.GetById<ICommonApplicant>(ApplicantComponentId);
			if (application == null || applicant == null) return Result.NoDataFound;
			if (ComponentMeta.IsRealKey(application.PrimaryKey))
			{
				res = AddOrUpdateContactLinkInformation();
			}
			else
			{
				int next = 2;
				foreach (ICommonApplicant other in application.ContactLinks)
				{
					next = Math.Max(next, other.PrimaryKey + 1);
				}
				if (edit)
				{
					application.ContactLinks.RemoveByKey(applicant.PrimaryKey);
				}
				else
				{
					applicant.PrimaryKey = next;
				}
				applicant.CommonApplication = application;
				applicant.Contact.LoadByKey();
				res = application.ContactLinks.Add(applicant);
			}
			if (!res.IsSuccess) return res;
			if (SetParentValues != null) res = SetParentValues();
			if (res.IsSuccess) res = CloseView();
			return res;
		}
		public virtual Result ChangeAccount()
		{
			throw new NotImplementedException();
		}
		public virtual Result ChangeAccountAndUpdate(ICommonApplication oApl, ICommonApplicant oApp)
		{
			throw new NotImplementedException();
		}
		/// <summary>Puts a new child applet into a container, in the place of the one it held.</summary>
		public virtual Result ChangeContainerChild(string container, object key, string sMoniker, string sBind, bool p4, object[] args)
		{
			foreach (VisualDelegate d in ChildDelegates.ToArray())
			{
				if (d.Container != null && GetDecoratedName(d.Container) == GetDecoratedName(container)) RemoveChild(d.AppletID);
			}
			return AddChildAppletEx(key, sMoniker, container, sBind, args);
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
		/// <summary>Removes the applicants whose grid rows were deleted (a stored link is deleted).</summary>
		public virtual Result DeleteApplicants<T>(IComponentCollection licenseContacts, string grid)
		{
			return CDRStartApplicationAppletBase.DeleteApplicants(this, licenseContacts, grid);
		}
		public virtual string GetConfirmApplicantChangeWindowTitle(long p0)
		{
			throw new NotImplementedException();
		}
		/// <summary>The text to show for a refused change of the application's applicants.</summary>
		public virtual string GetValidationMessage(ICommonApplication application, Result oResult)
		{
			return oResult.Description;
		}
		/// <summary>Whether giving the applicant to the applications needs a billing account change (2290971): a
		/// billing matter, so never without CDR Billing.</summary>
		public virtual Result IsApprovalNeeded<T>(ICommonApplicant o_Licens, ArrayList oKeys, CDRApplicantChangeAction applicantChangeAction)
		{
			if (HasCDRBillingLicense) throw new NotImplementedException();
			return Result.Success;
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
		public virtual Result PrimaryCheckYesClickHandler()
		{
			throw new NotImplementedException();
		}
		/// <summary>Removes the applicant's contact from each application (by key) that has it; an application where
		/// it is the primary applicant keeps it and is listed as failed.</summary>
		public virtual Result RemoveApplicants<T>(ICommonApplicant o_Licens, ArrayList oKeys, IComponentCollection o_Failed)
		{
			Result res = Result.Success;
			foreach (object key in oKeys)
			{
				ICommonApplication application = (ICommonApplication)ServerApplication.NewInstance(typeof(T));
				application.PrimaryKey = key;
				res = application.LoadByKey();
				if (!res.IsSuccess || res.IsNoDataFound)
				{
					o_Failed.Add(application);
					continue;
				}
				foreach (ICommonApplicant applicant in application.ContactLinks)
				{
					if (!applicant.CompareApplicant(o_Licens)) continue;
					if (applicant.IsPrimary)
					{
						o_Failed.Add(application);
						break;
					}
					application.ContactLinks.RemoveByKey(applicant.PrimaryKey);
				}
			}
			return res;
		}
		public virtual Result RespAccountCheckYesClickHandler()
		{
			throw new NotImplementedException();
		}
		public virtual void SetControlAttribute(string p0, string p1, string p2)
		{
			throw new NotImplementedException();
		}
		/// <summary>The responsible account holder check box is a billing matter: without CDR Billing it is hidden.</summary>
		public virtual Result SetRespAccountHolderCheckBoxProperties(ICommonApplicationType commonApplicationType, string respAccountHolderCBCtrlId)
		{
			if (HasCDRBillingLicense) throw new NotImplementedException();
			return ShowControl(respAccountHolderCBCtrlId, false);
		}
		public virtual bool TransferRequiresApproval()
		{
			throw new NotImplementedException();
		}
		/// <summary>Gives the application the account of its responsible account holder: a billing matter, so there is
		/// nothing to do without CDR Billing.</summary>
		public virtual Result UpdateAccountKey(ICommonApplication oApl)
		{
			if (HasCDRBillingLicense) throw new NotImplementedException();
			return Result.Success;
		}
		/// <summary>Whether the applicant may be given to the application: not when its contact is one of the
		/// application's applicants already (unless it comes as the primary applicant).</summary>
		public virtual Result ValidateApplicant(ICommonApplication oApl, ICommonApplicant oApp)
		{
			foreach (ICommonApplicant applicant in oApl.ContactLinks)
			{
				if (applicant.CompareApplicant(oApp) && !oApp.IsPrimary)
				{
					return new Result(-1, ResultSeverity.Error, "The contact is already a contact of the application.");
				}
			}
			return Result.Success;
		}
		/// <summary>Validates the contact child applets (a valid one gives its contact to its bind); an Information
		/// result when there is nothing against them.</summary>
		public virtual Result ValidateContact()
		{
			Result res = new Result(0, ResultSeverity.Information, "");
			res += ValidateChildApplets();
			return res;
		}
	}
}
