// Stand-in for the platform's Welririx.UI.Web.Controls.TextButton: a text that runs a handler when it has one (a
// handler's button without a text is not shown).
using System.Web.UI;
using System.Web.UI.WebControls;
using System;

namespace Welririx.UI.Web.Controls
{
	public class TextButton : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Text { get; set; }
		public virtual string Handler { get; set; }
		public event EventHandler Click;

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible || !string.IsNullOrEmpty(Handler) && string.IsNullOrEmpty(Text)) return;
			if (string.IsNullOrEmpty(Handler))
			{
				w.Write("<span id=\"" + ClientID + "\"" + (Font.Underline ? " style=\"text-decoration:underline\"" : "") + ">" + ControlSupport.Html(Text) + "</span>");
			}
			else
			{
				ControlSupport.SubmitButton(w, Handler, ClientID, Text ?? ID, Enabled);
			}
		}
	}
}
