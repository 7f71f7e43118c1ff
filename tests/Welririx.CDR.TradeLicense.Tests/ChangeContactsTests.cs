/*
 * Tests of the trade-licence contact change flow driven through the applet host: each test seeds
 * licences with the licensee Baker, searches, selects rows and posts events, then checks the
 * stored contacts, the messages and whether the applet is still open.
 */
using System.Collections;
using System.Data;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class ChangeContactsTests : TestSite
	{
		/// <summary>
		/// Decorated name of the applicants grid; PostGrid sends it both as the posted value's key
		/// and as the event source.
		/// </summary>
		private const string Grid = "_ctl0_gApplicants";

		/// <summary>A licence with its licensee (contact Baker).</summary>
		private static int AddLicence(string number, int applicantKey)
		{
			int key = AddLicenseRow(number, 2, "PENDING", 2);
			// INSERT OR IGNORE lets a second licence in the same test reuse identity and contact 2
			// without a duplicate key.
			DataStore.Execute("INSERT OR IGNORE INTO Identity (IdentityKey, LastName) VALUES (2, 'Baker')");
			DataStore.Execute("INSERT OR IGNORE INTO Contact (ContactKey, Identity) VALUES (2, 2)");
			// Licences in one test take different applicant keys, as 2 and 3 below; Contacts sorts
			// by this key.
			DataStore.Execute("INSERT INTO LicenseContact (ApplicantKey, TradeLicense, Contact, IsLicensee) VALUES (@p0, @p1, 2, 1)", applicantKey, key);
			return key;
		}

		private static VisualApplet SearchAndChange(string rows)
		{
			VisualApplet search = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();
			// The prefix TL- lists the seeded licences; rows then picks them by position, as "0"
			// or "0,1".
			Post(search, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-");
			Post(search, "OnChangeApplicants", "_ctl0_SearchEdit_gdSearch", rows);
			// The change handler opens another applet, so Show returns that one rather than the
			// search.
			return Show();
		}

		private static string[] Contacts(int licence)
		{
			return DataStore.Query("SELECT i.LastName FROM LicenseContact l JOIN Contact c ON c.ContactKey = l.Contact JOIN Identity i ON i.IdentityKey = c.Identity WHERE l.TradeLicense = @p0 ORDER BY l.ApplicantKey", licence)
				.Rows.Cast<DataRow>().Select(r => (string)r[0]).ToArray();
		}

		private static VisualApplet PostGrid(VisualApplet a, string handler, string row)
		{
			// The row index is posted as the grid's value and the grid is named as the event
			// source.
			return AppletHost.Post(a, new Hashtable { { Grid, row } }, handler, Grid);
		}

		[Fact]
		public void AContactIsAddedAndRemovedButTheLicenseeIsKept()
		{
			int key = AddLicence("TL-1001", 2);
			VisualApplet a = SearchAndChange("0");
			Assert.Equal("/TradeChangeApplicants.aspx", a.ViewPage);

			VisualApplet edit = PostGrid(a, "OnApplicantRowAdd", "");
			Assert.Equal("/TradeApplicantEdit.aspx", edit.ViewPage);
			Post(edit, "OnTradeLicenseContactEditSave", "_ctl0_uccLicenseContactSwap_ebLastName", "Smith", "_ctl0_ebCapacityType", "OWNER");
			// Saving the edit returns to the change applet and stores Smith as a second contact.
			Assert.Same(a, Show());
			Assert.Equal(new[] { "Baker", "Smith" }, Contacts(key));
			Assert.Equal(2, ((GridState)a.GetControlValue(Grid)).Table.Rows.Count);

			// Row 0 is the licensee Baker; deleting it is refused with a message, so only the
			// later delete of row 1 (Smith) takes effect.
			PostGrid(a, "OnDeleteApplicant", "0");
			Assert.Contains("No Licensee", a.Messages);
			PostGrid(a, "OnDeleteApplicant", "1");
			Post(a, "OnTradeChangeApplicantsFinish");

			Assert.Equal(new[] { "Baker" }, Contacts(key));
			// Finishing closes the applet, so the host no longer finds it by id.
			Assert.Null(AppletHost.Get(a.AppletID));
		}

		[Fact]
		public void AnInactiveLicenceKeepsItsContacts()
		{
			int key = AddLicence("TL-1001", 2);
			DataStore.Execute("UPDATE TradeLicense SET IsInactive = 1 WHERE TradeLicenseKey = @p0", key);
			VisualApplet a = SearchAndChange("0");

			Post(a, "OnTradeChangeApplicantsFinish");

			Assert.Contains("The license is inactive; its contacts cannot be changed.", a.Messages);
			// On an inactive licence, finishing leaves the change applet shown.
			Assert.Same(a, Show());
		}

		[Fact]
		public void OneContactIsAddedToEverySelectedLicence()
		{
			int first = AddLicence("TL-1001", 2);
			int second = AddLicence("TL-1002", 3);
			VisualApplet a = SearchAndChange("0,1");
			// Selecting two rows opens the multi-licence view instead of the single one.
			Assert.Equal("/TradeChangeMultiApplicant.aspx", a.ViewPage);

			Post(a, "OnChangeMultipleApplicants", "_ctl0_uccLicenseContactSwap_ebLastName", "Smith");

			Assert.Equal(new[] { "Baker", "Smith" }, Contacts(first));
			Assert.Equal(new[] { "Baker", "Smith" }, Contacts(second));
			Assert.Null(AppletHost.Get(a.AppletID));
		}
	}
}
