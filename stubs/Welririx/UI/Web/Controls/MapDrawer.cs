// Stand-in for the platform's Welririx.UI.Web.Controls.MapDrawer (class): called members only.
using System;

namespace Welririx.UI.Web.Controls
{
	public class MapDrawer : System.Web.UI.WebControls.WebControl
	{
	}
}
