/*
 * Tests for the check-status applet, which is started directly on a licence key. It lists
 * conditions, reviews and miscellaneous checks in grids. GridState exposes each grid's summary
 * rows as Table and its detail rows as SubDataSource. An unapproved condition shows Failed and
 * Pending, and after approval and a restart ProcessState moves from 2 to 3. The ShowGrid state
 * value records which grids a licence gets.
 */
using System.Data;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class CheckStatusTests : TestSite
	{
		private const string Applet = "Welririx.CDR.TradeLicense.TradeCheckLicenseStatusApplet";

		private static GridState Conditions(VisualApplet a)
		{
			return (GridState)a.GetControlValue("_ctl0_uccStatusGrids_gCondStatus");
		}

		[Fact]
		public void AnUnapprovedConditionHoldsTheLicenceAtItsMilestoneUntilItIsApproved()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			DataStore.Execute("INSERT INTO Condition (ConditionKey, TradeLicense, ConditionType) VALUES (2, @p0, 2)", key);
			VisualApplet a = AppletHost.Start(Applet, false, key);
			Show();
			Assert.Equal("Failed", Conditions(a).Table.Rows[0]["gcStatusC"]);
			Assert.Equal("Pending", Conditions(a).SubDataSource.Rows[0]["gcStatusC"]);

			DataStore.Execute("UPDATE Condition SET IsApproved = 1, ApprovalCode = 'MET'");
			// Posting the show-all checkbox refreshes the grids, so the approval written straight
			// into the database shows up without a restart.
			Post(a, "OnShowAllChecked", "_ctl0_cbShowAll", "true");
			Assert.Equal("Passed", Conditions(a).Table.Rows[0]["gcStatusC"]);
			Assert.Equal("Successful", Conditions(a).SubDataSource.Rows[0]["gcStatusC"]);

			// Starting the applet again re-evaluates the licence. After the restart the page reads
			// REVIEW and the stored ProcessState is 3.
			AppletHost.Start(Applet, false, key);
			Assert.Equal("REVIEW", Show().GetControlValue("_ctl0_ebProcessState"));
			Assert.Equal(3L, DataStore.Scalar("SELECT ProcessState FROM TradeLicense"));
		}

		[Fact]
		public void AReviewClosedFromTheStatusKeepsShowingOnlyWhatIsOutstanding()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 3);
			// One review has a result and one has none. Only the one without a result, Signage,
			// counts as outstanding.
			DataStore.Execute("INSERT INTO Review (CommonApplication, ReviewType, ReviewResult) VALUES (@p0, 'Zoning', 'APPROVED'), (@p0, 'Signage', NULL)", key);
			VisualApplet a = AppletHost.Start(Applet, false, key);
			Show();
			GridState reviews = (GridState)a.GetControlValue("_ctl0_uccStatusGrids_gRevStatus");
			Assert.Equal(1, reviews.SubDataSource.Rows.Count);

			// The zoom is posted with no row chosen. Afterwards the grid must still hold only the
			// outstanding Signage review.
			Post(a, "ZoomReviewDelegate");

			reviews = (GridState)a.GetControlValue("_ctl0_uccStatusGrids_gRevStatus");
			Assert.Equal(1, reviews.SubDataSource.Rows.Count);
			Assert.Equal("Signage", reviews.SubDataSource.Rows[0]["gcTitleR"]);
		}

		[Fact]
		public void AMilestoneOfAnotherTypeShowsOnlyTheMiscellaneousGrid()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 5);
			VisualApplet a = AppletHost.Start(Applet, false, key);
			Show();

			// For this licence only the miscellaneous flag of ShowGrid is set, and the condition,
			// fee and review flags are all false.
			TradeCheckLicenseStatusApplet.ShowTradeGrid shown = (TradeCheckLicenseStatusApplet.ShowTradeGrid)a.GetStateValue("ShowGrid");
			Assert.True(shown.Miscellaneous);
			Assert.False(shown.Conditions || shown.Fees || shown.Reviews);
		}
	}
}
