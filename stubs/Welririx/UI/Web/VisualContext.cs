// Stand-in for the platform's Welririx.UI.Web.VisualContext (class): called members only.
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
	public class VisualContext : Context
	{
		public VisualContext(object p0, Page page, object p2, int appletID, string moniker, object p5)
		{
		}
		public virtual System.Collections.Hashtable ControlValues { get; set; }
		public virtual Page Page { get; set; }
		public virtual System.Collections.Hashtable Session { get; set; }
		public virtual object Data { get; set; }
		public virtual object InstanceId { get; set; }
		public virtual string SourceID { get; set; }
	}
}
