// Stand-in for the platform's Welririx.UI.Web.Controls.CheckBox: a check box and its label.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class CheckBox : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string Label { get; set; }
		public virtual bool Checked { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			string name = ClientID;
			object v = ControlSupport.Value(this);
			w.Write("<div class=\"field\"><input type=\"hidden\" name=\"" + name + "$present\" value=\"1\" />");
			w.Write("<input type=\"checkbox\" name=\"" + name + "\" id=\"" + name + "\" value=\"true\"" + (v is bool && (bool)v ? " checked=\"checked\"" : "")
				+ (Enabled ? "" : " disabled=\"disabled\"") + " /> <label for=\"" + name + "\">" + ControlSupport.Html(Label ?? ID) + "</label></div>");
		}
	}
}
