/*
 * Code-behind for the condition supervisor page, which declares a group box, a navigation bar and
 * user name and password edit boxes. OnInit sets the page ID and attaches an empty Page_Load
 * handler, and only then runs the base initialization.
 */
using System;
using System.ComponentModel;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;
using Welririx.Core.Data;   
using Welririx.Resources;
using Welririx.UI.Web.Data;

namespace Welririx.CDR.TradeLicense
{
	public class TradeConditionSupervisor : Page
	{
		protected GroupBox gbConditionSupervisor;
		protected NavigationBar nbConditionSupervisor;
		protected EditBox ebUserName;
		protected EditBox ebPassword;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}


		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: The code added in this method is necessary for the Welririx Web Form Designer support.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		#region Web Form Designer generated code
		
		private void InitializeComponent()
		{    
			this.ID="TradeConditionSupervisor";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	}
}
