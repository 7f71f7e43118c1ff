// Stand-in for the platform's Welririx.UI.Web.TabStruct (struct): called members only.
using System;

namespace Welririx.UI.Web
{
	public struct TabStruct
	{
		public object ClientId { get; set; }
		public object Rule { get; set; }
	}
}
