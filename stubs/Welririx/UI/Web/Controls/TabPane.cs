// Stand-in for the platform's Welririx.UI.Web.Controls.TabPane: its tab pages as sections, with a link to each.
// Tab pages the applet adds (Pages.Add) stay with the pane on later requests. The tab opened last is the pane's
// value (its title); the current tab's Method fills it when it has not been filled yet.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using System;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class TabPane : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual TabPage Current { get; set; }

		public virtual TabPageCollection Pages { get { return new TabPageCollection(this); } }

		/// <summary>The applet state that keeps the tab pages the applet added to this pane.</summary>
		internal string StateKey { get { return "TabPane:" + ClientID; } }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			VisualApplet a = ControlSupport.AppletOf(this);
			List<string[]> added = a == null ? null : a.GetStateValue(StateKey) as List<string[]>;
			if (added == null) return;
			foreach (string[] kept in added)
			{
				Controls.Add(new TabPage(kept[0]) { TabId = kept[1], Title = kept[2], Icon = kept[3], Method = kept[4], Moniker = kept[5] });
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			VisualApplet a = ControlSupport.AppletOf(this);
			Page page = Page as Page;
			if (a == null || page != null && page.Redirecting) return;
			TabPage current = null;
			foreach (TabPage p in Pages)
			{
				if (p.ClientID == a.VContext.SourceID) current = p;
			}
			if (current != null)
			{
				a.VContext.ControlValues[ClientID] = current.Title;
			}
			string title = a.VContext.ControlValues[ClientID] as string;
			foreach (TabPage p in Pages)
			{
				if (current == null && p.Visible && (p.Title == title || title == null)) current = p;
			}
			Current = current;
			if (current != null && !string.IsNullOrEmpty(current.Method) && !a.Swaps.ContainsKey(current.ClientID) && a == AppletHost.Active)
			{
				a.VContext.ControlValues[ClientID] = current.Title;
				a.VContext.ControlValues[current.ClientID] = current.ClientID;
				Result r = AppletHost.InvokeHandler(a, current.Method, current.ClientID);
				if (r.HasFailed && r.Description.Length > 0) a.Messages.Add(r.Description);
				current.LoadContent();
				AppletHost.Show();
			}
		}

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<div class=\"tabpane\" id=\"" + ClientID + "\"><nav>");
			foreach (TabPage p in Pages)
			{
				if (p.Visible) w.Write("<a href=\"#" + p.ClientID + "\"" + (p == Current ? " class=\"current\"" : "") + ">" + ControlSupport.Html(p.Title ?? p.ID) + "</a> ");
			}
			w.Write("</nav>");
			RenderChildren(w);
			w.Write("</div>");
		}
	}

	/// <summary>The tab pages of a pane; adding one adds it to the pane (in place of one with the same ID), and the
	/// applet keeps it with the pane.</summary>
	public class TabPageCollection : IEnumerable<TabPage>
	{
		private readonly TabPane pane;

		public TabPageCollection(TabPane pane)
		{
			this.pane = pane;
		}
		public void Add(TabPage page)
		{
			foreach (TabPage old in this)
			{
				if (old.ID == page.ID)
				{
					pane.Controls.Remove(old);
					break;
				}
			}
			pane.Controls.Add(page);
			VisualApplet a = ControlSupport.AppletOf(pane);
			if (a == null) return;
			List<string[]> added = a.GetStateValue(pane.StateKey) as List<string[]> ?? new List<string[]>();
			added.RemoveAll(p => p[0] == page.ID);
			added.Add(new[] { page.ID, page.TabId, page.Title, page.Icon, page.Method, page.Moniker });
			a.SaveStateValue(pane.StateKey, added);
		}
		public IEnumerator<TabPage> GetEnumerator()
		{
			foreach (Control c in pane.Controls)
			{
				if (c is TabPage) yield return (TabPage)c;
			}
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
