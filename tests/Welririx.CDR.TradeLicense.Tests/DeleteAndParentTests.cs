/*
 * Tests for the actions of the licence search grid. They cover delete with its confirm step, the
 * one-row and access checks, linking selected licences to a parent, and opening the status page.
 * Each test seeds licences, searches through Searched and checks grid rows by licence number
 * through Rows, so it never depends on the grid's row order. Results are read from the
 * TradeLicense, ParentChildRelationship and Application tables and from the messages the applets
 * show.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class DeleteAndParentTests : TestSite
	{
		private const string Search = "Welririx.CDR.TradeLicense.SearchTradeLicenseApplet";
		private const string Grid = "_ctl0_SearchEdit_gdSearch";

		/// <summary>The search applet listing the licences whose number holds the text.</summary>
		private VisualApplet Searched(string text)
		{
			VisualApplet a = AppletHost.Start(Search);
			Show();
			// The number field is matched against the text. "TL" lists every seeded licence, while
			// "TL-100" leaves out TL-9000 and TL-9001.
			Post(a, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", text);
			return a;
		}

		/// <summary>The grid's posted value that checks the rows of these licence numbers.</summary>
		private static string Rows(VisualApplet a, params string[] numbers)
		{
			DataTable t = ((GridState)a.GetControlValue(Grid)).Table;
			// Finds each number's row with DataTable.Select, turns it into a row index and joins
			// the indexes with commas, the form the grid posts for checked rows. For example,
			// TL-1001 at row 0 and TL-1002 at row 1 give "0,1". A number not in the grid makes
			// Select return nothing, and [0] throws.
			return string.Join(",", numbers.Select(n => t.Rows.IndexOf(t.Select("[TradeLicense.LicenseNumber] = '" + n + "'")[0])));
		}

		private static long Count(string sql, params object[] args)
		{
			// Converting to long lets the asserts compare with plain numbers whatever numeric type
			// the store returns.
			return Convert.ToInt64(DataStore.Scalar(sql, args));
		}

		[Fact]
		public void DeleteAsksThenRemovesTheLicenceAndSearchesAgain()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 2, "ACTIVE", 4);
			VisualApplet a = Searched("TL");

			// Delete first only opens the confirmation page, and cancelling there leaves the
			// licence in place.
			Post(a, "OnDeleteLicense", Grid, Rows(a, "TL-1001"));
			Assert.Equal("/TradeLicenseDeleteConfirm.aspx", Show().ViewPage);
			Post(a, "OnDeleteConfirmCancel");
			Assert.Equal(1, Count("SELECT COUNT(*) FROM TradeLicense WHERE LicenseNumber = 'TL-1001'"));

			Post(a, "OnDeleteLicense", Grid, Rows(a, "TL-1001"));
			// After OK the applet returns to the search page and searches again, so only TL-1002
			// is listed.
			Post(a, "OnDeleteConfirmOK");

			Assert.Equal("/SearchTradeLicenses.ascx", a.ViewPage);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM TradeLicense WHERE LicenseNumber = 'TL-1001'"));
			Assert.Equal(new[] { "TL-1002" }, ((GridState)a.GetControlValue(Grid)).Table.Rows.Cast<DataRow>().Select(r => (string)r["TradeLicense.LicenseNumber"]));
			Assert.Contains("The license was deleted.", a.Messages);
		}

		[Fact]
		public void AnApplicationWithFeesIsKeptMarkedDeletedAndAParentCannotBeDeleted()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			int child = AddLicenseRow("TL-1002", 2, "ACTIVE", 4);
			// The second licence gets an Application carrying a fee and becomes the child of the
			// first.
			DataStore.Execute("INSERT INTO Application (ApplicationKey) VALUES (7)");
			DataStore.Execute("UPDATE TradeLicense SET Application = 7 WHERE TradeLicenseKey = @p0", child);
			DataStore.Execute("INSERT INTO Fee (FeeKey, Application, Description, Amount) VALUES (2, 7, 'Application fee', 50)");
			DataStore.Execute("INSERT INTO ParentChildRelationship (ParentChildRelationshipKey, ParentLicense, ChildLicense) VALUES (2, @p0, @p1)", key, child);
			VisualApplet a = Searched("TL");

			Post(a, "OnDeleteLicense", Grid, Rows(a, "TL-1001"));
			// A licence that is a parent is refused with a message that starts with its number,
			// and it stays in the table.
			Post(a, "OnDeleteConfirmOK");
			Assert.Contains(a.Messages, m => m.StartsWith("License # TL-1001 cannot be deleted."));
			Assert.Equal(1, Count("SELECT COUNT(*) FROM TradeLicense WHERE TradeLicenseKey = @p0", key));

			Post(a, "OnDeleteLicense", Grid, Rows(a, "TL-1002"));
			Post(a, "OnDeleteConfirmOK");
			// A licence with fees loses its TradeLicense row and its parent link, but its
			// Application row stays with IsDeleted set to 1.
			Assert.Contains("The license has fees; it was marked as deleted.", a.Messages);
			Assert.Equal(0, Count("SELECT COUNT(*) FROM TradeLicense WHERE TradeLicenseKey = @p0", child));
			Assert.Equal(0, Count("SELECT COUNT(*) FROM ParentChildRelationship"));
			Assert.Equal(1, Count("SELECT IsDeleted FROM Application WHERE ApplicationKey = 7"));
		}

		[Fact]
		public void OneRowActionsNeedExactlyOneRowAndTheRight()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 2, "ACTIVE", 4);
			// Looker is given only the lookup right, so it can search but not change a licence.
			DataStore.Execute("INSERT INTO AccessUser (UserName, Employee) VALUES ('looker', 'E200')");
			DataStore.Execute("INSERT INTO AccessRight (UserName, RightPath) VALUES ('looker', 'CDR/Trade License/Status Codes/License/Lookup Licenses/*')");
			SignIn("looker");
			VisualApplet a = Searched("TL");

			// Posting with no row gives the select-first message. Two rows for a one-row action
			// give select-only-one, and the page stays on the search.
			Post(a, "OnChangeAPInfo");
			Assert.Equal(new[] { "Select an entry in the list first." }, a.Messages);
			Post(a, "OnDeleteLicense", Grid, Rows(a, "TL-1001", "TL-1002"));
			Assert.Equal(new[] { "Select only one entry for this action." }, a.Messages);
			Assert.Equal("/SearchTradeLicenses.ascx", a.ViewPage);
			Post(a, "OnChangeAPInfo", Grid, Rows(a, "TL-1001"));
			// With exactly one row chosen the access right is checked, and looker lacks it.
			Assert.Equal(new[] { "You do not have access to change the information of this license." }, a.Messages);
		}

		[Fact]
		public void SetParentLinksEverySelectedLicence()
		{
			int parent = AddLicenseRow("TL-9000", 2, "ACTIVE", 4);
			int expired = AddLicenseRow("TL-9001", 2, "ACTIVE", 4);
			// TL-9001 is made expired so that the look-up below must leave it out.
			DataStore.Execute("UPDATE TradeLicense SET ExpireDateTime = '2020-01-01 00:00:00' WHERE TradeLicenseKey = @p0", expired);
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			VisualApplet a = Searched("TL-100");

			// Both TL-100x licences are checked, and the parent page applies to each of them.
			Post(a, "OnSetParent", Grid, Rows(a, "TL-1001", "TL-1002"));
			VisualApplet p = Show();
			Assert.Equal("/TradeGroupParentRelationship.aspx", p.ViewPage);
			// The number is picked in the look-up, which leaves out expired licences.
			AppletHost.Post(p, new Hashtable { { "_ctl0_ebAppNo", "TL-9*" } }, "ApplicationsPopupWithoutExpired", "_ctl0_ebAppNo");
			VisualApplet popup = Show();
			Post(popup, "PerformSearch");
			DataTable found = ((GridState)popup.GetControlValue("_ctl0_SearchEdit_gdSearch")).Table;
			// TL-9001 matches the "TL-9*" pattern too, but only TL-9000 is found because the other
			// is expired.
			Assert.Equal(new[] { "TL-9000" }, found.Rows.Cast<DataRow>().Select(r => (string)r["TradeLicense.LicenseNumber"]));
			// Selecting row 0 writes the chosen number back into the parent page's field.
			Post(popup, "OnSelect", "_ctl0_SearchEdit_gdSearch", "0");
			Assert.Equal("TL-9000", p.GetControlValue("_ctl0_ebAppNo"));
			Post(p, "OnParentChildSave", "_ctl0_HTMLComments1", "Same owner");

			Assert.Same(a, AppletHost.Active);
			// One relationship is written for each selected child, each with parent TL-9000 and
			// the posted comment.
			Assert.Equal(2, Count("SELECT COUNT(*) FROM ParentChildRelationship WHERE ParentLicense = @p0 AND Comments = 'Same owner'", parent));
		}

		[Fact]
		public void AnUnknownParentOrTheLicenceItselfIsRefusedAndAnExistingLinkGetsTheComments()
		{
			int parent = AddLicenseRow("TL-9000", 2, "ACTIVE", 4);
			int child = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 2, "ACTIVE", 4);
			DataStore.Execute("INSERT INTO ParentChildRelationship (ParentChildRelationshipKey, ParentLicense, ChildLicense, Comments) VALUES (2, @p0, @p1, 'First')", parent, child);
			VisualApplet a = Searched("TL-100");
			Post(a, "OnSetParent", Grid, Rows(a, "TL-1001", "TL-1002"));
			VisualApplet p = Show();

			// An unknown number is refused with the applet's NoAppExists string.
			Post(p, "OnParentChildSave", "_ctl0_ebAppNo", "TL-0000");
			Assert.Equal(p.LoadLocalString("NoAppExists"), p.ValidationMessages["_ctl0_ebAppNo"]);
			// A selected licence cannot be its own parent. The message names it, and the page
			// stays active with no link written.
			Post(p, "OnParentChildSave", "_ctl0_ebAppNo", "TL-1001");
			Assert.Equal("Cannot set the parent relationship with itself. (Application #TL-1001)", p.ValidationMessages["_ctl0_ebAppNo"]);
			Assert.Same(p, AppletHost.Active);
			Assert.Equal(1, Count("SELECT COUNT(*) FROM ParentChildRelationship"));

			Post(p, "OnParentChildSave", "_ctl0_ebAppNo", "TL-9000", "_ctl0_HTMLComments1", "Second");
			// TL-1001 already had a link to this parent, so the save appends the new comment after
			// two BR tags instead of adding a row. TL-1002 gets a new row, making two links.
			Assert.Equal("First<BR><BR>Second", DataStore.Scalar("SELECT Comments FROM ParentChildRelationship WHERE ChildLicense = @p0", child));
			Assert.Equal(2, Count("SELECT COUNT(*) FROM ParentChildRelationship WHERE ParentLicense = @p0", parent));
		}

		[Fact]
		public void TheStatusPageOpensTheLicenceAndItsCheck()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet a = AppletHost.Start(Search);
			Show();
			// A change applet closes with its messages.
			AppletHost.Invoke(a, "OnCallLicenseStatus", new object[] { key, null, true, true, key, "Saved.", "TL-1001", "Done.",
				"Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", key });
			VisualApplet s = Show();
			Assert.Equal("/TradeLicenseStatus.aspx", s.ViewPage);
			// The status page shows ISSUED as this licence's process state.
			Assert.Equal("ISSUED", s.GetControlValue("_ctl0_ebProcessState"));

			// The viewer and the check are other jobs: only that they open is checked here.
			AppletHost.Post(s, null, "OnZoom", "_ctl0_tbZoomMsg", false);
			Assert.Equal("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", AppletHost.Active.Moniker);
			// Active is set back to the status page so its second button can be posted after the
			// viewer took over.
			AppletHost.Active = s;
			AppletHost.Post(s, null, "OnCheckStatus", "_ctl0_btCheckStatus", false);
			Assert.Equal("Welririx.CDR.TradeLicense.TradeCheckLicenseStatusApplet", AppletHost.Active.Moniker);
		}
	}
}
