/*
 * Covers reviews and inspections created from the licence viewer's tabs, and the applets that
 * record a result for one or more checked rows. Each created item is checked by reselecting its
 * tab and reading a grid column, and stored values are checked in the data store. Recording with
 * no row checked is refused with a message, both from the viewer tab and from the standalone
 * review record applet.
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
	public class ReviewTests : TestSite
	{
		private const string Reviews = "_ctl0_uccTabPages_gReviews";
		private const string Inspections = "_ctl0_uccTabPages_gInspections";

		/// <summary>
		/// Opens the viewer on a licence and selects a tab through its rule handler and tab page
		/// id.
		/// </summary>
		private static VisualApplet ViewerTab(int license, string rule, string tab)
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", license);
			Show();
			return LicenseViewerTests.Click(a, rule, "_ctl0_uccTabPages_" + tab);
		}

		/// <summary>The values of a grid column, the tab opened again as the page shows it after a reload.</summary>
		private static string[] Column(VisualApplet a, string grid, string bind)
		{
			// Any grid other than Reviews is treated as the inspections grid, so only the two
			// constants are meant here.
			string tab = grid == Reviews ? "tpgReviews" : "tpgInspections";
			LicenseViewerTests.Click(a, grid == Reviews ? "Rule_swpReviews" : "Rule_swpInspections", "_ctl0_uccTabPages_" + tab);
			// Each cell is converted to text, so a null becomes an empty string and numbers
			// compare as strings.
			return ((GridState)a.GetControlValue(grid)).Table.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[bind])).ToArray();
		}

		[Fact]
		public void AReviewCreatedFromTheViewerIsListedAndItsResultRecorded()
		{
			int license = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet viewer = ViewerTab(license, "Rule_swpReviews", "tpgReviews");

			VisualApplet create = Post(viewer, "OnCreateReview");
			// The create applet opens already filled with the viewer's licence number.
			Assert.Equal("TL-1001", create.GetControlValue("ebLicenseNumber"));
			Post(create, "OnSave", "_ctl0_ebReviewType", "Site plan", "_ctl0_ebAssignedTo", "E200", "_ctl0_hcComments", "Check the zone map");
			Assert.Equal(new[] { "Site plan" }, Column(viewer, Reviews, "Review.ReviewType"));

			// An empty selection for the grid is refused with a message.
			Post(viewer, "OnRecordReviewResults", Reviews, "");
			Assert.Contains("Select one or more rows in the list first.", viewer.Messages);

			VisualApplet record = Post(viewer, "OnRecordReviewResults", Reviews, "0");
			// Recording results returns the viewer as the active applet.
			Assert.Same(viewer, Post(record, "OnRecordResults", "_ctl0_ddbReviewResult", "APPROVED", "_ctl0_hcComments", "All fine now"));
			Assert.Equal(new[] { "APPROVED" }, Column(viewer, Reviews, "Review.ReviewResult.Code"));
			// The new comments are appended to the existing ones after two line breaks.
			Assert.Equal("Check the zone map<br /><br />All fine now", DataStore.Scalar("SELECT Comments FROM Review"));
		}

		[Fact]
		public void TheResultOfSeveralInspectionsIsRecordedAtOnce()
		{
			int license = AddLicenseRow("TL-1001", 3, "PENDING", 6);
			VisualApplet viewer = ViewerTab(license, "Rule_swpInspections", "tpgInspections");
			foreach (string type in new[] { "Health", "Fire" })
			{
				// Each inspection is created in its own create applet and saved, two in all.
				Post(Post(viewer, "OnCreateInspection"), "OnSave", "_ctl0_ebInspectionType", type);
			}

			Assert.Equal(2, Column(viewer, Inspections, "InspectionKey").Length);
			// Both rows are checked, and the record page lists both so that one result is applied
			// to each.
			VisualApplet record = Post(viewer, "OnRecordInspectionResults", Inspections, "0,1");
			Assert.Equal(2, ((GridState)record.GetControlValue("_ctl0_gInspections")).Table.Rows.Count);
			Post(record, "OnRecordResults", "_ctl0_ddbInspectionResult", "PASSED");

			Assert.Equal(new[] { "PASSED", "PASSED" }, Column(viewer, Inspections, "Inspection.InspectionResult.Code"));
		}

		[Fact]
		public void RecordingFromTheLicenceReviewListNeedsACheckedRow()
		{
			int license = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			// Two reviews are seeded directly, and only the second has comments.
			DataStore.Execute("INSERT INTO Review (CommonApplication, ReviewType, Comments) VALUES (@p0, 'Site plan', ''), (@p0, 'Signage', 'Check the zone map')", license);
			VisualApplet record = AppletHost.Start("Welririx.CDR.TradeLicense.TradeReviewRecordResultSearchApplet", license);
			Show();

			// No checked row in the record applet's own grid gives the same refusal.
			Post(record, "OnRecordResults", "_ctl0_ddbReviewResult", "DENIED", "_ctl0_gReviews", "");
			Assert.Contains("Select one or more rows in the list first.", record.Messages);

			Post(record, "OnRecordResults", "_ctl0_ddbReviewResult", "DENIED", "_ctl0_gReviews", "1");
			// Denying the checked row keeps its existing comments, since no new ones are posted.
			Assert.Equal("Check the zone map", DataStore.Scalar("SELECT Comments FROM Review WHERE ReviewResult = 'DENIED'"));
		}
	}
}
