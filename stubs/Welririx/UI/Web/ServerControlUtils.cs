// Stand-in for the platform's Welririx.UI.Web.ServerControlUtils (class): called members only.
using Welririx.Core;
using System;

namespace Welririx.UI.Web
{
	public class ServerControlUtils
	{
		public static Result AddPageExtensionCollection(AgencyPageExtensionColl extension, string p1, object objUserControl)
		{
			throw new NotImplementedException();
		}
		public static Result SwapPageExtension(AgencyPageExtensionColl agencyDetailPages, VisualContext vContext, string p2, out CmdSwapAgencyView csav)
		{
			throw new NotImplementedException();
		}
	}
}
