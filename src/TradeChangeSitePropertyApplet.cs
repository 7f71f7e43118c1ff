using System;
using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Changes the site of a licence: its addresses with its parcels, or with its properties, as the site type
	/// picks. Entries are added and removed on the page; Save stores them, Close leaves the site as it was.
	/// </summary>
	public class TradeChangeSitePropertyApplet : ChildVisualApplet
	{
		private const string m_APPL = "TradeLicense";
		private const string m_ADDRESSES = "Addresses";
		private const string m_PARCELS = "Parcels";
		private const string m_PROPERTIES = "Properties";
		private const string m_NEWADDRESS = "NewAddress";
		private const string m_NEWPARCEL = "NewParcel";
		private const string m_NEWPROPERTY = "NewProperty";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
			CompList.Add("Welririx.CDR.SiteAddressCollection", m_ADDRESSES);
			CompList.Add("Welririx.CDR.SiteParcelCollection", m_PARCELS);
			CompList.Add("Welririx.CDR.SitePropertyCollection", m_PROPERTIES);
			CompList.Add("Welririx.CDR.SiteAddress", m_NEWADDRESS);
			CompList.Add("Welririx.CDR.SiteParcel", m_NEWPARCEL);
			CompList.Add("Welririx.CDR.SiteProperty", m_NEWPROPERTY);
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

		#region adding and removing entries

		/// <summary>
		/// Adds the location typed (bound to the new address) to the addresses.
		/// </summary>
		public Result OnAddAddress()
		{
			return AddSite(m_NEWADDRESS, ((SiteAddress)CompList.GetByID(m_NEWADDRESS)).Address, m_ADDRESSES, "ebLocation", "location");
		}

		public Result OnAddParcel()
		{
			return AddSite(m_NEWPARCEL, ((SiteParcel)CompList.GetByID(m_NEWPARCEL)).ParcelID, m_PARCELS, "ebParcelID", "parcel ID");
		}

		public Result OnAddProperty()
		{
			return AddSite(m_NEWPROPERTY, ((SiteProperty)CompList.GetByID(m_NEWPROPERTY)).PropertyID, m_PROPERTIES, "ebPropertyID", "property ID");
		}

		/// <summary>
		/// Adds the new entry to its collection and starts another; an empty box gets a message and adds nothing.
		/// </summary>
		private Result AddSite(string newID, string value, string id, string box, string what)
		{
			Result res = Result.Success;
			if (value.Trim().Length == 0)
			{
				res = SetValidationMessage(box, LoadLocalString("SiteEntryRequired", what));
			}
			else
			{
				IComponent site = (IComponent)CompList.GetByID(newID);
				res = ((ComponentCollection)CompList.GetByID(id)).Add(site);
				CompList.Add(site.GetType().FullName, newID);
			}
			return res;
		}

		public Result OnRemoveAddresses()
		{
			return RemoveChecked("gAddressesGrid", m_ADDRESSES);
		}

		public Result OnRemoveParcels()
		{
			return RemoveChecked("gParcelsGrid", m_PARCELS);
		}

		public Result OnRemoveProperties()
		{
			return RemoveChecked("gParcelsGrid", m_PROPERTIES);
		}

		/// <summary>
		/// Removes the entries of the checked rows of a grid from the collection it shows.
		/// </summary>
		private Result RemoveChecked(string grid, string id)
		{
			Result res = Result.Success;
			ComponentCollection sites = (ComponentCollection)CompList.GetByID(id);
			ArrayList checkedSites = new ArrayList();
			foreach (GridState.GridRow row in ((GridState)GetControlValue(grid)).SelectedRows)
			{
				checkedSites.Add(sites[row.Index]);
			}
			foreach (IComponent site in checkedSites)
			{
				res += sites.Remove(site);
			}
			return res;
		}

		#endregion

		/// <summary>
		/// Stores the site of the licence and closes back to the caller, which reports the update.
		/// </summary>
		public Result OnSave()
		{
			Result res = Result.Success;
			ICommonApplication license = (ICommonApplication)CompList.GetByID(m_APPL);
			res = ((SiteCollection)CompList.GetByID(m_ADDRESSES)).Save(license);
			res += ((SiteCollection)CompList.GetByID(m_PARCELS)).Save(license);
			res += ((SiteCollection)CompList.GetByID(m_PROPERTIES)).Save(license);
			if (res.IsSuccess)
			{
				res = CloseView(true, new object[] { "Save" });
			}
			return res;
		}

		public Result OnClose()
		{
			return CloseView();
		}
	}
}
