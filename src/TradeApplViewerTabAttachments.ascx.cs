/*
 * Code-behind for a trade license viewer tab control that holds an attachments control along with
 * grids and group boxes for applicants, reviews, inspections, employees, status, conditions and an
 * event log. ASP.NET binds each field to the markup control with the same ID, and the class adds
 * no data loading of its own. OnInit wires only the empty Page_Load, and the four TextChanged
 * handlers at the end are empty and are not attached by InitializeComponent.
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

	/// <summary>
	/// Not abstract, unlike some sibling controls, but it still serves as the base for the compiled
	/// .ascx markup.
	/// </summary>
	public class TradeApplViewerTabAttachments : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.TextBox TextBox1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAddress;
		protected Welririx.UI.Web.Controls.EditBox ebLocation;
		/// <summary>
		/// Grids declared for reviews and inspections; nothing in this class fills them with data.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gReviews;
		protected Welririx.UI.Web.Controls.Grid gInspections;
		protected Welririx.UI.Web.Controls.GridColumn gcApplicantCapacity;
		protected Welririx.UI.Web.Controls.GridColumn gcApplicantCapacityType;
		protected Welririx.UI.Web.Controls.GridColumn gcApplicantCoName;
		protected Welririx.UI.Web.Controls.GridColumn gcPrimaryApplicant;
		protected Welririx.UI.Web.Controls.GridColumn gcApplicantEffective;
		protected Welririx.UI.Web.Controls.GridColumn gcApplicantExpire;
		protected Welririx.UI.Web.Controls.GridColumn gcApplicantComments;
		protected Welririx.UI.Web.Controls.Grid gEmployees;
		protected Welririx.UI.Web.Controls.Grid gEventLog;
		protected Welririx.UI.Web.Controls.GridColumn gcLicenseLogKey;
		protected Welririx.UI.Web.Controls.GridColumn gcLogInspection;
		protected Welririx.UI.Web.Controls.Grid gApplicants;
		protected Welririx.UI.Web.Controls.GroupBox gbProperty;
		protected Welririx.UI.Web.Controls.GroupBox gbStatus;
		protected Welririx.UI.Web.Controls.GroupBox gbReviews;
		protected Welririx.UI.Web.Controls.GroupBox gbInspections;
		protected Welririx.UI.Web.Controls.GroupBox gbEmployee;
		protected Welririx.UI.Web.Controls.GroupBox gbLog;
		protected Welririx.UI.Web.Controls.GroupBox gbApplicants;
		protected Welririx.UI.Web.Controls.Grid gStatus;
		protected Welririx.UI.Web.Controls.NavigationBar nbTradeApplViewer;
		protected Welririx.UI.Web.Controls.GroupBox gbConditions;
		/// <summary>
		/// Attachments control for this tab; nothing in this class configures or loads it.
		/// </summary>
		protected Welririx.UI.Web.Controls.AttachmentsCtl AttachmentsCtl1;
		protected Welririx.UI.Web.Controls.Grid gConditions;
		protected Welririx.UI.Web.Controls.UserControlContainer uccConditionGrid;
		protected System.Web.UI.WebControls.Label Label1;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent runs before base.OnInit so Page_Load is attached before the base
		/// lifecycle continues.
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

		/// <summary>
		/// Empty, and like the three handlers below it is not attached to any control here.
		/// </summary>
		private void ebOccupancyType_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void ebPriority_TextChanged(object sender, System.EventArgs e)
		{

		}

		private void EditBox2_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void ebLicenseType_TextChanged(object sender, System.EventArgs e)
		{
		}
	}
}
