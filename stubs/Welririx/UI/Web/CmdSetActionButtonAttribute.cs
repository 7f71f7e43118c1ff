// Stand-in for the platform's Welririx.UI.Web.CmdSetActionButtonAttribute: sets an attribute of an action button
// ("enabled" to "true" or "false").
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdSetActionButtonAttribute : Welririx.UI.Web.Command
	{
		public CmdSetActionButtonAttribute(string button, bool byId, string attribute, string value)
		{
			this.Button = button;
			this.Attribute = attribute;
			this.Value = value;
		}
		public string Button { get; private set; }
		public string Attribute { get; private set; }
		public string Value { get; private set; }

		public override void Apply(Page page)
		{
			System.Web.UI.WebControls.WebControl c = page.FindWelririxControl(Button) as System.Web.UI.WebControls.WebControl;
			if (c != null && Attribute == "enabled") c.Enabled = Value == "true";
		}
	}
}
