/*
 * Defines an empty user control whose Page_Load handler does nothing. OnInit attaches that handler
 * to Load.
 */
namespace Welririx.CDR.TradeLicense
{
    using Welririx.Security.Authentication;
    using Welririx.Security.Authorization;
    using Welririx.Security.Authorization.Common;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using System;
    using System.Data.Common;
    using System.Web.Security;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Welririx.UI;
    using Welririx.Core;
    using Welririx.CDR.TradeLicense;
    using Welririx.Common.Utilities;

    public class TradeInformationViewerBlank : UserControl
    {
		#region Event Handlers

        #region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
        {
        }
        #endregion

		#endregion

		#region instance vars
        #endregion

		#region Overrides
        /// <summary>
        /// Calls InitializeComponent before base.OnInit, so the handler is attached before base
        /// initialization finishes and before the Load event is raised.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

		#region Initialize Components
		/// <summary>
		/// Its only job is to add Page_Load to the Load event. Nothing else in this control sets up
		/// state.
		/// </summary>
		private void InitializeComponent()
        {
			this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region Constructors

        #endregion

    }
}
