// Stand-in for the platform's Welririx.Core.Context: who is working, in which applet instance.
using Welririx.Core.AccessControl;

namespace Welririx.Core
{
	public class Context
	{
		public virtual IAccessUser CurrentUser { get; set; }
		public virtual object InstanceId { get; set; }
	}
}
