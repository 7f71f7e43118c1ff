/*
 * Code-behind for a user control that lays out trade license search criteria, a result grid with
 * its columns, and menu commands and buttons, with no search logic of its own. ASP.NET fills each
 * protected field with the markup control whose ID matches its name, so renaming a field or a
 * markup ID on only one side breaks that binding. OnInit calls InitializeComponent, which attaches
 * the empty Page_Load, so at load time the control only renders what its markup declares.
 */
namespace Welririx.CDR.TradeLicense
{
	using System;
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
    using Welririx.Util;

	/// <summary>
	/// Abstract because ASP.NET compiles the .ascx markup into a generated subclass of this type,
	/// so it is never created directly.
	/// </summary>
	public abstract class SearchTradeLicenses : System.Web.UI.UserControl
	{
		/// <summary>
		/// Search criteria inputs; each field is bound by ID to a control in the markup and stays
		/// null if that control is missing.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebAPNo;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn2;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn3;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn4;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn5;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn10;
		protected Welririx.UI.Web.Controls.GridColumn gcApplKey;
		/// <summary>
		/// Result grid whose columns are the GridColumn fields declared above and below.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid	gdSearch;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAddress;
		/// <summary>
		/// Menu commands for acting on a selected result; nothing in this class handles their
		/// clicks.
		/// </summary>
		protected Welririx.UI.Web.Controls.MenuCommand mcChangeSiteProperty;
        protected Welririx.UI.Web.Controls.MenuCommand mcChangeLicenseInfo;
        protected Welririx.UI.Web.Controls.MenuCommand mcChangeStatus;
		protected Welririx.UI.Web.Controls.MenuCommand mcChangeApplicant;
        protected Welririx.UI.Web.Controls.MenuCommand mcChangeApplicants;
        protected Welririx.UI.Web.Controls.MenuCommand mcChangeStatusState;
        protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.DropDownItem ddiApplicantTypeNone;
		protected Welririx.UI.Web.Controls.DropDownItem ddiCapacityNone;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.GroupBox gbSearchCriteria;
		protected Welririx.UI.Web.Controls.NavigationBar nbSearchTradeAppl;
		protected Welririx.UI.Web.Controls.EditBox ebApplType;
		protected Welririx.UI.Web.Controls.EditBox ebPriority;
		protected Welririx.UI.Web.Controls.DropDownBox ddbApplicantType;
        protected Welririx.UI.Web.Controls.EditBox ebLastName;
        protected Welririx.UI.Web.Controls.EditBox ebFirstName;
		protected Welririx.UI.Web.Controls.EditBox ebCapacityType;
        protected Welririx.UI.Web.Controls.EditBox ebApNumber;
        protected Welririx.UI.Web.Controls.EditBox ebProcessState;
        protected Welririx.UI.Web.Controls.DropDownItem ddiApplStatusStopWork;
        protected Welririx.UI.Web.Controls.MenuCommand mcCreateReview;
		protected Welririx.UI.Web.Controls.MenuCommand mcCreateInspection;
		/// <summary>
		/// Date-range criteria, each a from/to pair held in one SearchRange control.
		/// </summary>
		protected Welririx.UI.Web.Controls.SearchRange srPermitIssuedDate;
		protected Welririx.UI.Web.Controls.SearchRange srExpireDate;
		protected Welririx.UI.Web.Controls.GridColumn gcAddress;
		protected Welririx.UI.Web.Controls.UserControlContainer UserControlContainer1;
		protected SearchGridLayout RG;

		#region Web Form Designer generated code

		/// <summary>
		/// InitializeComponent runs before base.OnInit so the Load handler is attached before the
		/// rest of the control lifecycle begins.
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
        /// These fields sit outside the designer region but are bound to markup by ID in the same
        /// way as the ones above.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebLicenseCategory;
        protected Welririx.UI.Web.Controls.SearchRange srLicenseDate;
        protected Welririx.UI.Web.Controls.SearchRange srInactiveDate;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseeLastName;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseeFirstName;
        protected Welririx.UI.Web.Controls.EditBox ebApplStatus;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn6;
        /// <summary>
        /// Empty handler, so loading the control adds no behavior beyond the markup.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Empty, and InitializeComponent does not attach it to any control's TextChanged event.
		/// </summary>
		private void ebWorkType_TextChanged(object sender, System.EventArgs e)
		{

		}
	}
}
