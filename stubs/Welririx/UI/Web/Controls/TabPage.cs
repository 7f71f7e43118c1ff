// Stand-in for the platform's Welririx.UI.Web.Controls.TabPage: one section of a TabPane.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class TabPage : WebControl
	{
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

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<section class=\"tabpage\" id=\"" + ClientID + "\"><h3>" + ControlSupport.Html(Title ?? ID) + "</h3>");
			if (!string.IsNullOrEmpty(Method)) ControlSupport.SubmitButton(w, Method, ClientID, "Open " + (Title ?? ID), true);
			RenderChildren(w);
			w.Write("</section>");
		}
	}
}
