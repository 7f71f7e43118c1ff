namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Xml.Serialization;
	using System.ComponentModel;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Core;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.GridViews;
	using CCL=Welririx.Core.CCL;
	using Welririx.Util;

	/// <summary>
	/// Code-behind for the batch task configuration page. TaskScheduleControlApplet reads and
	/// writes its edit boxes by name, so the field names must match the names used there.
	/// </summary>
	public class TaskScheduleControl : System.Web.UI.UserControl
	{
		/// <summary>
		/// Read as LicenseType and written back through the TradeLicense component's LicenseType.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox APTypeEditBox;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseCategory;
		protected Welririx.UI.Web.Controls.EditBox ebPriority;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseeLastName;
		protected Welririx.UI.Web.Controls.EditBox ebNumOfRec;
        protected Welririx.UI.Web.Controls.EditBox ebNumOfDays;
        protected Welririx.UI.Web.Controls.Label lbNumOfDays;
        protected Welririx.UI.Web.Controls.Label lbRecordTitle;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs first so the Load handler is attached before the base init
		/// completes.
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
