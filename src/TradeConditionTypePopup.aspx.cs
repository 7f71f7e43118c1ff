using System;
using System.ComponentModel;
using System.Web;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Data;
using Welririx.Resources;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Markup class for the condition type search popup: type and description filters, an
	/// effective-only check box and the result grid.
	/// </summary>
	public abstract class TradeConditionTypePopup : System.Web.UI.UserControl
	{
		#region Html Controls
		protected Welririx.UI.Web.Controls.EditBox ebConditionType;
		protected Welririx.UI.Web.Controls.EditBox ebDesc;
		protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
		protected Welririx.UI.Web.Controls.CheckBox cbEffectiveOnly;
		protected Welririx.UI.Web.Controls.Grid gdSearch;
		#endregion 

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: The code added in this method is necessary for the Welririx Web Form Designer support.
			//
			InitializeComponent();
			// The Load handler is wired before base initialization runs.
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
	}
}
