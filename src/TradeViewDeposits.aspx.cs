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


	/// <summary>
	/// Deposits page for a trade license. The header text is set both in component setup and again
	/// on load.
	/// </summary>
	public class TradeViewDeposits : Page
	{
        // Begin Generated Constants
        // End Generated Constants

        // Begin Generated Components
        // End Generated Components

        // Begin Generated Controls
		protected Welririx.UI.Web.Controls.NavigationBar NBTradeViewDeposits;
        // End Generated Controls

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.HeaderTitle = "TradeLicenseApplet";
		}

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
            InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            // Page Header
             this.HeaderTitle = "TradeLicenseApplet";

			this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
