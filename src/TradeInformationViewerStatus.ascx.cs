/*
 * Declares the controls of a status view: text templates and links, a status log and an event log
 * container, date edit boxes in a group box, and a check-status button. No value is set here, and
 * OnInit attaches an empty Page_Load, so what each box shows comes from the markup or the controls
 * themselves.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;

#endregion
namespace Welririx.CDR.TradeLicense
{
    public class TradeInformationViewerStatus : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.TextTemplate ttAppStatus1;
		protected Welririx.UI.Web.Controls.TextTemplate ttAppStatus2;
		protected Welririx.UI.Web.Controls.TextTemplate ttAppStatus3;
		protected Welririx.UI.Web.Controls.GroupArea		GBLicenseStatusLog;
		protected Welririx.UI.Web.Controls.TextTemplate ttAppStatusChangeStatusLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttAppStatusCheckLink;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAppStatusLog;
		protected Welririx.UI.Web.Controls.TextTemplate ttAppStatusPayFeesLink;
        protected Welririx.UI.Web.Controls.UserControlContainer uccEventLog;
        protected Welririx.UI.Web.Controls.GroupArea gbEvent;
        /// <summary>
        /// The date boxes are only declared here; nothing in this class fills or formats them.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebExpireDttm;
        protected Welririx.UI.Web.Controls.EditBox ebNextRenewal;
        protected Welririx.UI.Web.Controls.EditBox ebLastRenewal;
        protected Welririx.UI.Web.Controls.EditBox ebFinalDttm;
        protected Welririx.UI.Web.Controls.EditBox ebIssuedDate;
        protected Welririx.UI.Web.Controls.EditBox ebProcessed;
        protected Welririx.UI.Web.Controls.GroupBox gbStatusDates;
        /// <summary>
        /// No Click handler is attached in this class, since InitializeComponent wires only Load,
        /// so any click behaviour must come from the markup or the button itself.
        /// </summary>
        protected Welririx.UI.Web.Controls.Button btCheckStatus;
        protected Welririx.UI.Web.Controls.GroupArea GBLicenseStatusStatus;

		private void Page_Load(object sender, System.EventArgs e)
		{
		    
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
