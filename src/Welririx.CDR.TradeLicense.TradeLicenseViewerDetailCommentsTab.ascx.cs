/*
 * A user control whose code-behind adds no logic of its own; its Page_Load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Welririx.CDR.TradeLicense
{
	public class TradeLicenseViewerDetailCommentsTab : System.Web.UI.UserControl
	{

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
