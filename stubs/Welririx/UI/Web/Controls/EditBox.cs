// Stand-in for the platform's Welririx.UI.Web.Controls.EditBox: a label and a text input (a password input for
// DataType="Password"); with PopupHandler a look-up button beside it.
using System.Web.UI;
using System.Web.UI.WebControls;
using System;

namespace Welririx.UI.Web.Controls
{
	public class EditBox : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string Bind { get; set; }
		public virtual string Label { get; set; }
		public virtual string DataType { get; set; }
		public virtual bool Required { get; set; }
		public virtual bool ReadOnly { get; set; }
		private string value;

		/// <summary>The markup's initial text; set by the applet on the page shown, the text the box shows.</summary>
		public virtual string Value
		{
			get { return value; }
			set
			{
				this.value = value;
				VisualApplet a = ControlSupport.AppletOf(this);
				if (a != null && ID != null) a.VContext.ControlValues[ClientID] = value;
			}
		}
		/// <summary>The applet method the look-up button runs.</summary>
		public virtual string PopupHandler { get; set; }
		/// <summary>The applet method that runs when the text is changed.</summary>
		public virtual string ChangeHandler { get; set; }
		public event EventHandler TextChanged;

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			string name = ClientID;
			w.Write("<div class=\"field\"><label for=\"" + name + "\">" + ControlSupport.Html(Label ?? ID) + (Required ? " *" : "") + "</label> ");
			w.Write("<input type=\"" + (DataType == "Password" ? "password" : "text") + "\" name=\"" + name + "\" id=\"" + name + "\" value=\"" + ControlSupport.Html(ControlSupport.Text(this)) + "\"" + ControlSupport.OnChange(ChangeHandler, name)
				+ (ReadOnly ? " readonly=\"readonly\"" : "") + (Enabled ? "" : " disabled=\"disabled\"") + " />");
			if (!string.IsNullOrEmpty(PopupHandler)) ControlSupport.SubmitButton(w, PopupHandler, name, "...", Enabled && !ReadOnly);
			ControlSupport.ValidationMessage(w, this);
			w.Write("</div>");
		}
	}
}
