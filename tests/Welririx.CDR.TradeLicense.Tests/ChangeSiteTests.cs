/*
 * Drives the site and parcel edit page opened from the search grid. Addresses and parcels are
 * added to the page's lists, and OnSave writes them to SiteAddress and SiteParcel under the
 * licence key. Reopening the page shows the saved entries, so a removal can then be saved in turn.
 */
using System.Data;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class ChangeSiteTests : TestSite
	{
		private static string[] Rows(string sql, int key)
		{
			// Reads column 0 of every row as a string, in the order the query returns them.
			return DataStore.Query(sql, key).Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		/// <summary>Change Site/Property from the search, on the licence found.</summary>
		private static VisualApplet OpenChange(VisualApplet search)
		{
			Post(search, "OnChangeSitePropertyInfo", "_ctl0_SearchEdit_gdSearch", "0");
			VisualApplet a = Show();
			Assert.Equal("/TradeSiteParcelEdit.aspx", a.ViewPage);
			return a;
		}

		[Fact]
		public void AddedAndRemovedEntriesAreSavedAsTheLicencesSite()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			VisualApplet search = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();
			Post(search, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-1001");
			VisualApplet a = OpenChange(search);

			// A blank location is refused with a validation message, and nothing is added to the
			// list.
			Post(a, "OnAddAddress", "_ctl0_ebLocation", " ");
			Assert.Equal("Enter the location to add.", a.ValidationMessages["_ctl0_ebLocation"]);
			Post(a, "OnAddAddress", "_ctl0_ebLocation", "1 Main St");
			Post(a, "OnAddAddress", "_ctl0_ebLocation", "2 Mill Rd");
			Post(a, "OnAddParcel", "_ctl0_ebParcelID", "P-17");
			Post(a, "OnSave");
			Assert.Equal("The update was successful.", Show().Messages.Single());
			Assert.Equal(new[] { "1 Main St", "2 Mill Rd" }, Rows("SELECT Address FROM SiteAddress WHERE CommonApplication = @p0", key));
			Assert.Equal(new[] { "P-17" }, Rows("SELECT ParcelID FROM SiteParcel WHERE CommonApplication = @p0", key));

			a = OpenChange(search);
			// Row 0 of the reopened grid is "1 Main St", so removing it and saving leaves only the
			// second address.
			Post(a, "OnRemoveAddresses", "_ctl0_gAddressesGrid", "0");
			Post(a, "OnSave");
			Assert.Equal(new[] { "2 Mill Rd" }, Rows("SELECT Address FROM SiteAddress WHERE CommonApplication = @p0", key));
		}
	}
}
