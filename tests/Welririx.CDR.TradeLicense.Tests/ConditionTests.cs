/*
 * Tests for the conditions of a licence, reached through the viewer's conditions tab, a condition
 * grid hosted in another page, and the supervisor override applet. Saving a condition whose type
 * needs a supervisor (posted as "siteplan", stored as type 3) goes through a supervisor page
 * first. That page checks a user name and password before anything is written. Approving both
 * type-2 conditions moves ProcessState from 2 to 3. AddConditionRow writes condition rows straight
 * to the database, and DataRowAssert compares a whole first row.
 */
using System;
using System.Collections;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class ConditionTests : TestSite
	{
		private const string Conditions = "_ctl0_uccTabPages_gConditions";

		private static VisualApplet ConditionsTab(int key)
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", key);
			Show();
			// The conditions grid can only be reached after the tab is switched through
			// LicenseViewerTests.Click.
			return LicenseViewerTests.Click(a, "Rule_swpConditions", "_ctl0_uccTabPages_tpgConditions");
		}

		private static int AddConditionRow(int license, int type)
		{
			// The new key is one more than the current largest, but never below 2. On an empty
			// table IFNULL gives 0, 0 + 1 = 1 and MAX(2, 1) = 2; with keys 2 and 3 present it
			// gives 4.
			DataStore.Execute("INSERT INTO Condition (ConditionKey, TradeLicense, ConditionType) SELECT MAX(2, IFNULL(MAX(ConditionKey), 0) + 1), @p0, @p1 FROM Condition", license, type);
			// Reads back the largest key, which is the row inserted just above.
			return Convert.ToInt32(DataStore.Scalar("SELECT MAX(ConditionKey) FROM Condition"));
		}

		[Fact]
		public void AConditionWhoseTypeNeedsASupervisorIsApprovedOnlyWithASupervisorsPassword()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			VisualApplet viewer = ConditionsTab(key);
			VisualApplet condition = Post(viewer, "OnConditionAdd");
			Assert.Equal("/TradeCondition.aspx", condition.ViewPage);

			// Saving a "siteplan" condition does not write it yet. Because that type needs a
			// supervisor, the supervisor page opens instead.
			VisualApplet supervisor = Post(condition, "OnConditionSave", "_ctl0_ebConditionType", "siteplan", "_ctl0_ebApproval", "MET", "_ctl0_ebAssignedTo", "E200");
			Assert.Equal("/TradeConditionSupervisor.aspx", supervisor.ViewPage);
			Post(supervisor, "OnConditionSuperSave", "_ctl0_ebUserName", "");
			Assert.Equal("A supervisor user name is required", supervisor.ValidationMessages["_ctl0_ebUserName"]);
			// The limited user exists but is not a supervisor, so its name alone is refused.
			Post(supervisor, "OnConditionSuperSave", "_ctl0_ebUserName", "limited");
			Assert.Equal("This user name does not belong to a supervisor", supervisor.ValidationMessages["_ctl0_ebUserName"]);
			Post(supervisor, "OnConditionSuperSave", "_ctl0_ebUserName", "clerk", "_ctl0_ebPassword", "wrong");
			Assert.Equal("Invalid Password", supervisor.ValidationMessages["_ctl0_ebPassword"]);
			// None of the refused attempts wrote a condition.
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM Condition"));

			Post(supervisor, "OnConditionSuperSave", "_ctl0_ebUserName", "clerk", "_ctl0_ebPassword", "clerk");

			// After the accepted save both condition pages close and the viewer is active again.
			Assert.Same(viewer, AppletHost.Active);
			// ApprovedBy comes out as E100, while AssignedTo keeps the posted E200.
			DataRowAssert("SELECT ConditionType, ApprovalCode, IsApproved, ApprovedBy, AssignedTo, IsSupervisorRequired FROM Condition WHERE TradeLicense = @p0",
				key, 3L, "MET", 1L, "E100", "E200", 1L);
		}

		private static void DataRowAssert(string sql, int key, params object[] expected)
		{
			// Compares the full ItemArray of the first row, so the expected values must follow the
			// order of the SELECT list.
			Assert.Equal(expected, DataStore.Query(sql, key).Rows[0].ItemArray);
		}

		[Fact]
		public void SelectedConditionsAreApprovedTogetherAndTheLicenceMovesOn()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			AddConditionRow(key, 2);
			AddConditionRow(key, 2);
			VisualApplet viewer = ConditionsTab(key);
			// An empty selection is refused with a message and opens no approval page.
			Post(viewer, "OnMultiCondApprv", Conditions, "");
			Assert.Contains("At least one condition must be selected.", viewer.Messages);

			// "0,1" checks both rows, and the multi-approval page opens for the pair.
			VisualApplet approve = Post(viewer, "OnMultiCondApprv", Conditions, "0,1");
			Assert.Equal("/TradeConditionMultiApproval.aspx", approve.ViewPage);
			Post(approve, "OnConditionSave", "_ctl0_ebApproval", "WAIVED", "_ctl0_HTMLComments2", "Not needed");

			Assert.Equal(2L, DataStore.Scalar("SELECT COUNT(*) FROM Condition WHERE IsApproved = 1 AND ApprovalCode = 'WAIVED' AND Comments = 'Not needed'"));
			Assert.Equal(3L, DataStore.Scalar("SELECT ProcessState FROM TradeLicense WHERE TradeLicenseKey = @p0", key));

			// A condition whose type needs a supervisor is approved only once a supervisor's name and password are given.
			AddConditionRow(key, 3);
			// Rows 0 and 2 are approved together. Because a chosen condition needs a supervisor,
			// the save goes to the supervisor page, and nothing is written until it is passed.
			approve = Post(ConditionsTab(key), "OnMultiCondApprv", Conditions, "0,2");
			VisualApplet supervisor = Post(approve, "OnConditionSave", "_ctl0_ebApproval", "MET");
			Post(supervisor, "OnConditionSuperSave", "_ctl0_ebUserName", "");
			Assert.Equal("A supervisor user name is required", supervisor.ValidationMessages["_ctl0_ebUserName"]);
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM Condition WHERE ApprovalCode = 'MET'"));
			Post(supervisor, "OnConditionSuperSave", "_ctl0_ebUserName", "clerk", "_ctl0_ebPassword", "clerk");
			// The one supervisor sign-off approves both selected rows.
			Assert.Equal(2L, DataStore.Scalar("SELECT COUNT(*) FROM Condition WHERE IsApproved = 1 AND ApprovalCode = 'MET'"));
		}

		[Fact]
		public void AConditionIsDeletedFromTheLicence()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			AddConditionRow(key, 2);
			int kept = AddConditionRow(key, 2);
			VisualApplet viewer = ConditionsTab(key);

			// Row 0 is checked and delete is posted with the grid as sender. The condition added
			// first goes, and the one held in kept is the only row left.
			AppletHost.Post(viewer, new Hashtable { { Conditions, "0" } }, "OnConditionDelete", Conditions);

			Assert.Equal((long)kept, DataStore.Scalar("SELECT ConditionKey FROM Condition"));
		}

		[Fact]
		public void TheConditionGridThatAReviewPageShowsAddsAndChangesConditions()
		{
			const string Grid = "_ctl0_uccHosted_gConditions";
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			// The condition grid runs inside HostPageApplet, so its events are posted to the host
			// with the grid's control name as sender.
			VisualApplet host = AppletHost.Start("Welririx.UI.Web.HostPageApplet", "Welririx.CDR.TradeLicense.TradeConditionGridApplet", key,
				"CDR/Trade License/License Types/RETAIL/Review/Record Review Results/", "RecordReviewResult");
			Show();

			VisualApplet condition = AppletHost.Post(host, new Hashtable(), "OnConditionAdd", Grid);
			Post(condition, "OnConditionSave", "_ctl0_ebConditionType", "SIGNAGE", "_ctl0_HTMLComments2", "Sign too large");
			Assert.Same(host, AppletHost.Active);
			// The new condition appears in the host's grid, and the host is active again after the
			// save.
			Assert.Equal("SIGNAGE", ((Welririx.UI.Web.Controls.GridState)host.GetControlValueContaining("gConditions")).Table.Rows[0]["Condition.ConditionType.Code"]);

			condition = AppletHost.Post(host, new Hashtable { { Grid, "0" } }, "OnConditionChange", Grid);
			// Approving through save-and-close keeps the comment given when the condition was
			// added. The row ends MET, approved and "Sign too large".
			Post(condition, "OnConditionSaveClose", "_ctl0_ebApproval", "MET");

			Assert.Equal(new object[] { "MET", 1L, "Sign too large" }, DataStore.Query("SELECT ApprovalCode, IsApproved, Comments FROM Condition").Rows[0].ItemArray);
		}

		[Fact]
		public void ASupervisorOverrideMovesTheLicenceToItsNextMilestoneWithTheSupervisorsPassword()
		{
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			AddConditionRow(key, 2);
			// The limited user is signed in with no access rights left. The override still goes
			// through once a supervisor's name and password are posted.
			DataStore.Execute("DELETE FROM AccessRight WHERE UserName = 'limited'");
			SignIn("limited");
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeSupervisorOverrideApplet", key);
			// The page shows the target milestone, REVIEW, before anything is saved.
			Assert.Equal("REVIEW", Show().GetControlValue("_ctl0_ebMilestoneTo"));

			Post(a, "OnSupervisorOverrideSave", "_ctl0_ebUserName", "clerk", "_ctl0_ebPassword", "wrong");
			// The expected text is read from the applet's local strings rather than written into
			// the test.
			Assert.Equal(a.LoadLocalString("InvalidPassword"), a.ValidationMessages["_ctl0_ebPassword"]);
			Assert.Equal(2L, DataStore.Scalar("SELECT ProcessState FROM TradeLicense"));
			Post(a, "OnSupervisorOverrideSave", "_ctl0_ebUserName", "clerk", "_ctl0_ebPassword", "clerk");

			Assert.Equal(3L, DataStore.Scalar("SELECT ProcessState FROM TradeLicense"));
			// A saved override leaves a SupervisorApproval row naming the supervisor and the from
			// and to milestones, 2 and 3.
			DataRowAssert("SELECT Supervisor, MilestoneFrom, MilestoneTo FROM SupervisorApproval WHERE TradeLicense = @p0", key, "clerk", 2L, 3L);
		}
	}
}
