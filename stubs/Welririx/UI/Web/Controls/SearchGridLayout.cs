// Stand-in for the platform's Welririx.UI.Web.Controls.SearchGridLayout (class): called members only.
using System;

namespace Welririx.UI.Web.Controls
{
	public class SearchGridLayout : System.Web.UI.WebControls.WebControl
	{
	}
}
