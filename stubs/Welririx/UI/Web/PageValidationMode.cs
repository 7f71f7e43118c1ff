// Stand-in for the platform's Welririx.UI.Web.PageValidationMode (enum): called members only.
using System;

namespace Welririx.UI.Web
{
	public enum PageValidationMode
	{
		Local,
		None
	}
}
