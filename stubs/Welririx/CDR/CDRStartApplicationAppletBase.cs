// Stand-in for the platform's Welririx.CDR.CDRStartApplicationAppletBase (class): called members only.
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
	public class CDRStartApplicationAppletBase : Welririx.UI.Web.VisualApplet
	{
		public virtual string ApplicantsGrid { get; set; }
		public virtual string MainComponent { get; set; }
		public virtual string PrimaryApplicantId { get; set; }
		public virtual Result DeleteApplicant(IComponentCollection licenseContacts, string p1)
		{
			throw new NotImplementedException();
		}
		protected virtual Result HasResponsibleAccountHolderChanged(ref bool hasRespAccountHolderChanged)
		{
			throw new NotImplementedException();
		}
		public virtual Result ResetAccountHolder(ICommonApplication licApplication, string cOMPID_PRIMARY)
		{
			throw new NotImplementedException();
		}
		public virtual void ReturnToHomePage()
		{
			throw new NotImplementedException();
		}
		public virtual void SetControlAttribute(string ctlId, string p1, bool p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetCurrentTab(string p0, string nextTab)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetRespAccountHolderCheckBoxProperties(ICommonApplicationType commonApplicationType, ICommonApplicant oApplicant, string respAccountHolderCBCtrlId, bool hasTypeChanged)
		{
			throw new NotImplementedException();
		}
		public virtual void SetViewPage(string p0, bool p1)
		{
			throw new NotImplementedException();
		}
		public virtual void SetViewTabTitle(string p0)
		{
			throw new NotImplementedException();
		}
	}
}
