// Stand-in for the platform's Welririx.UI.Web.CmdSetInternalButtonDisabled: enables or disables a button (in a
// navigation bar, when one is named).
using System.Web.UI.WebControls;
using Welririx.UI.Web.Controls;
using Control = System.Web.UI.Control;

namespace Welririx.UI.Web
{
	public class CmdSetInternalButtonDisabled : Command
	{
		public CmdSetInternalButtonDisabled(string navigationBar, string button, bool disable)
		{
			this.NavigationBar = navigationBar;
			this.Button = button;
			this.Disable = disable;
		}
		public CmdSetInternalButtonDisabled(string button, bool disable)
			: this(null, button, disable)
		{
		}
		public string NavigationBar { get; private set; }
		public string Button { get; private set; }
		public bool Disable { get; private set; }

		public override string Key { get { return "Disabled:" + Button; } }

		public override void Apply(Page page)
		{
			WebControl c = page.FindWelririxControl(Button) as WebControl;
			if (c != null) c.Enabled = !Disable;
		}
	}
}
