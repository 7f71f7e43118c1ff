// Stand-in for the platform's Welririx.UI.Web.Controls.Label: a text, or the value of its bind; with InfoViewer a
// link that runs that applet method.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class Label : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string InfoViewer { get; set; }
		public virtual string Text { get; set; }
		public virtual int ZoomAccessId { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			object v = ControlSupport.Value(this);
			string text = Text ?? (v == null ? "" : ControlBinding.Format(v));
			if (!string.IsNullOrEmpty(InfoViewer) && Enabled)
			{
				// A link label: its InfoViewer names the applet method it runs.
				ControlSupport.SubmitButton(w, InfoViewer, ClientID, text, true);
				return;
			}
			w.Write("<span id=\"" + ClientID + "\">" + ControlSupport.Html(text) + "</span>");
		}
	}
}
