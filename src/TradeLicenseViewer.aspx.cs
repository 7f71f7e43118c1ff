/*
 * Code-behind for the trade license viewer page, which declares the page's controls and names
 * TradeLicenseViewerApplet as the applet behind it. OnInit sets Applet, then runs
 * InitializeComponent, which attaches TextChanged handlers to the license type edit boxes and
 * Page_Load to Load. Only then does it call base.OnInit. Page_Load assigns the same Applet name
 * again during Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
    public class TradeLicenseViewer : Welririx.UI.Web.Controls.InfoViewerPage
    {
        /// <summary>
        /// ASP.NET fills each protected control field from the server control with the same ID in
        /// the page markup, so a field stays null when the markup has no such control. That is why
        /// InitializeComponent checks the two edit boxes before attaching handlers.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected NavigationBar NavigationBar1;
        protected Grid gReviews;
        protected Grid gInspections;
        protected GridColumn gcApplicantCapacity;
        protected GridColumn gcApplicantCapacityType;
        protected GridColumn gcApplicantCoName;
        protected GridColumn gcPrimaryApplicant;
        protected GridColumn gcApplicantEffective;
        protected GridColumn gcApplicantExpire;
        protected GridColumn gcApplicantComments;
        protected Grid gEmployees;
        protected Grid gEventLog;
        protected GridColumn gcLicenseLogKey;
        protected GridColumn gcLogInspection;
        protected Grid gApplicants;
        protected Grid gStatus;
        protected Grid gConditions;
        protected NavigationBar nbTradeApplViewer;
        protected AttachmentsCtl AttachmentsCtl1;
        protected EditBox ebAPNo;
        protected EditBox ebLicenseType;
        protected EditBox ebApplTypeDesc;
        protected GroupBox gbApplInfo;
        protected TabPane tpApplInfo;
        protected TabPage tpgApplViewer1;
        protected TabPage tpgApplViewer2;
        protected TabPage tpgApplViewer3;
        protected TabPage tpgApplViewer4;
        protected TabPage tpgApplViewer5;
        protected EditBox ebWorkType;
        protected EditBox ebWorkTypeDesc;
        protected EditBox ebOccupancyType;
        protected EditBox ebOccupancyTypeDesc;
        protected EditBox ebTradeLicenseArea;
        protected EditBox ebLicenseName;
        protected EditBox ebPriority;
        protected EditBox ebPriorityDesc;
        protected EditBox ebNoOfPlans;
        protected EditBox ebNoOfPages;
        protected EditBox ebDeclaredValuation;
        protected EditBox ebParentAPNo;
        protected EditBox ebWorkDesc;
        protected UserControlContainer uccAddress;
        protected EditBox ebLocation;
        protected GroupBox gbProperty;
        protected GroupBox gbApplicants;
        protected EditBox ebState;
        protected EditBox ebProcessStatus;
        protected EditBox ebProcessStatusDesc;
        protected EditBox ebAPExpires;
        protected GroupBox gbStatus;
        protected GroupBox gbReviews;
        protected GroupBox gbInspections;
        protected UserControlContainer uccConditionGrid;
        protected GroupBox gbConditions;
        protected GroupBox gbEmployee;
        protected GroupBox gbLog;
        protected TabPage tpgApplViewer7;
        protected TabPage tpgFees;
        protected MenuCommand mcPayFee;
        protected MenuCommand mcCreateReview;
        protected MenuCommand mcCreateInspection;
        protected MenuCommand mcConfirmPayment;
        protected MenuCommand mcWaiveFee;
        protected MenuCommand mcReversePayment;
        protected MenuCommand mcVoidPayment;
        protected Welririx.UI.Web.Controls.Button btCheckStatus;
        protected TabPage tpgApplViewer8;
        protected UserControlContainer UccLicenseContact;
        protected System.Web.UI.WebControls.Label Label1;

        /// <summary>
        /// Reassigns the same applet name as OnInit when the Load event runs.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            this.Applet = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";
        }

        /// <summary>
        /// Applet is set before base.OnInit so the base page already has the applet name during its
        /// own init. InitializeComponent must run here so its Load handler is attached before the
        /// Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            this.Applet = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";
            InitializeComponent();
            base.OnInit(e);
        }

        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
		
        private void InitializeComponent()
        {
            if (ebLicenseType != null)
            {
                this.ebLicenseType.TextChanged += new System.EventHandler(this.ebLicenseType_TextChanged);
            }
            if (ebApplTypeDesc != null)
            {
                this.ebApplTypeDesc.TextChanged += new System.EventHandler(this.ebApplTypeDesc_TextChanged);
            }
            this.Applet = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void ebOccupancyType_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void ebPriority_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void EditBox2_TextChanged(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Attached to ebLicenseType.TextChanged when that box exists. ASP.NET raises TextChanged
        /// on a postback whose posted text differs from the previous value.
        /// </summary>
        private void ebLicenseType_TextChanged(object sender, System.EventArgs e)
        {

        }

        private void ebApplTypeDesc_TextChanged(object sender, System.EventArgs e)
        {

        }
    }
}
