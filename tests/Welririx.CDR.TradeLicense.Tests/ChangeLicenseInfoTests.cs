/*
 * Tests for the change-information applet that the licence search opens. Each test seeds a licence
 * with licensee contact 2 and category GENERAL, opens the change page through the search grid,
 * then posts save or cancel and reads the TradeLicense row back. A valid save writes category,
 * priority, description and licensee, moves the licensee flag in LicenseContact and hands over to
 * the status applet. A refused category leaves the row as it was.
 */
using System;
using System.Data;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class ChangeLicenseInfoTests : TestSite
	{
		/// <summary>A licence with a licensee, and the change applet opened on it from the search.</summary>
		private static VisualApplet OpenChange(out int key)
		{
			// The licence is added first because its key binds @p0 in the contact and licensee
			// statements below. Contact 3 is seeded only to be the new licensee.
			key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			DataStore.Execute("INSERT INTO Identity (IdentityKey, LastName) VALUES (2, 'Baker'), (3, 'Cooper')");
			DataStore.Execute("INSERT INTO Contact (ContactKey, Identity) VALUES (2, 2), (3, 3)");
			DataStore.Execute("INSERT INTO LicenseContact (ApplicantKey, TradeLicense, Contact, IsLicensee) VALUES (2, @p0, 2, 1)", key);
			DataStore.Execute("UPDATE TradeLicense SET Licensee = 2, LicenseCategory = 'GENERAL' WHERE TradeLicenseKey = @p0", key);
			VisualApplet search = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			// The search is shown before anything is posted. Row 0 of the grid after PerformSearch
			// is the single TL-1001 match, and OnChangeAPInfo opens that row.
			Show();
			Post(search, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-1001");
			Post(search, "OnChangeAPInfo", "_ctl0_SearchEdit_gdSearch", "0");
			VisualApplet a = Show();
			Assert.Equal("/TradeChangeAPInfo.aspx", a.ViewPage);
			return a;
		}

		private static DataRow Licence(int key)
		{
			return DataStore.Query("SELECT * FROM TradeLicense WHERE TradeLicenseKey = @p0", key).Rows[0];
		}

		[Fact]
		public void SavingChangesTheCategoryPriorityDescriptionAndLicensee()
		{
			int key;
			VisualApplet a = OpenChange(out key);
			// The hosted contact control is filled from the current licensee, so it reads Baker
			// before any change.
			Assert.Equal("Baker", AppletHost.Get(a.FindChild("Welririx.Resources.ContactControlApplet").AppletID).GetControlValue("ebLastName"));

			Post(a, "OnTradeChangeAPInfoSave", "_ctl0_ebCategory", "SEASONAL", "_ctl0_PriorityEditBox", "HIGH", "_ctl0_HTMLDescOfWork", "Shoes",
				"_ctl0_UccLicenseContact_ebContactKey", "3");

			DataRow l = Licence(key);
			Assert.Equal("SEASONAL", l["LicenseCategory"]);
			Assert.Equal("HIGH", l["Priority"]);
			Assert.Equal("Shoes", l["Comments"]);
			// Integer columns come back from the store as long, so the expected value is written
			// 3L, not 3.
			Assert.Equal(3L, l["Licensee"]);
			Assert.Equal(3L, DataStore.Scalar("SELECT Contact FROM LicenseContact WHERE TradeLicense = @p0 AND IsLicensee = 1", key));
			VisualApplet status = Show();
			Assert.Equal("Welririx.CDR.TradeLicense.TradeLicenseStatusApplet", status.Moniker);
		}

		[Fact]
		public void AnInvalidCategoryIsRefusedAndCancelKeepsTheLicence()
		{
			int key;
			VisualApplet a = OpenChange(out key);

			Post(a, "OnTradeChangeAPInfoSave", "_ctl0_ebCategory", "MOBILE", "_ctl0_PriorityEditBox", "HIGH");

			Assert.Equal("Invalid License Category", a.ValidationMessages["_ctl0_ebCategory"]);
			Assert.Equal("GENERAL", Licence(key)["LicenseCategory"]);
			Post(a, "OnTradeChangeAPInfoCancel");
			Assert.Equal("GENERAL", Licence(key)["LicenseCategory"]);
			// Priority stays null because the refused save wrote nothing and cancel does not save.
			Assert.Equal(DBNull.Value, Licence(key)["Priority"]);
		}
	}
}
