using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Security;
using Welririx.Core.Business;



namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Trade license Summary.
	/// If it is displayed as a popup, it will be a flexible window with two buttons on the bottom
	/// </summary>
	public class TradeLicenseStat : Welririx.UI.Web.Controls.Page
	{
		#region protected variables
		protected  Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected  Welririx.UI.Web.Controls.TextButton tbBeginMsg;
		protected  Welririx.UI.Web.Controls.TextButton tbZoomMsg;
		protected  Welririx.UI.Web.Controls.TextButton tbEndMsg;
		protected Welririx.UI.Web.Controls.EditBox ebProcessState;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLProcessStateComments;
		protected Welririx.UI.Web.Controls.Button btCheckStatus;
		protected Welririx.UI.Web.Controls.NavigationBar nbLicenseStatus;
		#endregion


		/// <summary>
		/// Summary of Page_Load
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Event Handlers
		#region Override Methods
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);

		}
		#endregion


		private void InitializeComponent()
		{
			this.tbBeginMsg.Click += new System.EventHandler(this.tbBeginMsg_Click);
			this.HeaderTitle ="Trade License Status";
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Summary of tbBeginMsg_Click
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tbBeginMsg_Click(object sender, System.EventArgs e)
		{

		}
	}
}
