namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Core;
	using Welririx.UI.Web;

	/// <summary>
	/// Code-behind for the placeholder panel. It has the no-access label and a license number box,
	/// and no logic.
	/// </summary>
	public class TradeApplBrowserInfoBlank : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.Label labelNoAccess;
		protected Welririx.UI.Web.Controls.GroupBox GBInformation;
		protected Welririx.UI.Web.Controls.EditBox ebAPNo;

		/// <summary>
		/// Empty handler, kept because InitializeComponent subscribes it to Load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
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
