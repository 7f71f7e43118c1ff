/*
 * Declares the license type popup control: an effective-only check box, application type and
 * description edit boxes, and a search grid within a search layout. Its only code attaches an
 * empty Load handler during initialization.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Welririx.Core;
using Welririx.Core.Security;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.CDR.CDRCommon;


namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Summary description for TradeLicenseType.
	/// </summary>
	public  class TradeLicenseTypePopup : System.Web.UI.UserControl
	{

		#region Protected variables
		protected Welririx.UI.Web.Controls.CheckBox ckEffectiveOnly;
		protected Welririx.UI.Web.Controls.Grid gdSearch;
    protected Welririx.UI.Web.Controls.EditBox ebApplType;
    protected Welririx.UI.Web.Controls.EditBox ebDescript;
    protected Welririx.UI.Web.Controls.SearchGridLayout cvDiv;
    #endregion

    /// <summary>
    /// Page Load Event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Page_Load(object sender, System.EventArgs e)
    {
    }

    #region Override methods
    /// <summary>
    /// Calling InitializeComponent before base.OnInit attaches the Load handler during the Init
    /// phase, ahead of the control's Load.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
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
