// Stand-in for the platform's Welririx.UI.Web.VisualContext: what an applet sees of the request: its instance id,
// the values of its view's controls by decorated name, the control that raised the event, the page and the session.
using System.Collections;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.UI.Web
{
	public class VisualContext : Context
	{
		private readonly VisualApplet applet;
		private readonly Hashtable controlValues = new Hashtable();
		private Page page;

		internal VisualContext(VisualApplet applet)
		{
			this.applet = applet;
			this.InstanceId = applet.AppletID;
		}
		public VisualContext(object p0, Page page, object p2, int appletID, string moniker, object p5)
		{
			this.page = page;
			this.InstanceId = appletID;
		}

		public override IAccessUser CurrentUser
		{
			get { return AppletHost.CurrentUser; }
			set { }
		}
		public virtual Hashtable ControlValues { get { return controlValues; } }
		/// <summary>The page shown; a page object of the applet's own when no web page shows it.</summary>
		public virtual Page Page
		{
			get { return page ?? (page = new Page { HostedApplet = applet }); }
			set { page = value; }
		}
		public virtual Hashtable Session { get { return AppletHost.Session; } }
		public virtual object Data { get; set; }
		/// <summary>The decorated name of the control that raised the event.</summary>
		public virtual string SourceID { get; set; }
		public VisualApplet Applet { get { return applet; } }
	}
}
