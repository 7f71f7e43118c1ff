/*
 * Code-behind for a page with a fee-transaction grid, a navigation bar and a group box. Its only
 * logic is hooking an empty Page_Load handler during initialization.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Welririx.CDR.TradeLicense
{
    public class TradeViewTransactionBilling : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.Grid gFeeTransactions;
        protected Welririx.UI.Web.Controls.NavigationBar nbBldgWorkBenchEdit;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;

        public TradeViewTransactionBilling()
        {
        }

        private void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            // Hooks the Load handler before base initialization runs.
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(Page_Load);
        }
    }
}
