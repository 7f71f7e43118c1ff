/*
 * Code-behind for a user control that shows license information, with no behaviour of its own. The
 * protected fields receive, by matching ID, the controls declared in the markup, and OnInit
 * attaches Page_Load to Load. Since that handler is empty, what the control shows comes from the
 * markup and the controls themselves.
 */
#region Using Directives

using System;
using System.Web;
using System.Web.UI;
using Welririx.Core;
using Welririx.UI.Web.Controls;

#endregion

namespace Welririx.CDR.TradeLicense
{
    public class TradeInformationViewerLicense : System.Web.UI.UserControl
	{
		/// <summary>
		/// These fields must stay protected and keep their names: the class generated from the
		/// markup derives from this one and assigns controls to fields by ID, so a renamed field
		/// stays null.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttAppChangeInfolLink;
		protected Welririx.UI.Web.Controls.HTMLComments htmlComments;
        protected Welririx.UI.Web.Controls.GroupArea GBComments;
        protected Welririx.UI.Web.Controls.UserControlContainer uccEmployee;
		protected Welririx.UI.Web.Controls.GroupArea Grouparea1;
		protected Welririx.UI.Web.Controls.GroupArea GBAdditionalContacts;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAdditionalApplicants;
		protected Welririx.UI.Web.Controls.GroupArea GBAttachment;
		protected Welririx.UI.Web.Controls.UserControlContainer uccAttachment;
		protected Welririx.UI.Web.Controls.GroupArea GBApplDetails;
		protected Welririx.UI.Web.Controls.UserControlContainer uccApplDetails;
        protected Welririx.UI.Web.Controls.EditBox ebLicenseCategory;
        protected Welririx.UI.Web.Controls.EditBox PriorityEditBox;
        protected Welririx.UI.Web.Controls.GroupArea GBAppDesc;
	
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
