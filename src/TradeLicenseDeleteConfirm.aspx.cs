using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.CDR.CDRCommon;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// This page is part of Trade Confirm Delete Licensee.
	/// The Trade Licensee will be deleted when click OK.
	/// </summary>
	public class TradeLicenseDeleteConfirm : Welririx.UI.Web.Controls.Page
	{
		#region Protected variables
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.TextButton tbTradeDeleteConfirm;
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
		protected override void OnInit(EventArgs e)
		{
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the base page begins its own initialization.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{

			this.Load += new System.EventHandler(this.Page_Load);

		}

		#endregion
	}
}
