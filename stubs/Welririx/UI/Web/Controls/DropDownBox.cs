// Stand-in for the platform's Welririx.UI.Web.Controls.DropDownBox: a label and a list of DropDownItems.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class DropDownBox : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string Label { get; set; }
		public virtual bool Required { get; set; }
		public virtual string Value { get; set; }
		public virtual string DefaultValue { get; set; }
		/// <summary>The applet method that runs when another item is chosen.</summary>
		public virtual string ChangeHandler { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			string name = ClientID;
			string current = ControlSupport.Text(this);
			w.Write("<div class=\"field\"><label for=\"" + name + "\">" + ControlSupport.Html(Label ?? ID) + (Required ? " *" : "") + "</label> <select name=\"" + name + "\" id=\"" + name + "\"" + ControlSupport.OnChange(ChangeHandler, name) + (Enabled ? "" : " disabled=\"disabled\"") + ">");
			foreach (Control c in Controls)
			{
				DropDownItem i = c as DropDownItem;
				if (i == null || !i.Visible) continue;
				string v = i.Value ?? i.Text;
				w.Write("<option value=\"" + ControlSupport.Html(v) + "\"" + (v == current ? " selected=\"selected\"" : "") + ">" + ControlSupport.Html(i.Text ?? v) + "</option>");
			}
			w.Write("</select>");
			ControlSupport.ValidationMessage(w, this);
			w.Write("</div>");
		}
	}
}
