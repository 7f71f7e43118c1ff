using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The TradeCondition control does not use the default condition.ascx functionality (CDRCommon)
	/// It is all located in TradeConditionApplet.cs.
	/// </summary>
	public abstract class TradeConditionGrid : System.Web.UI.UserControl
	{
		/// <summary>
		/// Fields bound by name to the grid and column in the markup; gConditions is the grid ID
		/// that InitInfoViewer reads the state of.
		/// </summary>
		protected Welririx.UI.Web.Controls.GridColumn gcCondTypeKey;
		protected Welririx.UI.Web.Controls.Grid gConditions;

		#region Page Methods

		/// <summary>
		/// Intentionally empty; all condition behaviour is in TradeConditionApplet and this control
		/// only hosts the grid.
		/// </summary>
		void Page_Load(object sender, System.EventArgs e)
		{
		}

		#endregion

		#region Web Form Designer generated code

		//Required by the WebForms Designer
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent wires the Load handler before base.OnInit runs the control's own
			// initialisation.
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

	}
}
