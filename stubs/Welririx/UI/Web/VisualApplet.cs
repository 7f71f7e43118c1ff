// Stand-in for the platform's Welririx.UI.Web.VisualApplet (class): called members only.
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

namespace Welririx.UI.Web
{
	public class VisualApplet
	{
		public virtual VisualDelegateCollection ChildDelegates { get; set; }
		public virtual ComponentList CompList { get; set; }
		public virtual Context Context { get; set; }
		public virtual IAccessUser CurrentUser { get; set; }
		public virtual bool HasCDRBillingLicense { get; set; }
		public virtual bool IsClean { get; set; }
		public virtual Page Page { get; set; }
		public virtual string PagePath { get; set; }
		protected virtual string PageUrl { get; set; }
		public virtual VisualDelegate ParentDelegate { get; set; }
		public virtual VisualContext VContext { get; set; }
		public virtual Result AddChildAppletEx(object p0, string controlName, string p2, string contacttype, bool p4, bool p5)
		{
			throw new NotImplementedException();
		}
		public virtual Result AddChildAppletEx(object p0, string sMoniker, string p2, string sBind, object[] p4)
		{
			throw new NotImplementedException();
		}
		public virtual Result CallChildApplet(VisualDelegate childDelegate, string methodName, params object[] args)
		{
			throw new NotImplementedException();
		}
		public virtual Result CallChildApplet(string moniker, EventDelegate callback = null, params object[] args)
		{
			throw new NotImplementedException();
		}
		public static Result CallEventProc(VisualContext vContext, string p1, object p2, object[] oSpecialParams)
		{
			throw new NotImplementedException();
		}
		protected virtual void CleanUpStateSettings()
		{
			throw new NotImplementedException();
		}
		public virtual void ClearStateValue(string keyFromPopup)
		{
			throw new NotImplementedException();
		}
		public virtual Result CloseModalView()
		{
			throw new NotImplementedException();
		}
		public virtual Result CloseView()
		{
			throw new NotImplementedException();
		}
		public virtual void CloseView(int licenseKey, object p1, bool p2, bool p3, int p4, string p5, string licenseNumber, string p7, string p8, int p9)
		{
			throw new NotImplementedException();
		}
		public virtual Result EnableControl(string p0, bool p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result FillTab(string p0, string p1, string p2)
		{
			throw new NotImplementedException();
		}
		public virtual VisualDelegate FindChild(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual object FindControl(string ctlName)
		{
			throw new NotImplementedException();
		}
		public static Result GetAppletInstance(out VisualApplet va, VisualContext p1)
		{
			throw new NotImplementedException();
		}
		public virtual object GetControlValContaining(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual T GetControlValContaining<T>(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual object GetControlValue(string name)
		{
			throw new NotImplementedException();
		}
		public virtual T GetControlValue<T>(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual object GetControlValueContaining(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual string GetDecoratedName(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual object GetDelegateProperty(VisualDelegate cApp, string p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result GetSearchParams(object p0, DBOperativeCollection searchOp, bool p2)
		{
			throw new NotImplementedException();
		}
		public virtual object GetStateValue(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual T GetStateValue<T>(string p0)
		{
			throw new NotImplementedException();
		}
		protected virtual Result InitialLoad()
		{
			throw new NotImplementedException();
		}
		protected virtual Result InitialLoad(string id)
		{
			throw new NotImplementedException();
		}
		public virtual Result InitView()
		{
			throw new NotImplementedException();
		}
		public virtual Result InitView(object objKey)
		{
			throw new NotImplementedException();
		}
		public virtual Result LoadLocalString(ref string text, string key, params string[] args)
		{
			throw new NotImplementedException();
		}
		public virtual string LoadLocalString(string key, Type type)
		{
			throw new NotImplementedException();
		}
		public virtual string LoadLocalString(string key, params string[] args)
		{
			throw new NotImplementedException();
		}
		public virtual object NewComponent(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual object NewComponent(string p0, object p1)
		{
			throw new NotImplementedException();
		}
		public virtual T NewComponent<T>()
		{
			throw new NotImplementedException();
		}
		public virtual Result OnValidate()
		{
			throw new NotImplementedException();
		}
		public virtual void OpenErrorBox(Exception exception)
		{
			throw new NotImplementedException();
		}
		public virtual Result OpenMessageBox(string p0)
		{
			throw new NotImplementedException();
		}
		public virtual Result OpenMessageBox(string p0, CmdShowMessageBox.MessageBoxType p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result OpenModalWindow(string p0, int p1, int p2, string p3)
		{
			throw new NotImplementedException();
		}
		public virtual Result OpenWindow(string pageURL, int p1, int p2)
		{
			throw new NotImplementedException();
		}
		public virtual void RemoveChild(int appletID)
		{
			throw new NotImplementedException();
		}
		protected virtual Result RetrieveStateSettings()
		{
			throw new NotImplementedException();
		}
		protected virtual void SaveStateSettings(bool final)
		{
			throw new NotImplementedException();
		}
		public virtual void SetComponentProperty(string bind, object p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetControlValue(string controlName, object value)
		{
			throw new NotImplementedException();
		}
		public virtual void SetControlValueContaining(string p0, string sStatus)
		{
			throw new NotImplementedException();
		}
		protected virtual Result SetDefaultValues()
		{
			throw new NotImplementedException();
		}
		public virtual Result SetDelegateProperty(VisualDelegate oApp, string p1, object isLicensed)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetValidationMessage(string iD, string sMsg)
		{
			throw new NotImplementedException();
		}
		public virtual Result SetViewPage(string pageUrl)
		{
			throw new NotImplementedException();
		}
		public virtual Result ShowControl(string p0, bool bView)
		{
			throw new NotImplementedException();
		}
		public virtual Result ShowHideRespAccountHolderGridColumn(Grid gridApplicants, ICommonApplicationType p1, object p2, string respAcctHolderGridColumnId)
		{
			throw new NotImplementedException();
		}
		public virtual Result ShowHideRespAccountHolderGridColumn(GridState state, ICommonApplicationType p1, string p2, string respAcctHolderGridColumnId)
		{
			throw new NotImplementedException();
		}
		public virtual Result ShowHideRespAccountHolderGridColumn(string gridApplicants, ICommonApplicationType p1, string p2, string respAcctHolderGridColumnId)
		{
			throw new NotImplementedException();
		}
		public virtual Result SwapView(string p0, string p1)
		{
			throw new NotImplementedException();
		}
		public virtual Result ValidateChildApplets()
		{
			throw new NotImplementedException();
		}
		public virtual bool ValidatePageControls()
		{
			throw new NotImplementedException();
		}
	}
}
