// Stand-in for the platform's Welririx.CDR.ApplicationViewerBaseApplet (class): called members only.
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
	public class ApplicationViewerBaseApplet : Welririx.UI.Web.InfoViewerApplet
	{
		public virtual string CurrentFeesSubtab { get; set; }
		public virtual string DecoratorTabPane { get; set; }
		public virtual HybridDictionary TabIds { get; set; }
		public virtual bool UseCDRBilling { get; set; }
		public virtual bool UseDefaultTab { get; set; }
		public virtual void AddTabId(string defaultTabID, string p1, string p2)
		{
			throw new NotImplementedException();
		}
		public virtual Result CollapseSearchGB()
		{
			throw new NotImplementedException();
		}
		public virtual T FindControl<T>(string p0)
		{
			throw new NotImplementedException();
		}
		protected virtual IApplication GetCDRApplicationObject()
		{
			throw new NotImplementedException();
		}
		public virtual T GetConstraints<T>(int milestoneKey)
		{
			throw new NotImplementedException();
		}
		public virtual string GetResponsibleAccountHolderName()
		{
			throw new NotImplementedException();
		}
		public virtual Result OnApplicationReload(params object[] keys)
		{
			throw new NotImplementedException();
		}
		public virtual void RefreshFeeGrids()
		{
			throw new NotImplementedException();
		}
		public virtual void RegisterSearchGB()
		{
			throw new NotImplementedException();
		}
		protected virtual Result SetAccessFromApType(TabPane tp)
		{
			throw new NotImplementedException();
		}
		protected virtual Result SetAccessOnFeesArea()
		{
			throw new NotImplementedException();
		}
		public virtual Result SetAccountNumber(int p0)
		{
			throw new NotImplementedException();
		}
		public virtual void SetControlAttribute(string p0, string p1, string p2)
		{
			throw new NotImplementedException();
		}
		protected virtual Result SetHeaderAreaText()
		{
			throw new NotImplementedException();
		}
		public virtual Result ToChildApplets()
		{
			throw new NotImplementedException();
		}
		public virtual object UnwrapArray(object objKey)
		{
			throw new NotImplementedException();
		}
		public virtual void UpdateFees(bool p0)
		{
			throw new NotImplementedException();
		}
	}
}
