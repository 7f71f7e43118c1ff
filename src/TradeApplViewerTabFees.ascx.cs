namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.GridViews;
	using CCL=Welririx.Core.CCL;
	using Welririx.Util;
	using Welririx.Fees;

	/// <summary>
	/// Fees tab of the license viewer. It declares the fee, payment and transaction grids and the
	/// balance boxes, and has no logic.
	/// </summary>
	public abstract class TradeApplViewerTabFees : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.Grid gFeePayments;
		protected Welririx.UI.Web.Controls.GridColumn gcPaymentMethod; 
		protected Welririx.UI.Web.Controls.Grid gFeeTransactions;
		protected Welririx.UI.Web.Controls.EditBox ebUnpaidFees;
		protected Welririx.UI.Web.Controls.EditBox ebPaidFees;
		protected Welririx.UI.Web.Controls.EditBox ebOverPayments;
		protected Welririx.UI.Web.Controls.GroupBox gbFeeBalances;
		protected Welririx.UI.Web.Controls.Grid gFees;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must precede base.OnInit for the Load handler to be attached.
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
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

	}
}
