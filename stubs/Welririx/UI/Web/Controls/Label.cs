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
		private string text;

		/// <summary>The markup's text; set by the applet on the page shown, the label's value (which the applet keeps
		/// for the next pages and may change with SetControlValue).</summary>
		public virtual string Text
		{
			get { return text; }
			set
			{
				text = value;
				VisualApplet a = ControlSupport.AppletOf(this);
				if (a != null && ID != null) a.VContext.ControlValues[ClientID] = value;
			}
		}
		public virtual int ZoomAccessId { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			// A link label with a Bind shows its text; the bound value is the key its link passes.
			object v = string.IsNullOrEmpty(InfoViewer) || string.IsNullOrEmpty(Bind) ? ControlSupport.Value(this) : null;
			string shown = v != null ? ControlBinding.Format(v) : Text ?? "";
			if (!string.IsNullOrEmpty(InfoViewer) && Enabled)
			{
				// A link label: its InfoViewer names the applet method it runs.
				ControlSupport.SubmitButton(w, InfoViewer, ClientID, shown, true);
				return;
			}
			w.Write("<span id=\"" + ClientID + "\">" + ControlSupport.Html(shown) + "</span>");
		}
	}
}
