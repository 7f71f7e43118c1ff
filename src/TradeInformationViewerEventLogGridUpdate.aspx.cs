/*
 * Declares the code-behind for a log-entry page built on InfoViewerPage. It has fields for the
 * form, the edit boxes (log type, from and to dates, total time, started by and stopped by), a
 * navigation bar, a group box and a comments control. It adds no behaviour of its own.
 */
namespace Welririx.CDR.TradeLicense
{
	using Welririx.CDR.TradeLicense;
	using System;
	using Welririx.UI;
	using Welririx.UI.Web.Controls;
	using Welririx.Core;
    using System.Data.Common;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class TradeInformationViewerEventLogGridUpdate : Welririx.UI.Web.Controls.InfoViewerPage
	{
		/// <summary>
		/// These fields are protected so ASP.NET can bind the controls declared with matching IDs
		/// in the page markup. The class itself never reads or writes them.
		/// </summary>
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

		#region Event Handlers

		#region Page_Load
		/// <summary>
		/// Empty, and nothing in this class attaches it to the Load event.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#endregion
		
		#region Instance Variables

		#endregion

	}
}
