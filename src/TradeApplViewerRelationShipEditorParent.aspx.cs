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
	/// Parent page of the relationship editor. It uses the same viewer applet as the child page.
	/// </summary>
	public class TradeApplViewerRelationShipEditorParent : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.EditBox ebAppNo;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			base.Applet = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";
			
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			base.Applet = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";
			this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion
	}
}
