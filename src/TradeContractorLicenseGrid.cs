/*
 * Code-behind for a read-only grid page. It declares the grid, its columns, a navigation bar and a
 * hidden edit box, and its only runtime work is setting the header title. OnInit calls
 * InitializeComponent, which subscribes Page_Load to Load, and then the base OnInit; Page_Load
 * then runs when the page reaches its load stage.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.CDR.Core;
using Welririx.CDR.Core.AppServerless;
using Welririx.CDR.DataSearch;
using Welririx.CDR.ObjectModel;
using Welririx.Common;
using Welririx.CommonErrorMessages;
using Welririx.CommonLabels;
using Welririx.CommonWebUI;
using Welririx.UI.Web.Controls;
using Welririx.WarningMessages;
using Welririx.CDR.Search;

namespace Welririx.CDR.TradeLicense
{
    /// <summary>
    /// Code behind for TradeContractorLicenseGrid.aspx
    /// </summary>
    public class TradeContractorLicenseGrid : Welririx.UI.Web.Controls.Page
    {
        #region Web Form Designer generated code
        /// <summary>
        /// ASP.NET binds these protected fields to the markup controls whose IDs match; this class
        /// only declares them and never reads or changes them.
        /// </summary>
        protected Welririx.UI.Web.Controls.GridColumn GDColSubContractor;
        protected Welririx.UI.Web.Controls.GridColumn GDColPrimary;
        protected Welririx.UI.Web.Controls.GridColumn GDColExpire;
        protected Welririx.UI.Web.Controls.GridColumn GDColEffective;
        protected Welririx.UI.Web.Controls.GridColumn GDColContractor;
        protected Welririx.UI.Web.Controls.GridColumn GDColCapacity;
        protected Welririx.UI.Web.Controls.GridColumn GDColTradeLicenseApplicant;
        protected Welririx.UI.Web.Controls.NavigationBar NBTradeContractorLicenseGrid;
        protected Welririx.UI.Web.Controls.EditBox ebApNumber;	// A Non-Display Control used to pass Ap_Number to other pages
        protected Welririx.UI.Web.Controls.Grid GDTradeContractorLicenseGrid0;
        protected Welririx.UI.Web.Controls.GridColumn GDColApplicantType;

        /// <summary>
        /// There is no IsPostBack check, so the title is set again on every request, postbacks
        /// included.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Generated - Please Do Not Modify This Event Handler
            this.HeaderTitle = "TradeLicenseApplet";
        }

        protected override void OnInit(EventArgs e)
        {
            // This subscribes the handler during initialization, before the load stage, so
            // Page_Load fires on the same request.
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
