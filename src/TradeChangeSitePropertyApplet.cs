using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Shows the site of a licence: its addresses with its parcels, or with its properties, as the site type
	/// picks; closing goes back to the caller.
	/// </summary>
	public class TradeChangeSitePropertyApplet : ChildVisualApplet
	{
		private const string m_APPL = "TradeLicense";
		private const string m_ADDRESSES = "Addresses";
		private const string m_PARCELS = "Parcels";
		private const string m_PROPERTIES = "Properties";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
			CompList.Add("Welririx.CDR.SiteAddressCollection", m_ADDRESSES);
			CompList.Add("Welririx.CDR.SiteParcelCollection", m_PARCELS);
			CompList.Add("Welririx.CDR.SitePropertyCollection", m_PROPERTIES);
			return res;
		}

		/// <summary>
		/// Loads the licence with its site and opens the parcel page.
		/// </summary>
		public Result InitView(int licenseKey)
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
			license.TradeLicenseKey = licenseKey;
			res = license.LoadByKey();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				res = LoadSite("SiteAddress", m_ADDRESSES, licenseKey);
				res += LoadSite("SiteParcel", m_PARCELS, licenseKey);
				res += LoadSite("SiteProperty", m_PROPERTIES, licenseKey);
				res += OpenWindow(PagePath + "/TradeSiteParcelEdit.aspx", 800, 636);
			}
			else
			{
				res = CloseView(false);
			}
			return res;
		}

		private Result LoadSite(string entity, string id, int licenseKey)
		{
			DBOperativeCollection wheres = new DBOperativeCollection();
			wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", entity + ".CommonApplication", ComparisonOperator.EqualsWithCase, licenseKey));
			return ((ComponentCollection)CompList.GetByID(id)).Load(wheres);
		}

		/// <summary>
		/// Shows the page of the site type picked: parcels or properties.
		/// </summary>
		public Result OnSiteTypeChange()
		{
			Result res = Result.Success;
			if ((string)GetControlValue("ddbSiteType") == "Property")
			{
				res = SetViewPage(PagePath + "/TradeSitePropertyEdit.aspx");
			}
			else
			{
				res = SetViewPage(PagePath + "/TradeSiteParcelEdit.aspx");
			}
			return res;
		}

		public Result OnClose()
		{
			return CloseView();
		}
	}
}
