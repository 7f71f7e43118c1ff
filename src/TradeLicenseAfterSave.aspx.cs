using System;

using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Page shown after a licence is saved; all its content comes from the markup controls declared
	/// here.
	/// </summary>
	public class TradeLicenseAfterSave : Welririx.UI.Web.Controls.Page
	{
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.TextTemplate TextTemplate1;
        protected Welririx.UI.Web.Controls.TextTemplate TextTemplate2;
        protected Welririx.UI.Web.Controls.TextTemplate Texttemplate3;
        protected Welririx.UI.Web.Controls.TextTemplate Texttemplate4;
        protected Welririx.UI.Web.Controls.Button btCheckStatus;
        protected Welririx.UI.Web.Controls.TextTemplate ttTitle;
        protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
		    
		}
		 
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent attaches Page_Load, so it has to stay ahead of base.OnInit.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		    this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
