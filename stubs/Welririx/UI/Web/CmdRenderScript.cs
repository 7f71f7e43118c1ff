// Stand-in for the platform's Welririx.UI.Web.CmdRenderScript: a script the page runs when it has loaded.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdRenderScript : Welririx.UI.Web.Command
	{
		public CmdRenderScript(string script)
		{
			this.Script = script;
		}
		public string Script { get; private set; }

		public override void Apply(Page page)
		{
			page.ClientScript.RegisterStartupScript(typeof(CmdRenderScript), Script, Script, true);
		}
	}
}
