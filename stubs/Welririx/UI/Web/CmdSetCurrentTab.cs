// Stand-in for the platform's Welririx.UI.Web.CmdSetCurrentTab: makes a tab of a tab pane the current one.
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.UI.Web
{
	public class CmdSetCurrentTab : Command
	{
		public CmdSetCurrentTab(string tabPane, string tab)
		{
			this.TabPane = tabPane;
			this.Tab = tab;
		}
		public string TabPane { get; private set; }
		public string Tab { get; private set; }

		public override void Apply(Page page)
		{
			TabPane pane = page.FindWelririxControl(TabPane) as TabPane;
			if (pane == null) return;
			foreach (TabPage p in pane.Pages)
			{
				if (p.ID == Tab || p.Title == Tab || p.TabId == Tab) pane.Current = p;
			}
		}
	}
}
