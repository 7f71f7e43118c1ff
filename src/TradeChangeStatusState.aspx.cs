using System;
using System.ComponentModel;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Code-behind for the single-license status and milestone page. Its fields bind to the markup
	/// controls, and the event logic lives in TradeChangeStatusStateApplet.
	/// </summary>
	public class TradeChangeStatusState : Page
	{
		protected NavigationBar nbChangeStateStatus;
		protected EditBox ebApNumber;
		protected EditBox ebProcessStatus;
		protected HTMLComments HTMLStatusLogComments;
		protected GroupBox GroupBox3;
		protected DropDownItem ddiStateOpen;
		protected DropDownItem ddiStateClosed;
		protected DropDownItem ddiStateVoid;
		protected DropDownItem ddiStateDeleted;
		protected DropDownItem ddiStateStopWork;
		protected Button button1;
		protected GroupBox GroupBox1;
		protected EditBox ebApplStatus;
		protected GroupBox GroupBox2;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent must run before base.OnInit, so the title, ID and Load handler are
		/// set before the base page initializes.
		/// </summary>
		override protected void OnInit(EventArgs e)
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
			this.HeaderTitle = "Change License Status/ Milestone";
			this.ID = "ChangeStateStatus";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
