namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Core;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;

	/// <summary>
	/// Confirmation page shown after the applicant edit. It has only a title and static controls.
	/// </summary>
	public class TradeApplicantFinishMsg : Page
	{
		protected System.Web.UI.WebControls.Label Label1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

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
            this.HeaderTitle = "TradeLicense License Applicant - Continue Confirmation";
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
