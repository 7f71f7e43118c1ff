/*
 * Declares the text templates and group areas of a maintenance user control and adds no logic of
 * its own. The protected fields are filled by control ID from the markup, and OnInit attaches
 * Page_Load to the Load event. Since that handler is empty, links and groups render entirely from
 * the markup and the controls' own code.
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
    public class TradeInformationViewerMaint : System.Web.UI.UserControl
	{
		/// <summary>
		/// Each field binds by exact name to a control in the markup, and a name with no matching
		/// control stays null, so check the markup before renaming or removing one.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintChangeStatusLink;
		protected Welririx.UI.Web.Controls.GroupArea	  GBMaintStatus;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintChangeApplicant;
		protected Welririx.UI.Web.Controls.GroupArea	  GBMaintApplicant;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintPayFee;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintCreateFee;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintRecalculateFee;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintWaiveFee;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintRefundFee;
		protected Welririx.UI.Web.Controls.GroupArea    GBMaintFeeBalances;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintConfirmPayment;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintReversePayment;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintVoidPayment;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintRefundOverpayment;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintTransferOverpayment;
		protected Welririx.UI.Web.Controls.GroupArea    GBMaintFeePayments;
		protected Welririx.UI.Web.Controls.TextTemplate ttMaintCreateReview;
        protected Welririx.UI.Web.Controls.TextTemplate ttMaintChangeLicenseDetailsLink;
        protected Welririx.UI.Web.Controls.GroupArea GBMaintLicense;
		/// <summary>
		/// These keep generic names but bind the same way, so renaming them also means changing the
		/// markup IDs.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate Texttemplate4;
		protected Welririx.UI.Web.Controls.TextTemplate TextTemplate2;
		protected Welririx.UI.Web.Controls.GroupArea Grouparea1;
		protected Welririx.UI.Web.Controls.TextTemplate ttViewTransaction;
        protected Welririx.UI.Web.Controls.TextTemplate ttMaintRefundDeposits;
        protected Welririx.UI.Web.Controls.TextTemplate ttMaintClearDeposits;
        protected Welririx.UI.Web.Controls.GroupArea GBMaintReviews;

		private void Page_Load(object sender, System.EventArgs e)
		{
		  
		}


		#region Web Form Designer generated code
		/// <summary>
		/// Init is where the Load handler is attached; Load fires later in the lifecycle, so the
		/// subscription is in place before Page_Load is due.
		/// </summary>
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
