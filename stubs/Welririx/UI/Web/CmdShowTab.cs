// Stand-in for the platform's Welririx.UI.Web.CmdShowTab: shows or hides a tab of a tab pane.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdShowTab : Command
	{
		public CmdShowTab(string tabPane, string tab, bool show)
		{
			this.TabPane = tabPane;
			this.Tab = tab;
			this.Show = show;
		}
		public string TabPane { get; private set; }
		public string Tab { get; private set; }
		public bool Show { get; private set; }

		public override string Key { get { return "ShowTab:" + TabPane + ":" + Tab; } }

		public override void Apply(Page page)
		{
			TabPane pane = page.FindWelririxControl(TabPane) as TabPane;
			if (pane == null) return;
			foreach (TabPage p in pane.Pages)
			{
				if (p.ID == Tab || p.Title == Tab || p.TabId == Tab) p.Visible = Show;
			}
		}
	}
}
