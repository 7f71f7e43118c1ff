// Stand-in for the platform's Welririx.UI.Web.Controls.Button: a submit button that runs the applet method its
// Handler names (with its Argument, when it has one).
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class Button : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Text { get; set; }
		public virtual string Handler { get; set; }
		/// <summary>The value the handler gets, if it takes one.</summary>
		public virtual string Argument { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (Visible) ControlSupport.SubmitButton(w, Handler, Argument == null ? ClientID : ClientID + "|" + Argument, Text ?? ID, Enabled);
		}
	}
}
