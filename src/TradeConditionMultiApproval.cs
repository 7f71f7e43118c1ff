namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web;
	using Welririx.Core;
	using ServerControls;
	using Welririx.UI.Web.Events;
	using Welririx.Resources;

	/// <summary>
	/// Page for approving several trade licence conditions at once.
	/// </summary>
	public class TradeConditionMultiApproval : Welririx.UI.Web.Controls.Page
	{
		protected Welririx.UI.Web.Controls.EditBox ebConditionType;
		protected Welririx.UI.Web.Controls.EditBox ebApproval;
		protected Welririx.UI.Web.Controls.EditBox ebAssignedTo;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLComments2;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox5;
		protected Welririx.UI.Web.Controls.NavigationBar NBBldgConditions;

		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The title is set on every load, postbacks included.
			HeaderTitle = "Approve Conditions";
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Initializes the control.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load handler is attached before base.OnInit, so Page_Load is sure to run.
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
