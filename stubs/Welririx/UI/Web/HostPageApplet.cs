// Stand-in for a page of another module that shows an applet of this one in a container (a review's or an
// inspection's result page with the licence's conditions): it starts the applet there with the key it passes, and
// answers the access path and type that the applet asks its host for.
using Welririx.Core;

namespace Welririx.UI.Web
{
	public class HostPageApplet : VisualApplet
	{
		/// <summary>The start of the host's access paths ("CDR/Trade License/.../Record Review Results/").</summary>
		public string BaseAccessPath { get; set; }
		/// <summary>What the host does: RecordReviewResult or RecordResult.</summary>
		public string AccessType { get; set; }

		public Result InitView(string moniker, object key, string baseAccessPath, string accessType)
		{
			BaseAccessPath = baseAccessPath;
			AccessType = accessType;
			Result r = SetViewPage("/HostPage.aspx");
			r += AddChildAppletEx(key, moniker, "uccHosted", null, new object[] { key });
			return r;
		}
	}
}
