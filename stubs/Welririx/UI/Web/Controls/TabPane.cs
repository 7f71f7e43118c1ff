// Stand-in for the platform's Welririx.UI.Web.Controls.TabPane: its tab pages as sections, with a link to each.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class TabPane : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual TabPage Current { get; set; }

		public virtual TabPageCollection Pages { get { return new TabPageCollection(this); } }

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

	/// <summary>The tab pages of a pane; adding one adds it to the pane.</summary>
	public class TabPageCollection : IEnumerable<TabPage>
	{
		private readonly TabPane pane;

		public TabPageCollection(TabPane pane)
		{
			this.pane = pane;
		}
		public void Add(TabPage page)
		{
			pane.Controls.Add(page);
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
