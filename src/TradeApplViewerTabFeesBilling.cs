/*
 * A code-behind user control for a fees and billing tab that only declares the controls it exposes
 * and hooks an empty load handler. The protected fields are filled by ASP.NET from controls with
 * matching IDs in the markup. They fall into three groups: edit boxes for fee balances, template
 * and label pairs for fee actions and last-payment details, and three grids covering fees, fee
 * transactions and fee payments. OnInit calls InitializeComponent, which attaches Page_Load to the
 * Load event. No data binding or event logic appears here, so every field keeps whatever state the
 * markup or outside code gives it.
 */
namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web;
	using Welririx.Core;
	using ServerControls;
	using Welririx.UI.Web.Events;

	/// <summary>
	/// Derives from the plain ASP.NET UserControl rather than a framework page type, so it is
	/// hosted inside another page as one tab.
	/// </summary>
	public class TradeApplViewerTabFeesBilling : System.Web.UI.UserControl
	{
        /// <summary>
        /// The six edit boxes below hold the balance figures shown in this group box: unpaid, paid,
        /// overpayments, deposits, deposit balance and total paid at cost.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupBox gbFeeBalances;
        protected Welririx.UI.Web.Controls.EditBox ebUnpaidFees;
        protected Welririx.UI.Web.Controls.EditBox ebPaidFees;
        protected Welririx.UI.Web.Controls.EditBox ebOverPayments;
        protected Welririx.UI.Web.Controls.EditBox ebPaidDeposits;
        protected Welririx.UI.Web.Controls.EditBox ebDepositBalance;
        protected Welririx.UI.Web.Controls.EditBox ebTotalPaidAtCost;
        /// <summary>
        /// Each action link is declared as a TextTemplate followed by a Label. The pair IDs mostly
        /// share the ActFees prefix, but ttReviewAllDeposits and ttClearDeposits do not match their
        /// labels' names.
        /// </summary>
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesPayFeesLink;
        protected Welririx.UI.Web.Controls.Label labelActFeesPayFeesLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesCreateFeeLink;
        protected Welririx.UI.Web.Controls.Label labelActFeesCreateFeeLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttActFeesRefundFeeLink;
        protected Welririx.UI.Web.Controls.Label labelActFeesRefundFeeLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttActFeesRefundOverpaymentLink;
        protected Welririx.UI.Web.Controls.Label labelActFeesRefundOverpaymentLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttActFeesTransferOverpaymentLink;
        protected Welririx.UI.Web.Controls.Label labelActFeesTransferOverpaymentLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttActFeesRefundDepositsLink;
        protected Welririx.UI.Web.Controls.Label labelActFeesRefundDepositsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttReviewAllDeposits;
        protected Welririx.UI.Web.Controls.Label labelActFeesViewAllDepositsLink;
		protected Welririx.UI.Web.Controls.TextTemplate ttClearDeposits;
        protected Welririx.UI.Web.Controls.Label labelActFeesClearDepositsLink;
        /// <summary>
        /// A GroupArea, unlike the GroupBox used for balances, so code that handles both groups
        /// cannot treat them as the same type.
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupArea GBFeePayments;
		protected Welririx.UI.Web.Controls.TextTemplate ttLastPaymentTxt;
        protected Welririx.UI.Web.Controls.Label labelLastPaymentTxt;
        protected Welririx.UI.Web.Controls.TextTemplate ttReverseLastPaymentLink;
        protected Welririx.UI.Web.Controls.Label labelReverseLastPaymentLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttVoidLastPaymentLink;
        protected Welririx.UI.Web.Controls.Label labelVoidLastPaymentLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttLastPaymentStatus;
        protected Welririx.UI.Web.Controls.Label labelLastPaymentStatusTxt;
        /// <summary>
        /// A container control whose contents are not set anywhere in this class.
        /// </summary>
        protected Welririx.UI.Web.Controls.UserControlContainer uccActFeePaymentSwap;
        /// <summary>
        /// The gFees grid lists fee lines. Its columns run through gcFeeKey, a key column kept
        /// alongside the displayed fee fields.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gFees;
        protected Welririx.UI.Web.Controls.GridColumn gcFeeStatus;
        protected Welririx.UI.Web.Controls.GridColumn gcFeeDesc;
        protected Welririx.UI.Web.Controls.GridColumn gcValue;
        protected Welririx.UI.Web.Controls.GridColumn gcQty;
        protected Welririx.UI.Web.Controls.GridColumn gcAmount;
        protected Welririx.UI.Web.Controls.GridColumn gcFeeAppliedBy;
        protected Welririx.UI.Web.Controls.GridColumn gcAppliedDate;
        protected Welririx.UI.Web.Controls.GridColumn gcBudgetNumber;
        protected Welririx.UI.Web.Controls.GridColumn gcFeeKey;
        /// <summary>
        /// The transaction grid, with columns for amount, type, refund, reason, employee and
        /// authorization.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gFeeTransactions;
        protected Welririx.UI.Web.Controls.GridColumn gcTranNo;
        protected Welririx.UI.Web.Controls.GridColumn gcTranDateTime;
        protected Welririx.UI.Web.Controls.GridColumn gcFeeDescription;
		protected Welririx.UI.Web.Controls.GridColumn gcTranType;
		protected Welririx.UI.Web.Controls.GridColumn gcTranAmt;
        protected Welririx.UI.Web.Controls.GridColumn gcPaymentKey;
        protected Welririx.UI.Web.Controls.GridColumn gcRefundTran;
        protected Welririx.UI.Web.Controls.GridColumn gcBudgetNo;
        protected Welririx.UI.Web.Controls.GridColumn gcReason;
        protected Welririx.UI.Web.Controls.GridColumn gcEmpID;
        protected Welririx.UI.Web.Controls.GridColumn gcAuth;
        /// <summary>
        /// The payments grid keeps the requested amount and the confirmed amount in separate
        /// columns.
        /// </summary>
        protected Welririx.UI.Web.Controls.Grid gFeePayments;
        protected Welririx.UI.Web.Controls.GridColumn gcFeePaymentKey;
        protected Welririx.UI.Web.Controls.GridColumn gcPaymentMethod;
        protected Welririx.UI.Web.Controls.GridColumn gcPaymentStatus;
        protected Welririx.UI.Web.Controls.GridColumn gcPaymentAmount;
		protected Welririx.UI.Web.Controls.GridColumn gcPaymentAmountConfirmed;
        protected Welririx.UI.Web.Controls.GridColumn gcPaymentComments;

		#region Page_Load
		/// <summary>
		/// Empty, so loading the tab changes nothing on its own.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{

		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Initializes the control.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs first, so the Load handler is attached before the Load
			// phase and Page_Load is called on every request.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load+= new System.EventHandler(this.Page_Load);
		}
		#endregion
    }
}
