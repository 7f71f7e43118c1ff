// Stand-in for the platform's Welririx.UI.Web.Controls.HTMLComments: a label and a text area.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class HTMLComments : TextBox
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string Label { get; set; }
		public virtual bool Required { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			string name = ClientID;
			w.Write("<div class=\"field\"><label for=\"" + name + "\">" + ControlSupport.Html(Label ?? ID) + (Required ? " *" : "") + "</label><br/>");
			// The text area is always four rows by sixty columns, unlike an ASP.NET TextBox, which
			// takes its Rows and Columns properties.
			w.Write("<textarea name=\"" + name + "\" id=\"" + name + "\" rows=\"4\" cols=\"60\"" + (ReadOnly ? " readonly=\"readonly\"" : "") + ">"
				+ ControlSupport.Html(ControlSupport.Text(this)) + "</textarea>");
			ControlSupport.ValidationMessage(w, this);
			w.Write("</div>");
		}
	}
}
