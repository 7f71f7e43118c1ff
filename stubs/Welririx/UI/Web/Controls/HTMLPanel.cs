// Stand-in for the platform's Welririx.UI.Web.Controls.HTMLPanel: a block of HTML that the applet sets.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class HTMLPanel : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Inner { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (Visible) w.Write("<div id=\"" + ClientID + "\">" + Inner + "</div>");
		}
	}
}
