/*
 * Defines a popup page with no behaviour of its own. OnInit attaches an empty Page_Load handler to
 * the Load event before calling the base initialization.
 */
namespace Welririx.CDR.TradeLicense
{
    using Welririx.Core;
    using Welririx.UI;
    using Welririx.UI.Web.Controls;
    using System;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class TradeLicenseCategoryPopup : Welririx.UI.Web.Controls.Page
    {
        #region Event Handlers

        #region Page_Load

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        #endregion

        #region Overrides
        /// <summary>
        /// Calls InitializeComponent first so Page_Load is attached before base initialization
        /// runs.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        #region Initialize Components
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        #region Constructors

        #endregion

        #endregion
    }
}
