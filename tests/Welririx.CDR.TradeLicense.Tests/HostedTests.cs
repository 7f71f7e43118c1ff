/*
 * Tests for applets that run hosted in other pages (the browser info panel, the contractor tab and
 * the batch task settings), the category popup of a licence type, and the publish bridge.
 * StartHosted starts an applet through a named entry method with the values a host would pass.
 * AddContractorLicense links a licence to a new Smith identity that carries a contractor ID.
 * Before signing in, the tests narrow the limited user's access by deleting and inserting
 * AccessRight rows.
 */
using System;
using System.Data;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class HostedTests : TestSite
	{
		/// <summary>
		/// Batch settings XML that the task control reads. Its Licensee value must survive a save
		/// that changes other fields.
		/// </summary>
		private const string Config = "<TradeLicenseBatchConfig><LicenseType>RETAIL</LicenseType><LicenseCategory>GENERAL</LicenseCategory>"
			+ "<Priority>NORMAL</Priority><Licensee>Smith</Licensee><nNumOfDays>30</nNumOfDays><nNumOfRecsToCommit>100</nNumOfRecsToCommit></TradeLicenseBatchConfig>";

		/// <summary>A licence whose licensee has this contractor ID.</summary>
		private static int AddContractorLicense(string number, string status, string contractorId)
		{
			int license = AddLicenseRow(number, 2, status, 4);
			// Identity and contact keys are left to the store. The MAX subqueries then pick up the
			// rows just inserted and chain them to the licence.
			DataStore.Execute("INSERT INTO Identity (LastName, ContractorId) VALUES ('Smith', @p0)", contractorId);
			DataStore.Execute("INSERT INTO Contact (Identity) VALUES ((SELECT MAX(IdentityKey) FROM Identity))");
			DataStore.Execute("UPDATE TradeLicense SET Licensee = (SELECT MAX(ContactKey) FROM Contact) WHERE TradeLicenseKey = @p0", license);
			return license;
		}

		[Fact]
		public void TheBrowserPanelShowsTheLicenceStatusOnlyWithTheViewRight()
		{
			int license = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet a = AppletHost.StartHosted("Welririx.CDR.TradeLicense.TradeLicBrowserInfoApplet", "InitViewEx", license, "SearchEdit", "View");
			Assert.Equal("/TradeApplViewerTabStatus.ascx", Show().ViewPage);
			Assert.Equal("ACTIVE", a.GetControlValue("ebStatus"));
			// For a licence that exists, OnTradeApplViewer opens the viewer page.
			Assert.Equal("/TradeLicenseViewer.aspx", Post(a, "OnTradeApplViewer").ViewPage);

			a = AppletHost.StartHosted("Welririx.CDR.TradeLicense.TradeLicBrowserInfoApplet", "InitViewEx", 999999, "SearchEdit", "View");
			Show();
			// For an unknown key the post leaves the same applet in place.
			Assert.Same(a, Post(a, "OnTradeApplViewer"));

			DataStore.Execute("DELETE FROM AccessRight WHERE UserName = 'limited' AND RightPath LIKE '%/View License/%'");
			SignIn("limited");
			// Here the key is passed as a string. With the view rights removed the panel shows the
			// blank page but still fills in the licence number.
			a = AppletHost.StartHosted("Welririx.CDR.TradeLicense.TradeLicBrowserInfoApplet", "InitViewEx", license.ToString(), "SearchEdit", "View");
			Assert.Equal("/TradeApplBrowserInfoBlank.ascx", Show().ViewPage);
			Assert.Equal("TL-1001", a.GetControlValue("ebAPNo"));
		}

		[Fact]
		public void TheContractorTabListsTheContractorsLicencesWhoseStatusTheUserMayView()
		{
			AddContractorLicense("TL-1001", "ACTIVE", "C-1001");
			AddContractorLicense("TL-1002", "SUSPENDED", "C-1001");
			AddContractorLicense("TL-2001", "ACTIVE", "C-2002");
			DataStore.Execute("DELETE FROM AccessRight WHERE UserName = 'limited' AND RightPath LIKE '%/View License/%'");
			// The user may view only ACTIVE licences, so the SUSPENDED TL-1002 is left out.
			// TL-2001 belongs to another contractor.
			DataStore.Execute("INSERT INTO AccessRight (UserName, RightPath) VALUES ('limited', 'CDR/Trade License/Status Codes/License/View License/View/Status/ACTIVE')");
			SignIn("limited");

			VisualApplet a = AppletHost.StartHosted("Welririx.CDR.TradeLicense.TradeAPInfoExternalApplet", "DMTabTradeAppContractor", "SearchEdit", "C-1001");

			Assert.Equal("/TradeAPInfoExternal.ascx", Show().ViewPage);
			GridState g = (GridState)a.GetControlValue("_ctl0_SearchEdit_gTradeAPInfoExternal");
			Assert.Equal(new[] { "TL-1001" }, g.Table.Rows.Cast<DataRow>().Select(r => (string)r["LICENSENUMBER"]).ToArray());
		}

		[Fact]
		public void BatchTaskSettingsAreReadFromTheConfigAndWrittenBackWhenValid()
		{
			VisualApplet a = AppletHost.StartHosted("Welririx.CDR.TradeLicense.TaskScheduleControlApplet", "InitViewEx", 2, "SearchEdit", Config);
			Show();
			Assert.Equal("RETAIL", a.GetControlValue("APTypeEditBox"));
			Assert.Equal("100", a.GetControlValue("ebNumOfRec"));

			Post(a, "OnValidate", "_ctl0_SearchEdit_APTypeEditBox", "", "_ctl0_SearchEdit_ebNumOfRec", "50", "_ctl0_SearchEdit_ebNumOfDays", "7");
			// An empty licence type fails validation, with result code 101.
			Assert.Equal(101, a.LastResult.Code);

			Post(a, "OnValidate", "_ctl0_SearchEdit_APTypeEditBox", "FOOD", "_ctl0_SearchEdit_ebNumOfRec", "50", "_ctl0_SearchEdit_ebNumOfDays", "7");
			// A valid post writes the page fields back into TaskConfig and keeps values the page
			// does not show, such as the licensee.
			string xml = ((TaskScheduleControlApplet)a).TaskConfig;
			Assert.Contains("<LicenseType>FOOD</LicenseType>", xml);
			Assert.Contains("<nNumOfDays>7</nNumOfDays>", xml);
			Assert.Contains("<Licensee>Smith</Licensee>", xml);
		}

		private const string Categories = "_ctl0_gLicenseCategory";

		private static string[] Codes(VisualApplet a)
		{
			GridState g = (GridState)a.GetControlValue(Categories);
			// Codes are sorted so the asserts do not depend on the grid's row order.
			return g.Table.Rows.Cast<DataRow>().Select(r => (string)r["LicenseCategory.Code"]).OrderBy(c => c).ToArray();
		}

		[Fact]
		public void TheCategoryPopupAddsChangesAndDeletesTheCategoriesOfAType()
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseCategoryPopupApplet", "RETAIL", "");
			Show();
			Assert.Equal(new[] { "GENERAL", "SEASONAL" }, Codes(a));

			// New-row fields are posted as grid$new$column. Without a code the row is refused,
			// with the message keyed by grid!gcCode.
			Post(a, "OnRowAdd", Categories, "", Categories + "$new$gcDescription", "Night market");
			Assert.Equal("Enter a code.", a.ValidationMessages[Categories + "!gcCode"]);

			Post(a, "OnRowAdd", Categories, "", Categories + "$new$gcCode", "NIGHT", Categories + "$new$gcDescription", "Night market",
				Categories + "$new$gcDPDescription", "Night", Categories + "$new$gcEffectiveDate", "01/01/2020", Categories + "$new$gcExpireDate", "01/01/2099");
			Show();
			Assert.Equal(new[] { "GENERAL", "NIGHT", "SEASONAL" }, Codes(a));

			// Edits and deletes address rows by position, so NIGHT's index in the unsorted table
			// is looked up first.
			int night = Array.IndexOf(((GridState)a.GetControlValue(Categories)).Table.Rows.Cast<DataRow>().Select(r => (string)r["LicenseCategory.Code"]).ToArray(), "NIGHT");
			Post(a, "OnRowChange", Categories, "", Categories + "$" + night + "$gcDescription", "Night trade");
			Assert.Equal("Night trade", DataStore.Scalar("SELECT Description FROM LicenseCategory WHERE Code = 'NIGHT'"));

			Show();
			// Deleting the row removes the category and its link to the RETAIL type.
			AppletHost.Post(a, new System.Collections.Hashtable { { Categories, night.ToString() } }, "OnRowDelete", Categories);
			Assert.Equal(new[] { "GENERAL", "SEASONAL" }, Codes(a));
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM LicenseTypeCatLink WHERE LicenseCategory = 'NIGHT'"));
			// OnClear empties the code and description fields.
			Post(a, "OnClear", "_ctl0_ebCode", "GEN", "_ctl0_ebDesc", "Gen");
			Assert.Equal(new[] { "", "" }, new[] { a.GetControlValue("ebCode"), a.GetControlValue("ebDesc") });
		}

		[Fact]
		public void ACategoryWithoutDatesIsAddedAndChanged()
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseCategoryPopupApplet", "RETAIL", "");
			Show();

			Post(a, "OnRowAdd", Categories, "", Categories + "$new$gcCode", "NIGHT", Categories + "$new$gcEffectiveDate", "01/01/2020",
				Categories + "$new$gcExpireDate", "");
			// An empty expiry date is stored as NULL.
			Assert.Equal(1L, DataStore.Scalar("SELECT COUNT(*) FROM LicenseCategory WHERE Code = 'NIGHT' AND ExpireDate IS NULL"));

			Show();
			int general = Array.IndexOf(((GridState)a.GetControlValue(Categories)).Table.Rows.Cast<DataRow>().Select(r => (string)r["LicenseCategory.Code"]).ToArray(), "GENERAL");
			// Posting an empty effective date on a change stores it as NULL.
			Post(a, "OnRowChange", Categories, "", Categories + "$" + general + "$gcDescription", "General trade", Categories + "$" + general + "$gcEffectiveDate", "");
			Assert.Equal("General trade", DataStore.Scalar("SELECT Description FROM LicenseCategory WHERE Code = 'GENERAL' AND EffectiveDate IS NULL"));
		}

		[Fact]
		public void ThePublishBridgeReadsTheLicencesThroughItsView()
		{
			AddContractorLicense("TL-1001", "ACTIVE", "C-1001");

			// Select reads the licences through the bridge's view, with the holder name taken from
			// the licensee's identity.
			DataTable rows = new TradePublishPermitBridge(true, false).Select();

			Assert.Equal("TL-1001", rows.Rows[0]["LicenseNumber"]);
			Assert.Equal("Smith", rows.Rows[0]["HolderName"]);
		}
	}
}
