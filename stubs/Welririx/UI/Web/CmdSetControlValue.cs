// Stand-in for the platform's Welririx.UI.Web.CmdSetControlValue: sets the value a control shows.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdSetControlValue : Command
	{
		public CmdSetControlValue(string control, string value)
		{
			this.Control = control;
			this.Value = value;
		}
		public string Control { get; private set; }
		public string Value { get; private set; }

		public override void Apply(Page page)
		{
			page.HostedApplet.VContext.ControlValues[Control] = Value;
		}
	}
}
