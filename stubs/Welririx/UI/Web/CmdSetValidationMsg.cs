// Stand-in for the platform's Welririx.UI.Web.CmdSetValidationMsg: a message shown beside a control. The applet
// keeps it in its ValidationMessages, which the control renders.
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class CmdSetValidationMsg : Command
	{
		public CmdSetValidationMsg(string controlId, string message)
		{
			this.ControlId = controlId;
			this.Message = message;
		}
		public virtual string ControlId { get; private set; }
		public string Message { get; private set; }
		/// <summary>Whether the message is the only one, shown at the field.</summary>
		public virtual bool FieldLevel { get; set; }

		public override void Apply(Page page)
		{
			page.HostedApplet.ValidationMessages[ControlId] = Message;
		}
	}
}
