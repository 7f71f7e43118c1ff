// Stand-in for the platform's Welririx.CDR.CDRStartApplicationAppletBase (class): called members only.
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR
{
	/// <summary>The base of the applets that start a CDR application: the applicants grid and the primary applicant,
	/// tabs, the responsible account holder (a billing matter) and the way home.</summary>
	public class CDRStartApplicationAppletBase : Welririx.UI.Web.VisualApplet
	{
		/// <summary>The ID of the applicants grid.</summary>
		public virtual string ApplicantsGrid { get; set; }
		/// <summary>The CompList ID of the application.</summary>
		public virtual string MainComponent { get; set; }
		/// <summary>The CompList ID of the primary applicant.</summary>
		public virtual string PrimaryApplicantId { get; set; }

		/// <summary>Takes the applicants whose grid rows were deleted out of the application's applicants.</summary>
		public virtual Result DeleteApplicant(IComponentCollection licenseContacts, string grid)
		{
			return DeleteApplicants(this, licenseContacts, grid);
		}
		/// <summary>Takes the applicants whose rows were deleted from the applet's grid out of the applicants (shared
		/// with CDRChangeApplicantsAppletBase).</summary>
		internal static Result DeleteApplicants(VisualApplet applet, IComponentCollection licenseContacts, string grid)
		{
			Result res = Result.Success;
			GridState state = applet.GetControlValContaining<GridState>(grid);
			ICommonApplicantCollection applicants = licenseContacts as ICommonApplicantCollection;
			if (state != null && applicants != null)
			{
				foreach (object key in state.DeletedKeys)
				{
					applicants.RemoveByKey(Convert.ToInt32(key));
				}
				res = state.Refresh(true);
			}
			return res;
		}
		protected virtual Result HasResponsibleAccountHolderChanged(ref bool hasRespAccountHolderChanged)
		{
			throw new NotImplementedException();
		}
		/// <summary>Puts a new, empty primary applicant of the application in the place of the one in CompList.</summary>
		public virtual Result ResetAccountHolder(ICommonApplication application, string primaryId)
		{
			ICommonApplicant old = CompList.GetById<ICommonApplicant>(primaryId);
			if (old == null) return Result.NoDataFound;
			ICommonApplicant primary = (ICommonApplicant)ServerApplication.NewInstance(old.GetType());
			primary.IsPrimary = true;
			primary.CommonApplication = application;
			CompList.RemoveByID(primaryId);
			CompList.Add(primary, primaryId);
			return Result.Success;
		}
		/// <summary>Ends the applet; the start page (or the applet that started it) shows next.</summary>
		public virtual void ReturnToHomePage()
		{
			AppletHost.End(this);
		}
		/// <summary>Sets an attribute of a control (Required, Enabled, Visible).</summary>
		public virtual void SetControlAttribute(string ctlId, string attribute, bool value)
		{
			Page.AddCommand(new CmdSetControlAttribute(ctlId, attribute, value));
		}
		/// <summary>Makes a tab of a tab pane the current one.</summary>
		public virtual Result SetCurrentTab(string tabPane, string tab)
		{
			return Page.AddCommand(new CmdSetCurrentTab(GetDecoratedName(tabPane), tab));
		}
		/// <summary>The responsible account holder check box is a billing matter: without CDR Billing it is hidden.</summary>
		public virtual Result SetRespAccountHolderCheckBoxProperties(ICommonApplicationType commonApplicationType, ICommonApplicant oApplicant, string respAccountHolderCBCtrlId, bool hasTypeChanged)
		{
			if (HasCDRBillingLicense) throw new NotImplementedException();
			return ShowControl(respAccountHolderCBCtrlId, false);
		}
		public virtual void SetViewPage(string pageUrl, bool p1)
		{
			SetViewPage(pageUrl);
		}
		/// <summary>The title of the page shown.</summary>
		public virtual void SetViewTabTitle(string title)
		{
			Page.HeaderTitle = title;
		}
	}
}
