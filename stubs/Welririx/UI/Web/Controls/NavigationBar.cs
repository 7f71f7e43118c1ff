// Stand-in for the platform's Welririx.UI.Web.Controls.NavigationBar: a row of buttons and menu commands.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class NavigationBar : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<div class=\"navbar\" id=\"" + ClientID + "\">");
			RenderChildren(w);
			w.Write("</div>");
		}
	}
}
