// Stand-in for the platform's list of client commands of a page.
using System.Collections.Generic;

namespace Welririx.UI.Web
{
	public class CommandCollection
	{
		private readonly IList<Command> items;

		public CommandCollection(IList<Command> items)
		{
			this.items = items;
		}
		public virtual IList<Command> Items { get { return items; } }
	}
}
