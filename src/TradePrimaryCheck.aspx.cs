/*
 * Code-behind for the Primary Applicant Confirmation page, which declares a label, a group box, a
 * button and a navigation bar. At init it sets the header title and hooks an empty Page_Load.
 */
namespace Welririx.CDR.TradeLicense
{
	using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.Core.Global;
    using Welririx.Security;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.Search;


    public class TradePrimaryCheck : Page
	{
        // Begin Generated Constants
        // End Generated Constants

        // Begin Generated Components
		protected System.Web.UI.WebControls.Label Label1;

        // End Generated Components

        // Begin Generated Controls
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        /// <summary>
        /// ASP.NET binds these fields to the markup controls whose IDs match the field names.
        /// </summary>
        protected Welririx.UI.Web.Controls.Button button1;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

        // End Generated Controls

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the title and the Load handler are set
        /// before the base initialisation.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

		private void InitializeComponent()
		{
            // Page Header
            this.HeaderTitle = "Primary Applicant Confirmation";

			this.Load += new System.EventHandler(this.Page_Load);
        }
	}
}
