using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web.Controls;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.CDR.TradeLicense;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	///      Code behind page for the TradeGroupParentRelationship applet.  Provides UI rendering for the 
	///      TradeGroupParentRelationship applet.  
	/// </summary>
	public class TradeGroupParentRelationship : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// These fields are tied to controls declared in the markup, and the applet refers to
		/// ebAppNo by its decorated name.
		/// </summary>
		protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Button button3;
		protected Welririx.UI.Web.Controls.EditBox ebAppNo;
		protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
		protected Welririx.UI.Web.Controls.HTMLComments HTMLComments1;
	
		/// <summary>
		/// Page rendering is left to the applet, so nothing is done here on load.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		/// <summary>
		/// InitializeComponent has to run before base.OnInit, so Page_Load is already attached by
		/// the time the page raises its Load event.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Calling the base OnInit keeps the standard ASP.NET control initialisation in place.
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
	}
}
