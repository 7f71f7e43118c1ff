// Stand-in for the platform's Welririx.UI.Web.CmdSwapAgencyView (class): called members only.
using System;

namespace Welririx.UI.Web
{
	public class CmdSwapAgencyView : Welririx.UI.Web.Command
	{
	}
}
