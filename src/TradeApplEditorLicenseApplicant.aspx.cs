/*
 * Code-behind for the page that edits a trade license applicant. On load it reads two query-string
 * values: bDisable equal to "1" hides the owner name label, and any other value shows the
 * OwnerName parameter HTML-encoded in that label. InitializeComponent sets the page header title,
 * attaches an empty TextChanged handler to the comments control, and attaches Page_Load.
 */
namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Core;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.GridViews;
	using Welririx.Util;

	/// <summary>
	/// The grid column and button fields are protected internal, so other code in this assembly can
	/// reach them as well as the markup subclass.
	/// </summary>
	public class TradeApplicantEdit : Page
	{
		protected internal Welririx.UI.Web.Controls.GridColumn ColPrimary;
		protected internal Welririx.UI.Web.Controls.GridColumn ColCapacity;		
		protected internal Welririx.UI.Web.Controls.GridColumn ColOther;
		protected internal Welririx.UI.Web.Controls.GridColumn ColContact;
		protected internal Welririx.UI.Web.Controls.GridColumn ColEffective;
		protected internal Welririx.UI.Web.Controls.GridColumn ColExpire;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected internal Welririx.UI.Web.Controls.Button button2;
		protected internal Welririx.UI.Web.Controls.Button button3;
		protected internal Welririx.UI.Web.Controls.Button button4;
		protected internal Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected internal Welririx.UI.Web.Controls.GridColumn gridColumn2;
		protected internal Welririx.UI.Web.Controls.GridColumn gridColumn3;
		protected internal Welririx.UI.Web.Controls.GridColumn gridColumn4;
		protected internal Welririx.UI.Web.Controls.GridColumn gridColumn5;
		protected Welririx.UI.Web.Controls.DropDownItem ddiContact;
		protected Welririx.UI.Web.Controls.DropDownItem ddiContractor;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.HTMLComments PropOwnerEditComments;
		protected Welririx.UI.Web.Controls.DropDownItem ddiSubcontractor;
		protected Welririx.UI.Web.Controls.EditBox ebCapacityType;
		protected Welririx.UI.Web.Controls.EditBox ebEffectiveDate;
		protected Welririx.UI.Web.Controls.EditBox ebExpireDate;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected System.Web.UI.WebControls.Label TextOwnerName;
		protected Welririx.UI.Web.Controls.DropDownBox ddbLicenseContactType;
		protected Welririx.UI.Web.Controls.UserControlContainer uccLicenseContactSwap;
		protected Welririx.UI.Web.Controls.GroupBox gbOtherLicenseContactComments;
		protected Welririx.UI.Web.Controls.DropDownItem ddiOtherContact;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Both values may be absent, in which case Get returns null.
			string bDisable = Request.QueryString.Get("bDisable");
			string OwnerName = Request.QueryString.Get("OwnerName");
			
			// Only the exact string "1" hides the label; a missing parameter or any other value
			// shows it.
			if (bDisable == "1") 
			{
				TextOwnerName.Visible = false;
				return;
			}
			TextOwnerName.Visible = true;
			// Encoding makes characters such as < and & in the query value display as text instead
			// of being parsed as markup; a missing OwnerName leaves the label empty.
			TextOwnerName.Text = HttpUtility.HtmlEncode(OwnerName);
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs first so the header title and handlers are in place before base
		/// initialization.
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
            ((System.Web.UI.WebControls.TextBox )(this.PropOwnerEditComments)).TextChanged += new System.EventHandler(this.PropOwnerEditComments_TextChanged);
            this.HeaderTitle = "TradeLicense License Applicant";
            this.Load += new System.EventHandler(this.Page_Load);
        }
		#endregion

		/// <summary>
		/// Empty handler; InitializeComponent attaches it by casting PropOwnerEditComments to
		/// TextBox, so the comments control must derive from TextBox.
		/// </summary>
		private void PropOwnerEditComments_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
