// Stand-in for the platform's access items (Welririx.Core.AccessControl.AccessItem): a right path by number, which
// links and zooms carry; 0 or 1 is none (unsecured).
using Welririx.Core.Business;
using System;

namespace Welririx.Core.AccessControl
{
	[ComponentTable("AccessItem", "AccessId")]
	public class AccessItem : Component, IAccessItem
	{
		public int AccessId { get; set; }
		public string Path { get; set; }
	}
}
