/*
 * Code-behind for an editable grid page with a check column. It sets the header title twice on
 * each request and otherwise leaves the grid and controls to the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.CDR.Core;
using Welririx.WarningMessages;
using Welririx.CDR.Core.AppServerless;
using Welririx.CDR.ObjectModel;
using Welririx.Common;
using Welririx.CommonErrorMessages;
using Welririx.CommonLabels;
using Welririx.CommonWebUI;
using Welririx.CDR.DataSearch;


namespace Welririx.CDR.TradeLicense
{
    /// <summary>
    /// Code behind for TradeContractorLicenseGridEdit.aspx
    /// </summary>
    public class TradeContractorLicenseGridEdit : Welririx.UI.Web.Controls.Page
    {
        protected Welririx.UI.Web.Controls.NavigationBar NBTradeContractorLicenseGridEdit;
        protected Welririx.UI.Web.Controls.Grid GDTradeContractorLicenseGridEdit0;
        protected Welririx.UI.Web.Controls.EditBox ebApNumber;	// A Non-Display Control used to pass Ap_Number to other pages
        protected Welririx.UI.Web.Controls.GridColumn GDColLicenseCheck;
        /// <summary>
        /// This runs after the init-time assignment, so a normal request ends with the title
        /// "Required Licenses".
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Generated - Please Do Not Modify This Event Handler
            this.HeaderTitle = "Required Licenses";
        }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// This value holds only between init and load, because Page_Load later overwrites it.
        /// </summary>
        private void InitializeComponent()
        {
            this.HeaderTitle = "TradeLicenseApplet";
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
