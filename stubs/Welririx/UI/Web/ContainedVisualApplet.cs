// Stand-in for the platform's Welririx.UI.Web.ContainedVisualApplet: an applet that shows inside a container of a
// host's page (another module's tab, the batch scheduler's task settings).
using Welririx.Core;
using Welririx.UI.Web.Controls;
using System;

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
