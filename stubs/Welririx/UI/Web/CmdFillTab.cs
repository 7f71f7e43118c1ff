// Stand-in for the platform's Welririx.UI.Web.CmdFillTab: fills a tab (a container) of the page with a user control.
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdFillTab : Welririx.UI.Web.Command
	{
		private readonly string source;
		private readonly string tabId;
		private readonly string url;
		private bool filled;

		public CmdFillTab(string source, string tabId, string url, bool p3, string p4)
		{
			this.source = source;
			this.tabId = tabId;
			this.url = url;
		}

		/// <summary>Fills the tab now, so that the user control's controls can be found (FindControl) before the page
		/// shows: the applet that queued the command shows the control in the tab or, while it shows nothing yet (a
		/// host's tab started alone), as its view.</summary>
		public virtual Result PreloadChildControls()
		{
			if (Owner == null) return Result.NoDataFound;
			Result r = Fill();
			if (r.IsSuccess) Owner.Page.Preload(Owner);
			return r;
		}

		private Result Fill()
		{
			filled = true;
			return Owner.ViewPage == null ? Owner.SetViewPage(url) : Owner.FillTab(source, tabId, url);
		}

		public override void Apply(Page page)
		{
			if (!filled && Owner != null) Fill();
		}
	}
}
