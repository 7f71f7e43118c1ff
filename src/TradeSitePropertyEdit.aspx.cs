/*
 * Code-behind for the trade license property edit page. It declares the same controls as the
 * parcel edit page, but with a property ID edit box and property grid columns in place of the
 * parcel ID box. At init it sets the header title and hooks an empty Page_Load, and holds no other
 * logic. ASP.NET fills each field from the markup control whose ID matches its name.
 */
namespace Welririx.CDR.TradeLicense
{
	using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.Core.Data;
    using Welririx.Core.Global;
    using Welririx.Security;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.Search;


    public class TradeSitePropertyEdit : Page
	{
        // Begin Generated Constants
        // End Generated Constants

        // Begin Generated Components
        // End Generated Components

        // Begin Generated Controls
        protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox1;
        protected Welririx.UI.Web.Controls.Button button1;
        protected Welririx.UI.Web.Controls.EditBox APTypeEditBox;
        protected Welririx.UI.Web.Controls.Button btnStartInfo;
        protected Welririx.UI.Web.Controls.GridColumn ParcelID;
        protected Welririx.UI.Web.Controls.GridColumn ParcelName;
        protected Welririx.UI.Web.Controls.GridColumn ParcelType;
        protected Welririx.UI.Web.Controls.GridColumn Version;
        protected Welririx.UI.Web.Controls.GridColumn ParcelKey;
        protected Welririx.UI.Web.Controls.GridColumn Address;
        protected Welririx.UI.Web.Controls.Button btSummary;
        protected Welririx.UI.Web.Controls.DropDownBox ddbSiteType;
        /// <summary>
        /// ebPropertyID and the four gcProperty columns are what this page has in place of the
        /// parcel page's ebParcelID; the other field names are shared with that page.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebPropertyID;
        protected Welririx.UI.Web.Controls.GridColumn gcPropertyKey;
        protected Welririx.UI.Web.Controls.GridColumn gcPropertyID;
        protected Welririx.UI.Web.Controls.GridColumn gcPropertyName;
        protected Welririx.UI.Web.Controls.GridColumn gcPropertyType;
        protected Welririx.UI.Web.Controls.EditBox ebLocation;
        protected Welririx.UI.Web.Controls.Grid gAddressesGrid;
        protected Welririx.UI.Web.Controls.GroupBox gbAddress;
        protected Welririx.UI.Web.Controls.Grid gParcelsGrid;
        protected Welririx.UI.Web.Controls.GroupBox gbParcel;
        protected Welririx.UI.Web.Controls.MapDrawer mdAddressGIS;
        protected Welririx.UI.Web.Controls.GroupBox GroupBox2;
        // End Generated Controls

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so the title and Load handler are set
        /// before the base initialisation.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

		/// <summary>
		/// The title is the same text as on the parcel edit page.
		/// </summary>
		private void InitializeComponent()
		{
            // Page Header
            this.HeaderTitle = "TradeLicense License Parcel";

			this.Load += new System.EventHandler(this.Page_Load);
        }
	}
}
