// Stand-in for the platform's Welririx.UI.Web.BrowserDetailApplet: an applet that a browser panel of another module
// hosts, showing one record by key.
using Welririx.Core;
using System;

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
