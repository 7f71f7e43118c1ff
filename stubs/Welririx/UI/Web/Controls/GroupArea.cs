// Stand-in for the platform's Welririx.UI.Web.Controls.GroupArea: a plain block of controls.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class GroupArea : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<div id=\"" + ClientID + "\">");
			RenderChildren(w);
			w.Write("</div>");
		}
	}
}
