/*
 * Tests the trade licence viewer applet, which opens either on a search page or, given a key,
 * straight on that licence. The tests cover searching by number, by contact and through the number
 * look-up popup. They also cover paging through hits, the header and tab pages, the view right,
 * the visibility of action menu items and the procedure button. Click is shared with the other
 * test classes here to select tab pages, because tab content is read only after that post.
 */
using System.Collections;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class LicenseViewerTests : TestSite
	{
		private const string Viewer = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";

		/// <summary>Clicks a control that passes its value (a tab page its id) to the handler.</summary>
		internal static VisualApplet Click(VisualApplet a, string handler, string source)
		{
			// The control's own id is posted both as its value and as the event source, so the
			// handler receives the id of the tab page that was clicked.
			return AppletHost.Post(a, new Hashtable { { source, source } }, handler, source);
		}

		/// <summary>
		/// Unlike the information viewer's helper, this reads the licence that this viewer
		/// registers as TradeLicense.
		/// </summary>
		private static string Shown(VisualApplet a)
		{
			return ((ITradeLicense)a.CompList.GetByID("TradeLicense")).LicenseNumber;
		}

		[Fact]
		public void SearchShowsTheFirstHitAndPagesThroughTheOthers()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			VisualApplet a = AppletHost.Start(Viewer);
			Assert.Equal("/TradeInformationViewerSearch.aspx", Show().ViewPage);

			// Only the expired check box is set; that counts as criteria, and both licences are
			// found with TL-1001 first.
			Post(a, "OnSearchLicenses", "_ctl0_SearchCheck_cbExpired", true);

			Assert.Equal("TL-1001", Shown(a));
			Assert.Equal("/TradeInformationViewerSwap.ascx", a.Swaps["_ctl0_uccInformationSwap"]);
			Assert.Equal("/TradeLicenseViewerHeader.ascx", a.Swaps["_ctl0_uccInformationSwap_uccHeader"]);
			Assert.Equal("Status: ACTIVE", a.GetControlValueContaining("labelAppStat1"));
			Post(a, "OnViewNext");
			Assert.Equal("TL-1002", Shown(a));
			// The second licence was seeded with 5 as its last argument, which its header shows as
			// the APPLIED milestone.
			Assert.Equal("Milestone: APPLIED", a.GetControlValueContaining("labelAppStat2"));
			Post(a, "OnViewNext");
			Assert.Equal("This is the last license found.", a.Messages.Single());
			// After the end message the viewer is still on the second hit, so previous returns to
			// TL-1001.
			Post(a, "OnViewPrevious");
			Assert.Equal("TL-1001", Shown(a));
		}

		[Fact]
		public void SearchNeedsCriteriaAndSaysWhenNothingMatches()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet a = AppletHost.Start(Viewer);
			Show();

			Post(a, "OnSearchLicenses");
			Assert.Equal("Enter a license number or contact to search for.", a.Messages.Single());

			// When nothing matches, the blank box is swapped in rather than keeping a licence on
			// screen.
			Post(a, "OnSearchLicenses", "_ctl0_SearchEdit_EBLicenseNumber", "TL-9999");
			Assert.Equal("/TradeInformationViewerBlankGB.ascx", a.Swaps["_ctl0_uccInformationSwap"]);

			// Lower-case input still finds TL-1001, so the number match ignores case.
			Post(a, "OnSearchLicenses", "_ctl0_SearchEdit_EBLicenseNumber", "tl-1001");
			Assert.Equal("TL-1001", Shown(a));
		}

		[Fact]
		public void TheNumberPickedInTheLookUpIsSearched()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			VisualApplet a = AppletHost.Start(Viewer);
			Show();

			// The number box is posted empty to open the licence look-up, and Show then returns
			// the popup as the active applet.
			AppletHost.Post(a, new Hashtable { { "_ctl0_SearchEdit_EBLicenseNumber", "" } }, "OnLicenseNoPopup", "_ctl0_SearchEdit_EBLicenseNumber");
			VisualApplet popup = Show();
			Post(popup, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-1002");
			// Picking grid row 0 puts TL-1002 into the viewer's number box, so the following
			// search posts no values of its own.
			Post(popup, "OnSelect", "_ctl0_SearchEdit_gdSearch", "0");
			Post(a, "OnSearchLicenses");

			Assert.Equal("TL-1002", Shown(a));
		}

		[Fact]
		public void ContactCriteriaFindTheLicencesOfTheContact()
		{
			// Two contacts, Baker and Cole, each of whom becomes licensee of one licence below.
			DataStore.Execute("INSERT INTO Identity (IdentityKey, LastName, FirstName) VALUES (2, 'Baker', 'Ann'), (3, 'Cole', 'Ben')");
			DataStore.Execute("INSERT INTO Contact (ContactKey, Identity) VALUES (2, 2), (3, 3)");
			int first = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			int second = AddLicenseRow("TL-1002", 2, "ACTIVE", 4);
			DataStore.Execute("UPDATE TradeLicense SET Licensee = 2 WHERE TradeLicenseKey = @p0", first);
			DataStore.Execute("UPDATE TradeLicense SET Licensee = 3 WHERE TradeLicenseKey = @p0", second);
			VisualApplet a = AppletHost.Start(Viewer);
			Show();

			// A partial lower-case last name matches Cole only, so the second licence is shown.
			Post(a, "OnSearchLicenses", "_ctl0_uccContactSearch_ebContactLastName", "col");

			Assert.Equal("TL-1002", Shown(a));
			// Clear swaps in the blank control and empties the number box.
			Post(a, "OnClear");
			Assert.Equal("/TradeInformationViewerBlank.ascx", a.Swaps["_ctl0_uccInformationSwap"]);
			Assert.Equal("", a.GetControlValue("_ctl0_SearchEdit_EBLicenseNumber"));
		}

		[Fact]
		public void ViewingALicenceShowsItsHeaderAndFillsItsTabs()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			DataStore.Execute("INSERT INTO Log (LogKey, TradeLicense, LogType, Comments) VALUES (2, @p0, 'CALL', 'Called the owner')", key);
			VisualApplet a = AppletHost.Start(Viewer, key);

			// Opened on a key, the viewer shows the licence page and its tab pages, and the header
			// reads RETAIL for licence type 2.
			Assert.Equal("/TradeLicenseViewer.aspx", Show().ViewPage);
			Assert.Equal("/TradeLicenseViewerTabPages.ascx", a.Swaps["_ctl0_uccTabPages"]);
			Assert.Equal("Status: ACTIVE", a.GetControlValueContaining("labelAppStat1"));
			Assert.Equal("RETAIL", a.GetControlValue("_ctl0_uccHeader_ebLicenseType"));

			// The log grid is read once its tab is selected and holds the seeded comment.
			Click(a, "Rule_swpLogs", "_ctl0_uccTabPages_tpgLogs");

			GridState log = (GridState)a.GetControlValue("_ctl0_uccTabPages_gEventLog");
			Assert.Equal("Called the owner", log.Table.Rows[0]["Log.Comments"]);
		}

		[Fact]
		public void WithoutTheViewRightTheLicenceIsNotShown()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			SignIn("visitor");

			VisualApplet a = AppletHost.Start(Viewer, key);
			Show();
			// Without the view right, the header and the tabs are swapped for their no-access and
			// blank controls.
			Assert.Equal("/TradeLicenseViewerHeaderNo.ascx", a.Swaps["_ctl0_uccHeader"]);
			Assert.Equal("/TradeLicenseViewerBlank.ascx", a.Swaps["_ctl0_uccTabPages"]);

			// The same user searching by number gets the blank box and no licence either.
			VisualApplet search = AppletHost.Start(Viewer);
			Show();
			Post(search, "OnSearchLicenses", "_ctl0_SearchEdit_EBLicenseNumber", "TL-1001");
			Assert.Equal("/TradeInformationViewerBlankGB.ascx", search.Swaps["_ctl0_uccInformationSwap"]);
			Assert.Equal("", Shown(search));
		}

		private static bool MenuShows(VisualApplet a, string command)
		{
			// Takes the last visibility command sent for the menu item as the one in effect; Last
			// throws if no command names the item.
			return a.Commands.OfType<CmdSetActionButtonCommandsVisibility>().Last(c => c.MenuCommand == command).Show;
		}

		[Fact]
		public void TheActionMenuFollowsTheMilestoneConstraintAndTheTypesOverride()
		{
			// Both licences are PENDING but differ in type and last argument; the retail one shows
			// both menu items and the food one hides both.
			int retail = AddLicenseRow("TL-1001", 2, "PENDING", 3);
			int food = AddLicenseRow("TL-1002", 3, "PENDING", 6);

			VisualApplet a = AppletHost.Start(Viewer, retail);
			Show();
			Assert.True(MenuShows(a, "mcChangeApplicants"));
			Assert.True(MenuShows(a, "mcSupervisorOverride"));

			VisualApplet b = AppletHost.Start(Viewer, food);
			Show();
			Assert.False(MenuShows(b, "mcChangeApplicants"));
			Assert.False(MenuShows(b, "mcSupervisorOverride"));
		}

		[Fact]
		public void TheProcedureOfTheTypeOpensAndIsOffOnlyWhenBlank()
		{
			int retail = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			int peddler = AddLicenseRow("TL-1002", 4, "PENDING", 8);
			VisualApplet a = AppletHost.Start(Viewer, retail);
			Show();
			// The information button is enabled for the retail licence and, after OpenSOP, the
			// procedure page is shown.
			Assert.Contains(a.Commands, c => c is CmdSetInternalButtonDisabled && ((CmdSetInternalButtonDisabled)c).Button == "btnInformation" && !((CmdSetInternalButtonDisabled)c).Disable);

			Post(a, "OpenSOP");
			Assert.Equal("/TradeViewerSOP.aspx", a.ViewPage);

			VisualApplet b = AppletHost.Start(Viewer, peddler);
			Show();
			// For the type 4 licence the same button is sent as disabled.
			Assert.Contains(b.Commands, c => c is CmdSetInternalButtonDisabled && ((CmdSetInternalButtonDisabled)c).Button == "btnInformation" && ((CmdSetInternalButtonDisabled)c).Disable);
		}
	}
}
