// Stand-in for the platform's Welririx.UI.Web.CmdSetControlAttribute: shows, hides, enables, disables or collapses a
// control, or sets a text attribute of it.
using System.Web.UI.WebControls;
using Welririx.UI.Web.Controls;
using Control = System.Web.UI.Control;

namespace Welririx.UI.Web
{
	public class CmdSetControlAttribute : Command
	{
		public CmdSetControlAttribute(string control, string attribute, bool value)
		{
			this.Control = control;
			this.Attribute = attribute;
			this.Value = value;
		}
		/// <summary>Sets a text attribute: a link label's InfoViewer method, a tool tip, a height.</summary>
		public CmdSetControlAttribute(string control, string attribute, string text)
			: this(control, attribute, true)
		{
			this.Text = text;
		}
		public string Control { get; private set; }
		public string Attribute { get; private set; }
		public bool Value { get; private set; }
		public string Text { get; private set; }

		public override string Key { get { return "Attribute:" + Control + ":" + Attribute.ToLowerInvariant(); } }

		public override void Apply(Page page)
		{
			Control c = page.FindWelririxControl(Control) ?? page.FindWelririxControl(Control.Replace("_Outer", ""));
			if (c == null) return;
			switch (Attribute.ToLowerInvariant())
			{
				case "visible":
					c.Visible = Value;
					break;
				case "disabled":
					if (c is WebControl) ((WebControl)c).Enabled = !Value;
					break;
				case "enabled":
					if (c is WebControl) ((WebControl)c).Enabled = Value;
					break;
				case "readonly":
					if (c is EditBox) ((EditBox)c).ReadOnly = Value;
					break;
				case "required":
					if (c is EditBox) ((EditBox)c).Required = Value;
					break;
				case "collapsed":
					if (c is GroupBox) ((GroupBox)c).Collapsed = Value;
					break;
				case "infoviewer":
					if (c is Controls.Label) ((Controls.Label)c).InfoViewer = Text;
					break;
				case "tooltip":
					if (c is WebControl) ((WebControl)c).ToolTip = Text;
					break;
				case "height":
					if (c is WebControl) ((WebControl)c).Height = Unit.Parse(Text);
					break;
			}
		}
	}
}
