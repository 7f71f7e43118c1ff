// Stand-in for the platform's Welririx.UI.Web.CmdSetActionButtonCommandsVisibility: shows or hides a command of an
// action button's menu.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdSetActionButtonCommandsVisibility : Welririx.UI.Web.Command
	{
		public CmdSetActionButtonCommandsVisibility(string actionButton, bool byId, string command, bool bAccess)
		{
			this.ActionButton = actionButton;
			this.MenuCommand = command;
			this.Show = bAccess;
		}
		public string ActionButton { get; private set; }
		public string MenuCommand { get; private set; }
		public bool Show { get; private set; }

		public override string Key { get { return "Visible:" + MenuCommand; } }

		public override void Apply(Page page)
		{
			System.Web.UI.Control c = page.FindWelririxControl(MenuCommand);
			if (c != null) c.Visible = Show;
		}
	}
}
