using System;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Code-behind for the page that shows a license's status. Its fields bind to the markup
	/// controls, including the status grid and the show-all checkbox.
	/// </summary>
	public class TradeCheckLicenseStatus : Page
	{
		protected NavigationBar nbTradeCheckApplStatus;
		protected EditBox ebAPNo;
		protected EditBox ebLicenseType;
		protected EditBox ebApplTypeDesc;
		protected GridColumn gcTitle;
		protected GridColumn gcItemDescription;
		protected GridColumn gcItemStatus;
		protected Grid gApplStatus;
		protected GridColumn gcType;
		protected GridColumn gcKey;
		protected EditBox ebStatus;
		protected EditBox ebProcessState;
		protected HTMLComments hcComments;
		protected CheckBox cbShowAll;
		protected GridColumn gcStatus;
		protected GroupBox gbStatus;
		protected Button btRefresh;
		protected GroupBox gbApInfo;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so that the Load handler is attached before
		/// the base page initializes.
		/// </summary>
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP .NET Web Form Designer.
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
