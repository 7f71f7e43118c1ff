// Stand-in for the platform's client commands: an applet queues them on its page (Page.AddCommand), and the page
// applies them to its controls before it renders.
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.UI.Web
{
	public class Command
	{
		/// <summary>The applet that queued the command (Page.AddCommand).</summary>
		public VisualApplet Owner { get; internal set; }

		/// <summary>What the command sets (a control and an attribute of it) when the page keeps it: a browser
		/// keeps the state a command gives a control until a later command changes it; null for a command that acts
		/// once.</summary>
		public virtual string Key { get { return null; } }

		public virtual void Apply(Page page)
		{
			throw new NotImplementedException(GetType().Name);
		}
	}
}
