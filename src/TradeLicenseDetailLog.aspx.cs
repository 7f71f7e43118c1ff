/*
 * Declares the log view page that TradeLicenseDetailLogApplet.InitView opens in a 673 by 536
 * window. The page holds a navigation bar, a description edit box and a three-column log grid
 * inside a group box. The class has no data logic of its own; during initialization it only
 * attaches an empty Load handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.CDR.CDRCommon;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Summary description for TradeLicenseDetailLog.
	/// </summary>
	public class TradeLicenseDetailLog : Welririx.UI.Web.Controls.Page
	{
        #region Protected variables
        protected Welririx.UI.Web.Controls.EditBox ebDescription;
        protected Welririx.UI.Web.Controls.NavigationBar nbDetail;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn2;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn3;
        protected Welririx.UI.Web.Controls.Grid gDetailsLog;
        #endregion

        /// <summary>
		/// Page Load Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        #region Override Methods
        /// <summary>
        /// InitializeComponent runs first so the Load handler is attached during initialization,
        /// before the page reaches its load phase and raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
