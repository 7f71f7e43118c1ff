using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Codebehind class for the TradeCondition applet. Implementation is in the TradeConditionApplet
	/// </summary>
	public class TradeCondition : Welririx.UI.Web.Controls.InfoViewerPage
	{
		/// <summary>
		/// Sets the page header on every load, so the title shows on postbacks as well as on the
		/// first request.
		/// </summary>
		void Page_Load(object sender, System.EventArgs e)
		{
			this.HeaderTitle = "Condition";
		}

		#region Web Form Designer generated code

		//Required by the WebForms Designer
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is wired up before
			// the base page starts its own initialisation.
			base.OnInit(e);
		}

		/// <summary>
		/// Method required for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        /// <summary>
        /// Declaration for the control ebConditionType
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebConditionType;
        /// <summary>
        /// Declaration for the control ebApproval
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebApproval;
        /// <summary>
        /// Declaration for the control ebAssignedTo
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebAssignedTo;
        /// <summary>
        /// Declaration for the control HTMLComments2
        /// </summary>
        protected Welririx.UI.Web.Controls.HTMLComments HTMLComments2;
        /// <summary>
        /// Declaration for the control GroupBox5
        /// </summary>
        protected Welririx.UI.Web.Controls.GroupBox GroupBox5;
        /// <summary>
        /// Declaration for the control NBBldgConditions
        /// </summary>
        protected Welririx.UI.Web.Controls.NavigationBar NBBldgConditions;
	}
}
