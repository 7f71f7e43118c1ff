// Stand-in for the platform's Welririx.UI.Web.ContainedVisualApplet: an applet that shows inside a container of a
// host's page (another module's tab, the batch scheduler's task settings).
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
	public class ContainedVisualApplet : Welririx.UI.Web.VisualApplet
	{
		public virtual Result InitViewEx(object key, UserControlContainer ucc)
		{
			throw new NotImplementedException();
		}
		/// <summary>The host shows the applet's page (PageUrl) in its container id; started alone, the host page's.</summary>
		public virtual Result InitViewEx(object key, string id)
		{
			return InitView();
		}
		protected virtual Result LoadPrimaryComponent()
		{
			throw new NotImplementedException();
		}
	}
}
