// Stand-in for the platform's Welririx.UI.Web.Controls.TabPage: one section of a TabPane. Its Method fills it (the
// applet swaps a user control into it); the control sits beside the tab page's own controls.
using System.Web.UI;
using System.Web.UI.WebControls;
using System;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class TabPage : WebControl
	{
		private Control content;

		public TabPage()
		{
		}
		public TabPage(string id)
		{
			this.ID = id;
		}
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual object AppletId { get; set; }
		public virtual string Icon { get; set; }
		/// <summary>The applet method that fills the tab when it is opened.</summary>
		public virtual string Method { get; set; }
		public virtual string Moniker { get; set; }
		public virtual string TabId { get; set; }
		public virtual string Title { get; set; }
		/// <summary>The user control shown in the tab page, if any.</summary>
		public string LoadedSource { get; private set; }

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			LoadContent();
		}

		/// <summary>Loads the user control the applet swapped into this tab page, if it is not the one shown.</summary>
		internal void LoadContent()
		{
			VisualApplet a = ControlSupport.AppletOf(this);
			string source;
			if (a == null || Page == null || !a.Swaps.TryGetValue(ClientID, out source) || source == LoadedSource) return;
			if (content != null) Controls.Remove(content);
			content = Page.LoadControl("~" + source);
			Controls.Add(content);
			LoadedSource = source;
		}

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<section class=\"tabpage\" id=\"" + ClientID + "\"><h3>" + ControlSupport.Html(Title ?? ID) + "</h3>");
			if (!string.IsNullOrEmpty(Method)) ControlSupport.SubmitButton(w, Method, ClientID + "|" + ClientID, "Open " + (Title ?? ID), true);
			RenderChildren(w);
			w.Write("</section>");
		}
	}
}
