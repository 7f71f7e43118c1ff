/*
 * Tests starting a new trade licence. StartWithType opens the start applet, fills its tabs and
 * picks a licence type through the type look-up popup. Each test then posts a save and checks the
 * stored licence with its number, contact and details. A save that fails for a missing licensee, a
 * broken constraint or missing numbering setup must leave no licence, licence contact or
 * application rows. The last test starts a copy of a saved licence.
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
	public class StartLicenseTests : TestSite
	{
		/// <summary>
		/// Last name box of the licensee contact control; the name posted here becomes the
		/// licensee's contact when the save succeeds.
		/// </summary>
		private const string Licensee = "_ctl0_uccLicenseContact_ebLastName";

		/// <summary>Starts a licence and picks its type through the type look-up, as the start page does.</summary>
		private static VisualApplet StartWithType(string type)
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseApplet");
			Assert.Equal("/StartTradeLicense.aspx", Show().ViewPage);
			// The tab pane fills its tabs on the page's first showing (tpApplInfo; no live page in a test).
			Post(a, "Rule_swpContacts");
			Post(a, "Rule_swpLicenseInformation");
			Post(a, "OnSelectApplicantsTab");
			// Opens the type look-up; Show returns the popup, and selecting row 0 hands control
			// back to the start applet.
			Post(a, "APTypePopupSearch");
			VisualApplet popup = Show();
			Post(popup, "PerformSearch", "_ctl0_SearchEdit_ebApplType", type);
			Post(popup, "OnSelect", "_ctl0_SearchEdit_gdSearch", "0");
			Assert.Same(a, Show());
			return a;
		}

		/// <summary>The contact control of the start page's licensee.</summary>
		private static VisualApplet ContactOf(VisualApplet a)
		{
			// Resolves the child contact applet's id to the live applet so that its values and
			// validation messages can be read.
			return AppletHost.Get(a.FindChild("Welririx.Resources.ContactControlApplet").AppletID);
		}

		private static DataTable Licences()
		{
			return DataStore.Query("SELECT * FROM TradeLicense ORDER BY TradeLicenseKey");
		}

		[Fact]
		public void SavingALicenceGivesItTheNextNumberTheFirstMilestoneItsContactsAndDetails()
		{
			VisualApplet a = StartWithType("FOOD");

			// First save: numbering gives TL-10001, the licence is stored with milestone 5 and
			// status PENDING, and the FOOD type adds two details.
			Post(a, "OnSaveClick", Licensee, "Baker", "_ctl0_PriorityEditBox", "HIGH", "_ctl0_ebLicenseCategory", "GENERAL", "_ctl0_Comments", "Bakery");

			Assert.Equal("/TradeLicenseAfterSave.aspx", a.ViewPage);
			DataRow l = Licences().Rows.Cast<DataRow>().Single();
			Assert.Equal("TL-10001", l["LicenseNumber"]);
			Assert.Equal(5L, l["ProcessState"]);
			Assert.Equal("PENDING", l["TradeStatus"]);
			Assert.Equal("HIGH", l["Priority"]);
			object contact = DataStore.Scalar("SELECT c.ContactKey FROM Contact c JOIN Identity i ON i.IdentityKey = c.Identity WHERE i.LastName = 'Baker'");
			Assert.Equal(contact, l["Licensee"]);
			Assert.Equal(contact, DataStore.Scalar("SELECT Contact FROM LicenseContact WHERE TradeLicense = @p0 AND IsLicensee = 1", l["TradeLicenseKey"]));
			Assert.Equal(2L, DataStore.Scalar("SELECT COUNT(*) FROM LicenseDetail WHERE TradeLicense = @p0", l["TradeLicenseKey"]));

			// NewApp starts over, and the second saved licence takes the next number, TL-10002.
			Post(a, "NewApp");
			VisualApplet b = StartWithType("RETAIL");
			Post(b, "OnSaveClick", Licensee, "Cooper");
			Assert.Equal("TL-10002", Licences().Rows[1]["LicenseNumber"]);
		}

		[Fact]
		public void ASaveWithoutALicenseeOrThatBreaksAConstraintStoresNothing()
		{
			VisualApplet a = StartWithType("FOOD");

			// With no licensee the start page stays and the contact control reports that a contact
			// is required.
			Post(a, "OnSaveClick");

			Assert.Equal("/StartTradeLicense.aspx", a.ViewPage);
			Assert.Contains("A contact is required.", ContactOf(a).ValidationMessages.Values);

			// With a licensee but no priority, this FOOD licence fails a constraint that is listed
			// in the errors applet, and no licence is stored.
			Post(a, "OnSaveClick", Licensee, "Baker");

			VisualApplet errors = Show();
			Assert.Equal("Welririx.CDR.TradeLicense.StartTradeErrorsApplet", errors.Moniker);
			GridState list = (GridState)errors.GetControlValue("gErrors");
			Assert.Equal(new[] { "Priority is required" }, list.Table.Rows.Cast<DataRow>().Select(r => (string)r["gcMessage"]));
			Assert.Equal(0, Licences().Rows.Count);
		}

		[Fact]
		public void WithoutNumberingTheSaveIsRolledBackAndTheSetUpIsAskedFor()
		{
			// Without a numbering setup every table checked stays empty, so the whole save is
			// undone and a message asks for the setup.
			DataStore.Execute("DELETE FROM LicenseNumberSetup");
			VisualApplet a = StartWithType("RETAIL");

			Post(a, "OnSaveClick", Licensee, "Baker");

			Assert.Contains(a.Messages, m => m.StartsWith("License numbering is not set up"));
			Assert.Equal(0, Licences().Rows.Count);
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM LicenseContact"));
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM Application"));
		}

		[Fact]
		public void NewWithTheSameInformationStartsALicenceFilledFromTheSavedOne()
		{
			VisualApplet a = StartWithType("FOOD");
			Post(a, "OnSaveClick", Licensee, "Baker", "_ctl0_PriorityEditBox", "HIGH", "_ctl0_ebLicenseCategory", "MOBILE");

			// Opens a new start applet filled from the saved licence: it has the same type,
			// category and two details and still carries key 1.
			Post(a, "NewAppSameInfo");

			VisualApplet copy = Show();
			Assert.NotSame(a, copy);
			Assert.Equal("/StartTradeLicense.aspx", copy.ViewPage);
			Assert.Equal("FOOD", copy.GetControlValue("APTypeEditBox"));
			ITradeLicense license = (ITradeLicense)copy.CompList.GetByID("TradeLicense");
			Assert.Equal(1, license.TradeLicenseKey);
			Assert.Equal("MOBILE", license.LicenseCategory.Code);
			Assert.Equal(2, Convert.ToInt32(license.Details.Count));
			// The contact tab has to be filled before the licensee's name can be read from it.
			Post(copy, "Rule_swpContacts");
			Post(copy, "OnSelectApplicantsTab");
			Assert.Equal("Baker", ContactOf(copy).GetControlValue(Licensee));

			// Saving the copy adds a second licence rather than changing the first.
			Post(copy, "OnSaveClick");
			Assert.Equal(2, Licences().Rows.Count);
		}
	}
}
