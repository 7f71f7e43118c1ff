/*
 * Tests changing a licence's milestone and status, either singly from the search grid or for
 * several licences of one type at once. It also tests that mixed types and status codes not linked
 * to the type are refused. Changes are checked on the TradeLicense row and in the StatusLog rows
 * written for each licence.
 */
using System;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class StatusTests : TestSite
	{
		private const string SearchGrid = "_ctl0_SearchEdit_gdSearch";

		private static object Field(string table, string column, int key)
		{
			// Quotes the table and column names into the query and takes the key column to be the
			// table name followed by Key; only the key value is a parameter.
			return DataStore.Scalar("SELECT \"" + column + "\" FROM \"" + table + "\" WHERE \"" + table + "Key\" = @p0", key);
		}

		[Fact]
		public void ChangingTheMilestoneAndStatusOfOneLicenceFromTheSearchSavesAndLogsThem()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			VisualApplet search = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();
			Post(search, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-1001");
			// A single selected row opens the single-licence change page.
			VisualApplet change = Post(search, "OnChangeStatusState", SearchGrid, "0");
			Assert.Equal("/TradeChangeStatusState.aspx", change.ViewPage);

			// ISSUED is stored as milestone 4, and the comments go to the status log row for that
			// milestone.
			Post(change, "OnChangeStateStatusSave", "_ctl0_ebProcessStatus", "ISSUED", "_ctl0_ebApplStatus", "ACTIVE", "_ctl0_ddbState", "Open",
				"_ctl0_HTMLStatusLogComments", "Issued at the counter");

			Assert.Equal(4L, Field("TradeLicense", "ProcessState", key));
			Assert.Equal("ACTIVE", Field("TradeLicense", "TradeStatus", key));
			Assert.Equal("Issued at the counter", DataStore.Scalar("SELECT Comments FROM StatusLog WHERE TradeLicense = @p0 AND ProcessState = 4", key));
			// The success message is held as the BeginMessage state of the applet that is active
			// after the save.
			Assert.Contains("Successfully changed the License Status and Milestone for License #", AppletHost.Active.GetStateValue("BeginMessage") as string);
		}

		[Fact]
		public void TheStatusPageOpensWithoutAZoomLink()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			// The status applet is started directly with the licence key and a message, with false
			// or null for the other arguments.
			AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseStatusApplet", false, false, key, "Saved.", null, null, null, null);

			VisualApplet status = Show();

			Assert.Equal("/TradeLicenseStatus.aspx", status.ViewPage);
			// The status page opens and raises no messages.
			Assert.Empty(status.Messages);
		}

		[Fact]
		public void TwoLicencesOfOneTypeChangeAtOnce()
		{
			int first = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			int second = AddLicenseRow("TL-1002", 2, "PENDING", 3);
			VisualApplet search = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();
			Post(search, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-100");
			// Two selected rows open the multi-licence page instead.
			VisualApplet change = Post(search, "OnChangeStatusState", SearchGrid, "0,1");
			Assert.Equal("/TradeChangeMultiStatusMilestone.aspx", change.ViewPage);
			// The status codes offered are those linked to the licences' type.
			Assert.Equal(Convert.ToInt32(DataStore.Scalar("SELECT COUNT(*) FROM StatusCodeLink WHERE LicenseTypeKey = 2")),
				((ITradeStatusCodeCollection)change.CompList.GetByID("StatusCode")).Count);

			// Both licences are changed, and one status log row is written for each.
			Post(change, "OnChangeStateStatusSave", "_ctl0_ebProcessStatus", "ISSUED", "_ctl0_ebApplStatus", "ACTIVE");

			Assert.Equal(4L, Field("TradeLicense", "ProcessState", first));
			Assert.Equal(4L, Field("TradeLicense", "ProcessState", second));
			Assert.Equal("ACTIVE", Field("TradeLicense", "TradeStatus", second));
			Assert.Equal(2L, DataStore.Scalar("SELECT COUNT(*) FROM StatusLog"));
		}

		[Fact]
		public void LicencesOfDifferentTypesOrAStatusNotLinkedToTheTypeAreRefused()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			// Unlinking REVOKED from type 2 makes that status invalid for the first licence.
			DataStore.Execute("DELETE FROM StatusCodeLink WHERE LicenseTypeKey = 2 AND TradeStatusCode = 'REVOKED'");
			VisualApplet search = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();
			Post(search, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL-100");
			// Licences of types 2 and 3 selected together are refused with a message on the search
			// applet.
			Post(search, "OnChangeStatusState", SearchGrid, "0,1");
			Assert.Contains(search.Messages, m => m.Contains("cannot be changed for selected licenses with different license types"));

			// The single change applet is started directly on the first licence.
			VisualApplet change = AppletHost.Start("Welririx.CDR.TradeLicense.TradeChangeStatusStateApplet", key);
			Show();
			Post(change, "OnChangeStateStatusSave", "_ctl0_ebProcessStatus", "REVIEW", "_ctl0_ebApplStatus", "REVOKED");

			// The unlinked code fails validation on the status field, and the stored status stays
			// PENDING.
			Assert.Equal("Invalid Status Code", change.ValidationMessages["_ctl0_ebApplStatus"]);
			Assert.Equal("PENDING", Field("TradeLicense", "TradeStatus", key));
		}
	}
}
