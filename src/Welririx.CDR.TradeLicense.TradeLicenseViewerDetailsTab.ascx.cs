/*
 * A user control whose code-behind contributes nothing beyond what UserControl itself provides: it
 * declares no fields or properties, and its Page_Load handler has an empty body.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls.Definitions;


namespace Welririx.CDR.TradeLicense
{
	public class TradeLicenseViewerDetailsTab : System.Web.UI.UserControl
	{
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
