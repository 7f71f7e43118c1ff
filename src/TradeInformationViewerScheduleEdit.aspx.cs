/*
 * Code-behind for the schedule edit page. It declares the edit boxes, check boxes, group boxes and
 * container that the schedule applet works with by ID, such as ebInspectionType. It sets
 * HeaderTitle both during initialization and again on Load.
 */
namespace Welririx.CDR.TradeLicense
{
    using Welririx.Security.Authorization.Common;
    using Welririx.UI;
    using Welririx.UI.Web.Controls;
    using System;
    using System.Data.Common;
    using System.Security;
    using System.Web;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class TradeInformationViewerScheduleEdit : Welririx.UI.Web.Controls.Page
    {

        #region Controls
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected EditBox ebEffective;
        /// <summary>
        /// This is the box the schedule applet enables for new schedules and fills from the
        /// inspection type popup, finding it by the id "ebInspectionType".
        /// </summary>
        protected EditBox ebInspectionType;
        protected EditBox ebExpire;
        protected EditBox ebAssignTo;
        protected Welririx.UI.Web.Controls.CheckBox cbAutoAssign;
        protected Welririx.UI.Web.Controls.CheckBox cbHold;
        protected UserControlContainer UserControlContainer1;
        protected GroupBox gbRecurrence;
        protected GroupBox GroupBox1;
        protected HTMLComments htmlComments;
        protected GroupBox gbComments;
        protected NavigationBar NBTradeInformationViewerScheduleEdit;
        #endregion

        #region Event Handlers

        /// <summary>
        /// Sets the header title again on Load, to the same value already set in
        /// InitializeComponent.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            HeaderTitle = "TradeLicenseApplet";
        }

        #endregion

        #region Overrides
        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the title is set and the Load handler is
        /// attached before the Load event is raised.
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        #endregion

        #region Initialize Components
        private void InitializeComponent()
        {
            HeaderTitle = "TradeLicenseApplet";
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #endregion

        #region ToolBar

        #endregion
    }
}
