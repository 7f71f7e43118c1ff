namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Core;
	using Welririx.Core.Business;
	using CCL = Welririx.Core.CCL;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.GridViews;
	using Welririx.Util;


	/// <summary>
	/// Code-behind for the contractor license grid. The applet finds gTradeAPInfoExternal by a
	/// ClientID that ends with this name.
	/// </summary>
	public abstract class TradeAPInfoExternal : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.Grid gTradeAPInfoExternal;
		protected Welririx.UI.Web.Controls.GridColumn gcAddrKey;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that Load is wired first.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
