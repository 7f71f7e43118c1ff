/*
 * Drives the trade information viewer applet through the test host. Each test seeds licence rows,
 * then starts the applet by its moniker, either on its search page or with a licence key. It then
 * posts handler names with form values and checks the swapped user controls, the licence shown,
 * the messages and the stored rows. Tab labels and grids are read only after the tab page has been
 * selected through LicenseViewerTests.Click.
 */
using System.Collections;
using System.Linq;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class InformationViewerTests : TestSite
	{
		private const string Viewer = "Welririx.CDR.TradeLicense.TradeInformationViewerApplet";
		/// <summary>
		/// Prefix of the control ids of the tab pages nested inside the information swap control; a
		/// tab page or one of its labels is addressed by appending its own id.
		/// </summary>
		private const string Tabs = "_ctl0_uccInformationSwap_uccTabPages_";

		/// <summary>
		/// Reads the licence number of the component the viewer registers as ViewTradeLicense; the
		/// last test shows it is empty when no licence is loaded.
		/// </summary>
		private static string Shown(VisualApplet a)
		{
			return ((ITradeLicense)a.CompList.GetByID("ViewTradeLicense")).LicenseNumber;
		}

		[Fact]
		public void SearchShowsTheLicenceAndItsStatusTabPagingToTheNext()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			AddLicenseRow("TL-2001", 2, "ACTIVE", 4);
			// One log row for the first licence, so its status tab later reports 1 event log
			// entry.
			DataStore.Execute("INSERT INTO Log (LogKey, TradeLicense, LogType) VALUES (2, @p0, 'CALL')", key);
			// Started without a key, so the viewer opens on its search page.
			VisualApplet a = AppletHost.Start(Viewer);
			Assert.Equal("/TradeInformationViewerSearch.aspx", Show().ViewPage);
			// A search with no criteria is refused with a message instead of running.
			Post(a, "OnSearchLicenses");
			Assert.Equal("Enter a license number or contact to search for.", a.Messages.Single());

			// The trailing asterisk matches TL-1001 and TL-1002 but not TL-2001, and the first hit
			// is shown.
			Post(a, "OnSearchLicenses", "_ctl0_SearchEdit_EBLicenseNumber", "TL-100*");
			Assert.Equal("TL-1001", Shown(a));
			Assert.Equal("/TradeInformationViewerSwap.ascx", a.Swaps["_ctl0_uccInformationSwap"]);
			LicenseViewerTests.Click(a, "Rule_swpStatus", Tabs + "tpgStatus");

			Assert.Equal("Status: ACTIVE", a.GetControlValue(Tabs + "labelAppStat1"));
			Assert.Equal("1 event log entries", a.GetControlValueContaining("labelAppEventLog1"));
			Post(a, "OnViewNext");
			Assert.Equal("TL-1002", Shown(a));
			Assert.Equal("Status: PENDING", a.GetControlValue(Tabs + "labelAppStat1"));
			// There are only two hits, so a further next reports the end instead of moving on.
			Post(a, "OnViewNext");
			Assert.Equal("This is the last license found.", a.Messages.Single());
		}

		[Fact]
		public void ReviewAllSwapsTheEventLogGridInAndAnEntryAddedThereShowsThenBack()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			// Started with a key, so it opens on the viewer page instead of the search page.
			VisualApplet a = AppletHost.Start(Viewer, key);
			Assert.Equal("/TradeInformationViewer.aspx", Show().ViewPage);
			LicenseViewerTests.Click(a, "Rule_swpStatus", Tabs + "tpgStatus");

			// Review all swaps the editable event log grid into the tab; OnReturnFromAllEventLog
			// below swaps the text control back.
			Post(a, "OnReviewAllEventLog");
			Assert.Equal("/TradeInformationViewerEventLogGrid.ascx", a.Swaps[Tabs + "uccEventLog"]);
			Post(a, "OngEventLogRowAdd");
			Assert.Equal("/TradeInformationViewerEventLogGridUpdate.aspx", Show().ViewPage);
			// Saving the added row returns to the grid, whose first row now holds the new entry.
			Post(a, "OnClickSaveEventLog", "_ctl0_ebLogType", "VISIT");
			Assert.Equal("VISIT", ((GridState)a.GetControlValueContaining("gEventLog")).Table.Rows[0]["Log.LogType"]);

			Post(a, "OnReturnFromAllEventLog");
			Assert.Equal("/TradeInformationViewerEventLogTxt.ascx", a.Swaps[Tabs + "uccEventLog"]);
			Assert.Equal("1 event log entries", a.GetControlValueContaining("labelAppEventLog1"));
		}

		[Fact]
		public void OfTwoDetailsDeletedOnlyTheOneTheUserMayDeleteGoes()
		{
			// The ViewerTabTests fixture seeds a licence with two details, only one of which the
			// signed-in user may delete.
			VisualApplet a = AppletHost.Start(Viewer, ViewerTabTests.TwoDetailsOnlyOneDeletable());
			Show();
			LicenseViewerTests.Click(a, "Rule_swpLicenseInfo", Tabs + "tpgLicenseInfo");
			Post(a, "OnReviewAllDetails");
			const string grid = Tabs + "uccApplDetails_gridLicenseDetails";

			// Rows 0 and 1 are both checked and deleted in one post; the deletable one goes,
			// leaving detail key 3 and a single validation message for the other.
			AppletHost.Post(a, new Hashtable { { grid, "0,1" } }, "OnDeleteDetail", grid);

			Assert.Equal("3", DataStore.Scalar("SELECT group_concat(LicenseDetailKey) FROM LicenseDetail"));
			Assert.Equal("You may not delete Seating capacity details.", a.ValidationMessages.Values.Single());
		}

		[Fact]
		public void WithoutTheViewRightTheSearchShowsTheBlankBox()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			// The visitor user lacks the view right, so a matching number still shows the blank
			// box and no licence is loaded.
			SignIn("visitor");
			VisualApplet a = AppletHost.Start(Viewer);
			Show();

			Post(a, "OnSearchLicenses", "_ctl0_SearchEdit_EBLicenseNumber", "TL-1001");

			Assert.Equal("/TradeInformationViewerBlankGB.ascx", a.Swaps["_ctl0_uccInformationSwap"]);
			Assert.Equal("", Shown(a));
		}
	}
}
