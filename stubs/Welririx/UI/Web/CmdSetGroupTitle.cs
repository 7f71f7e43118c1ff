// Stand-in for the platform's Welririx.UI.Web.CmdSetGroupTitle: sets the title of a group box.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdSetGroupTitle : Command
	{
		public CmdSetGroupTitle(string groupBox, string title)
		{
			this.GroupBox = groupBox;
			this.Title = title;
		}
		public string GroupBox { get; private set; }
		public string Title { get; private set; }

		public override string Key { get { return "Title:" + GroupBox; } }

		public override void Apply(Page page)
		{
			GroupBox g = page.FindWelririxControl(GroupBox) as GroupBox;
			if (g != null) g.GroupBoxTitle = Title;
		}
	}
}
