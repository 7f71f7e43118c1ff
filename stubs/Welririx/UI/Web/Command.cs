// Stand-in for the platform's client commands: an applet queues them on its page (Page.AddCommand), and the page
// applies them to its controls before it renders.
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class Command
	{
		/// <summary>The applet that queued the command (Page.AddCommand).</summary>
		public VisualApplet Owner { get; internal set; }

		public virtual void Apply(Page page)
		{
			throw new NotImplementedException(GetType().Name);
		}
	}
}
