/*
 * Declares the controls of a user control that shows activity and fee balances, last-payment
 * status and action links, deposits, conditions and reviews. ASP.NET binds each protected field to
 * the markup control with the matching ID. OnInit attaches Page_Load through InitializeComponent
 * and then calls the base OnInit. Page_Load is empty, so this class adds no behavior and any text
 * or values come from the markup or from code outside it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.CDR.Core;
using Welririx.WarningMessages;

namespace Welririx.CDR.TradeLicense
{
    /// <summary>
    /// TradeInformationViewerActsFees UserControl - manages adding/delete/swapping/viewing
    /// unit line items for Activity & Fees
    /// </summary>
    public class TradeInformationViewerActsFees : System.Web.UI.UserControl
    {
        /// <summary>
        /// This class never reads or changes these link templates, so their text and visibility
        /// come only from the markup or from other code.
        /// </summary>
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesTransferOverpaymentLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesRefundOverpaymentLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesRefundFeeLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesCreateFeeLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesPayFeesLink;
        /// <summary>
        /// These balance boxes are never filled here. An unpaid, paid or overpaid amount shown in
        /// them is not computed by this class.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebOverPayments;
        protected Welririx.UI.Web.Controls.EditBox ebPaidFees;
        protected Welririx.UI.Web.Controls.EditBox ebUnpaidFees;
        /// <summary>
        /// These containers and group areas are also never touched here. Nothing in this class
        /// loads, swaps, shows or hides their contents.
        /// </summary>
        protected Welririx.UI.Web.Controls.UserControlContainer uccActFeePaymentSwap;
        protected Welririx.UI.Web.Controls.TextTemplate ttVoidLastPaymentLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttReverseLastPaymentLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttLastPaymentTxt;
        protected Welririx.UI.Web.Controls.GroupArea GBFeePayments;
        protected Welririx.UI.Web.Controls.UserControlContainer uccConditions;
        protected Welririx.UI.Web.Controls.GroupArea GBConditions;
        protected Welririx.UI.Web.Controls.UserControlContainer uccReviews;
        protected Welririx.UI.Web.Controls.GroupArea GBReviews;
        protected Welririx.UI.Web.Controls.TextTemplate ttLastPaymentStatus;
        protected Welririx.UI.Web.Controls.EditBox ebPaidDeposits;
        protected Welririx.UI.Web.Controls.EditBox ebDepositBalance;
        protected Welririx.UI.Web.Controls.EditBox ebTotalPaidAtCost;
        protected Welririx.UI.Web.Controls.TextTemplate ttActFeesRefundDepositsLink;
        protected Welririx.UI.Web.Controls.TextTemplate ttReviewAllDeposits;
        protected Welririx.UI.Web.Controls.TextTemplate ttClearDeposits;
        protected Welririx.UI.Web.Controls.GroupArea GBActAndFeesBalances;

        /// <summary>
        /// This handler is intentionally empty, but it must stay subscribed if logic is added,
        /// because it runs only through the wiring in InitializeComponent.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Web Form Designer generated code
        /// <summary>
        /// This calls InitializeComponent first, so Load has a subscriber before the base init and
        /// later page stages run.
        /// </summary>
        override protected void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
