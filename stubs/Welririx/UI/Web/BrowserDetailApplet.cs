// Stand-in for the platform's Welririx.UI.Web.BrowserDetailApplet: an applet that a browser panel of another module
// hosts, showing one record by key.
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
	public class BrowserDetailApplet : Welririx.UI.Web.VisualApplet
	{
		public virtual int PrimaryKey { get; set; }
		/// <summary>The host shows the panel's page (PageUrl) in its container id; started alone, the host page's.</summary>
		public virtual Result InitViewEx(object key, string id)
		{
			return InitView();
		}
	}
}
