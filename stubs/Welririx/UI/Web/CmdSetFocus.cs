// Stand-in for the platform's Welririx.UI.Web.CmdSetFocus: puts the input focus on a control.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdSetFocus : Command
	{
		public CmdSetFocus(string control)
		{
			this.Control = control;
		}
		public string Control { get; private set; }

		public override void Apply(Page page)
		{
			page.ClientScript.RegisterStartupScript(typeof(CmdSetFocus), "focus",
				"var e = document.getElementById('" + Control.Replace("'", "") + "'); if (e) e.focus();", true);
		}
	}
}
