/*
 * Declares the form, edit boxes, navigation bar and comment controls of an event log update page
 * built on InfoViewerPage; it sets no values itself.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.CDR.TradeLicense
{
    public class TradeViewerEventLogGridUpdate : Welririx.UI.Web.Controls.InfoViewerPage
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected Welririx.UI.Web.Controls.EditBox ebLogType;
        protected Welririx.UI.Web.Controls.EditBox ebLogFromDate;
        protected Welririx.UI.Web.Controls.EditBox ebTotalTime;
        protected Welririx.UI.Web.Controls.EditBox ebStartedBy;
        protected Welririx.UI.Web.Controls.EditBox ebStoppedBy;
        protected Welririx.UI.Web.Controls.EditBox ebLogToDate;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;

		/// <summary>
		/// Nothing in this class attaches this handler, so it runs only if the page's
		/// AutoEventWireup setting binds it by name; either way, it does nothing.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
    }

}
