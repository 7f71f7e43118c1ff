/*
 * Declares the search controls of the license popup that TradeLicensesPopupApplet loads as
 * TradeLicensesPopup.ascx. These are criteria edit boxes, date ranges and drop-downs in a group
 * box, a result grid in a search layout, menu commands and buttons. The class is abstract and adds
 * no logic beyond fixing its ID and attaching an empty Load handler. The applet reads the criteria
 * back from the submitted control values by name.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.CDR.CDRCommon;
using Welririx.CDR.Common.Base;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Trade License SearchResult page
	/// </summary>
	public abstract class TradeLicensesPopup : System.Web.UI.UserControl
	{
		#region Protected variables
		protected Welririx.UI.Web.Controls.EditBox ebAPNo;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn1;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn2;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn3;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn4;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn5;
		protected Welririx.UI.Web.Controls.GridColumn gridColumn10;
		protected Welririx.UI.Web.Controls.GridColumn gcApplKey;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAddress;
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
        protected Welririx.UI.Web.Controls.DropDownItem ddiApplStatusStopWork;
        protected Welririx.UI.Web.Controls.EditBox ebApNumber;
        protected Welririx.UI.Web.Controls.EditBox ebPriority;
        /// <summary>
        /// OnApplicationStatusPopup reads this value by name, and a non-blank application type
        /// narrows the status code popup to that type. OnLicenseCategoryPopup also passes this
        /// value to the category filter popup.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebApplType;
        protected Welririx.UI.Web.Controls.EditBox ebProcessState;
        /// <summary>
        /// PerformSearch finds this box through a control name ending in ddbApplicantType and
        /// parses its value as an OtherContactType. Only Licensee and Applicant add a contact type
        /// filter.
        /// </summary>
        protected Welririx.UI.Web.Controls.DropDownBox ddbApplicantType;
        protected Welririx.UI.Web.Controls.EditBox ebCapacityType;
        protected Welririx.UI.Web.Controls.EditBox ebLastName;
        protected Welririx.UI.Web.Controls.EditBox ebFirstName;
        protected Welririx.UI.Web.Controls.SearchRange srPermitIssuedDate;
        protected Welririx.UI.Web.Controls.SearchRange srExpireDate;
        protected Welririx.UI.Web.Controls.GroupBox gbSearchCriteria;
        protected Welririx.UI.Web.Controls.Grid gdSearch;
        protected Welririx.UI.Web.Controls.Button button4;
        protected Welririx.UI.Web.Controls.SearchGridLayout RG;
        protected Welririx.UI.Web.Controls.NavigationBar nbSearchTradeAppl;
        /// <summary>
        /// Its current value goes to the category filter popup, together with the application type.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebLicenseCategory;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseeLastName;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseeFirstName;
        protected Welririx.UI.Web.Controls.SearchRange srLicenseDate;
        protected Welririx.UI.Web.Controls.SearchRange srInactiveDate;
        protected Welririx.UI.Web.Controls.EditBox ebApplStatus;
        protected Welririx.UI.Web.Controls.GridColumn gridColumn6;
		#endregion

		/// <summary>
		/// Page Load Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load( object sender, System.EventArgs e)
		{
		}

		#region Override Methods
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so the fixed ID and the Load handler are in
		/// place during the Init phase.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		/// <summary>
		/// A fixed ID keeps the naming-container prefix on the child controls' unique IDs the same
		/// on every request, instead of an automatically generated one.
		/// </summary>
		private void InitializeComponent()
		{
			this.ID = "TradeLicensesPopup";
            this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion

        private void ebWorkType_TextChanged(object sender, System.EventArgs e)
        {

        }

    }
}
