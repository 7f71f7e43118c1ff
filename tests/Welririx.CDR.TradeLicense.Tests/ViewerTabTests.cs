/*
 * Tests for the trade licence viewer's tabs: related licences, the script that titles the parent
 * and child grids, event logs, licence details, employees and attachments. Each test seeds licence
 * rows through the inherited helpers and drives applets through AppletHost as page requests would.
 * It then checks the view page shown, the grid contents, the validation messages and the stored
 * rows. View opens the viewer on a licence key and clicks one tab. Grid reads a grid's state from
 * under the tab pages prefix.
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
	public class ViewerTabTests : TestSite
	{
		/// <summary>
		/// Starts the viewer applet on a licence key and clicks a tab, passing both the tab id and
		/// its page control id. For example, "Rule_swpLogs" gives "_ctl0_uccTabPages_tpgLogs".
		/// </summary>
		private static VisualApplet View(int key, string tab)
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", key);
			// Shows the view as a page request would, before the tab click is posted to it.
			Show();
			return LicenseViewerTests.Click(a, tab, "_ctl0_uccTabPages_" + tab.Replace("Rule_swp", "tpg"));
		}

		private static GridState Grid(VisualApplet a, string id)
		{
			// Grid ids are given without the tab pages prefix, and the control value is expected
			// to be a GridState.
			return (GridState)a.GetControlValue("_ctl0_uccTabPages_" + id);
		}

		[Fact]
		public void AParentIsLinkedFromTheRelatedRecordsAndASelfLinkIsRefused()
		{
			// Keys start at 2, so this row gets key 2 and the next one gets key 3.
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			int parent = AddLicenseRow("TL-9000", 2, "ACTIVE", 4);
			VisualApplet a = View(key, "Rule_swpRelatedRecords");

			Post(a, "OnParentAdd");
			Assert.Equal("/TradeApplViewerRelationShipEditorParent.aspx", Show().ViewPage);
			// Posting the licence's own number as its parent must be refused, with the message on
			// the number field.
			AppletHost.Post(a, new Hashtable { { "_ctl0_ebAppNo", "TL-1001" }, { "_ctl0_button1", "Parent" } }, "OnParentChildSave", "_ctl0_button1");
			Assert.Equal("A license cannot be its own parent or child.", a.ValidationMessages["_ctl0_ebAppNo"]);
			// "Parent" is the button's posted value, and the comment text travels with the link.
			AppletHost.Post(a, new Hashtable { { "_ctl0_ebAppNo", "TL-9000" }, { "_ctl0_HTMLComments1", "Same owner" }, { "_ctl0_button1", "Parent" } }, "OnParentChildSave", "_ctl0_button1");

			Assert.Equal("/TradeLicenseViewer.aspx", a.ViewPage);
			Assert.Equal("TL-9000", Grid(a, "grParents").Table.Rows[0]["ParentChildRelationship.ParentLicense.LicenseNumber"]);
			// The link is stored with the viewed licence as the child; Scalar returns a long, so
			// the key is widened for the comparison.
			Assert.Equal((long)key, DataStore.Scalar("SELECT ChildLicense FROM ParentChildRelationship WHERE ParentLicense = @p0", parent));
			// The same link must show from the other side, in the parent's children grid.
			VisualApplet other = View(parent, "Rule_swpRelatedRecords");
			Assert.Equal("TL-1001", Grid(other, "grChildren").Table.Rows[0]["ParentChildRelationship.ChildLicense.LicenseNumber"]);
		}

		[Fact]
		public void TheParentAndChildGridTitlesEncodeTheTypeDescriptionForScript()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			// Quotes in the type description must reach the script escaped: Retail "Plus" becomes
			// Retail \"Plus\".
			DataStore.Execute("UPDATE LicenseType SET Description = 'Retail \"Plus\"' WHERE LicenseTypeKey = 2");
			VisualApplet a = View(key, "Rule_swpJobDescription");

			Assert.Contains(a.Commands.OfType<CmdRenderScript>(), c => c.Script.EndsWith("parentGrid.setTitle(\"This Retail \\\"Plus\\\" license has the following licenses as parents:\");"));
		}

		[Fact]
		public void AnEventLogEntryIsAddedAndChanged()
		{
			// A PENDING licence at milestone 2.
			int key = AddLicenseRow("TL-1001", 2, "PENDING", 2);
			VisualApplet a = View(key, "Rule_swpLogs");

			Post(a, "OngEventLogRowAdd");
			Assert.Equal("/TradeViewerEventLogGridUpdate.aspx", Show().ViewPage);
			Post(a, "OnClickSaveEventLog");
			// An empty save yields exactly one message, the one for the missing type.
			Assert.Equal("Type is required.", a.ValidationMessages.Values.Single());
			Post(a, "OnClickSaveEventLog", "_ctl0_ebLogType", "VISIT", "_ctl0_ebLogFromDate", "12/01/2026 09:00", "_ctl0_HTMLComments1", "Site visit");

			Assert.Equal("/TradeLicenseViewer.aspx", a.ViewPage);
			GridState log = Grid(a, "gEventLog");
			Assert.Equal("Site visit", log.Table.Rows[0]["Log.Comments"]);
			// The save is expected to leave a StatusLog row at ProcessState 3 that names the
			// signed-in clerk.
			Assert.Equal("clerk", DataStore.Scalar("SELECT ChangedBy FROM StatusLog WHERE ProcessState = 3"));
			// Selecting row 0 of the event log grid opens that entry for editing.
			AppletHost.Post(a, new Hashtable { { "_ctl0_uccTabPages_gEventLog", "0" } }, "OngEventLogRowChange", "_ctl0_uccTabPages_gEventLog");
			Assert.Equal("VISIT", Show().GetControlValue("_ctl0_ebLogType"));
			// The from-date is read back as the editor shows it and reposted unchanged. The stored
			// value must still read "2026-12-01 09:00:00", as entered in the first save.
			string from = (string)a.GetControlValue("_ctl0_ebLogFromDate");
			Post(a, "OnClickSaveEventLog", "_ctl0_ebLogType", "VISIT", "_ctl0_ebLogFromDate", from, "_ctl0_HTMLComments1", "Second visit");
			Assert.Equal("Second visit", DataStore.Scalar("SELECT Comments FROM Log WHERE TradeLicense = @p0", key));
			Assert.Equal("2026-12-01 09:00:00", DataStore.Scalar("SELECT FromDate FROM Log"));
		}

		[Fact]
		public void ADetailIsAddedEditedInItsWindowWithItsLogAndItsDeleteNeedsTheRight()
		{
			// Licence type 3 at milestone 5, which is the set-up TwoDetailsOnlyOneDeletable also
			// uses.
			int key = AddLicenseRow("TL-1001", 3, "PENDING", 5);
			VisualApplet a = View(key, "Rule_swpLicenseDetails");

			Post(a, "OnAddDetail");
			VisualApplet popup = Show();
			GridState types = (GridState)popup.GetControlValue("_ctl0_SearchEdit_gDetailTypes");
			// The type popup lists two types in this order, so index "1" picks Kitchen equipment.
			Assert.Equal(new[] { "Seating capacity", "Kitchen equipment" }, types.Table.Rows.Cast<DataRow>().Select(r => (string)r["LicenseDetailType.Description"]));
			Post(popup, "OnSelect", "_ctl0_SearchEdit_gDetailTypes", "1");
			// Selecting closes the popup and makes the viewer active again.
			Assert.Same(a, Show());
			GridState details = Grid(a, "gridLicenseDetails");
			Assert.Equal("Kitchen equipment", details.Table.Rows.Cast<DataRow>().Single()["LicenseDetail.LicenseDetailType.Description"]);

			// Posting the detail applet's type name as the handler opens row 0 in its own window.
			AppletHost.Post(a, new Hashtable { { "_ctl0_uccTabPages_gridLicenseDetails", "0" } }, "Welririx.CDR.TradeLicense.TradeLicenseViewerDetailApplet", "_ctl0_uccTabPages_gridLicenseDetails");
			VisualApplet detail = Show();
			Assert.Equal("/TradeLicenseViewerDetail.aspx", detail.ViewPage);
			LicenseViewerTests.Click(detail, "Rule_swpComments", "_ctl0_tbComment");
			Post(detail, "OnSave", "_ctl0_hcComments", "Six burners");
			AppletHost.Post(detail, new Hashtable(), "Welririx.CDR.TradeLicense.TradeLicenseDetailLogApplet", "_ctl0_lblDetailLog");
			VisualApplet log = Show();
			Assert.Equal("/TradeLicenseDetailLog.aspx", log.ViewPage);
			// Saving the comment writes a log line of the form "Comments: <text>".
			Assert.Equal("Comments: Six burners", ((GridState)log.GetControlValue("_ctl0_gDetailsLog")).Table.Rows[0]["LicenseDetailLog.Description"]);
			// The log window and the detail window are closed in turn, which brings back the
			// viewer.
			Post(log, "CloseView");
			Post(detail, "OnClose");
			Assert.Same(a, Show());

			// The same detail row must be refused for the limited user and deleted for the clerk,
			// with no messages.
			SignIn("limited");
			VisualApplet b = View(key, "Rule_swpLicenseDetails");
			AppletHost.Post(b, new Hashtable { { "_ctl0_uccTabPages_gridLicenseDetails", "0" } }, "OnDeleteDetail", "_ctl0_uccTabPages_gridLicenseDetails");
			Assert.Equal("You may not delete Kitchen equipment details.", b.ValidationMessages.Values.Single());
			SignIn("clerk");
			VisualApplet c = View(key, "Rule_swpLicenseDetails");
			AppletHost.Post(c, new Hashtable { { "_ctl0_uccTabPages_gridLicenseDetails", "0" } }, "OnDeleteDetail", "_ctl0_uccTabPages_gridLicenseDetails");
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM LicenseDetail"));
			Assert.Empty(c.Messages);
		}

		/// <summary>A FOOD licence with a Kitchen equipment detail (key 2) and a Seating capacity one (key 3), and the
		/// limited user signed in, who may delete the first but not the second.</summary>
		internal static int TwoDetailsOnlyOneDeletable()
		{
			int key = AddLicenseRow("TL-1001", 3, "PENDING", 5);
			// Detail keys 2 and 3 are set explicitly so that the grid order and the assertions
			// below can rely on them.
			DataStore.Execute("INSERT INTO LicenseDetail (LicenseDetailKey, TradeLicense, LicenseDetailType) VALUES (2, @p0, 3), (3, @p0, 2)", key);
			DataStore.Execute("INSERT INTO AccessRight (UserName, RightPath) VALUES ('limited', 'CDR/Trade License/Status Codes/License Detail/Delete/Status/PENDING')");
			// Access item 2002 is repointed at a Seating capacity view path.
			DataStore.Execute("UPDATE AccessItem SET Path = 'CDR/Trade License/Detail Types/Seating capacity/View' WHERE AccessId = 2002");
			SignIn("limited");
			return key;
		}

		[Fact]
		public void OfTwoDetailsDeletedOnlyTheOneTheUserMayDeleteGoes()
		{
			VisualApplet a = View(TwoDetailsOnlyOneDeletable(), "Rule_swpLicenseDetails");

			// "0,1" selects both grid rows in one delete.
			AppletHost.Post(a, new Hashtable { { "_ctl0_uccTabPages_gridLicenseDetails", "0,1" } }, "OnDeleteDetail", "_ctl0_uccTabPages_gridLicenseDetails");

			// Only key 3, Seating capacity, survives; key 2 is deleted.
			Assert.Equal("3", DataStore.Scalar("SELECT group_concat(LicenseDetailKey) FROM LicenseDetail"));
			Assert.Equal("You may not delete Seating capacity details.", a.ValidationMessages.Values.Single());
			// The grid is reloaded after the partial delete and shows only the surviving row.
			Assert.Equal(new[] { "Seating capacity" }, Grid(a, "gridLicenseDetails").Table.Rows.Cast<DataRow>().Select(r => (string)r["LicenseDetail.LicenseDetailType.Description"]));
		}

		[Fact]
		public void AnEmployeeIsAddedAndAnExpiredOneRefused()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet a = View(key, "Rule_swpJobDescription");
			LicenseViewerTests.Click(a, "Rule_swpEmployees", "_ctl0_uccTabPages_tpgEmployees");
			// The cell for a new row's employee ID is named as grid id + "$new$" + column.
			const string field = "_ctl0_uccTabPages_gEmployees$new$gcEmpID";

			// An empty value opens the employee popup; row 0 of the popup fills the cell with
			// E100.
			AppletHost.Post(a, new Hashtable { { field, "" } }, "OnEmployeePopup", field);
			VisualApplet popup = Show();
			Post(popup, "OnSelect", "_ctl0_SearchEdit_gEmployeePopup", "0");
			Assert.Equal("E100", a.GetControlValue(field));
			AppletHost.Post(a, new Hashtable { { field, "E100" }, { "_ctl0_uccTabPages_gEmployees", "" } }, "AddGridRows", "_ctl0_uccTabPages_gEmployees");
			// E300 must be refused; its message is keyed as grid id + "!" + column.
			AppletHost.Post(a, new Hashtable { { field, "E300" }, { "_ctl0_uccTabPages_gEmployees", "" } }, "AddGridRows", "_ctl0_uccTabPages_gEmployees");

			Assert.Equal("Invalid Employee", a.ValidationMessages["_ctl0_uccTabPages_gEmployees!gcEmpID"]);
			Assert.Equal(new[] { "E100" }, Grid(a, "gEmployees").Table.Rows.Cast<DataRow>().Select(r => (string)r["LicenseEmployee.Employee.EmployeeID"]));
		}

		[Fact]
		public void AnAttachmentIsAddedAndDeleted()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			// Attachments hang off an application, so the licence is linked to application key 2
			// first.
			DataStore.Execute("INSERT INTO Application (ApplicationKey) VALUES (2)");
			DataStore.Execute("UPDATE TradeLicense SET Application = 2 WHERE TradeLicenseKey = @p0", key);
			VisualApplet a = View(key, "Rule_swpAttachments");
			const string ctl = "_ctl0_uccTabPages_AttachmentsCtl1";

			AppletHost.Post(a, new Hashtable { { ctl + "$file", "plan.pdf" }, { ctl + "$description", "Floor plan" } }, "AddAttachment", ctl);
			// A file may be added without a description.
			AppletHost.Post(a, new Hashtable { { ctl + "$file", "sign.pdf" } }, "AddAttachment", ctl);
			const string files = "SELECT group_concat(a.FileName) FROM ApplicationAttachment l JOIN Attachment a ON a.AttachmentKey = l.Attachment WHERE l.Application = 2";
			Assert.Equal("plan.pdf,sign.pdf", DataStore.Scalar(files));

			// Nothing checked deletes nothing (the first file's link key is the application's key); the checked file goes.
			AppletHost.Post(a, new Hashtable(), "DeleteAttachment", ctl);
			Assert.Equal("plan.pdf,sign.pdf", DataStore.Scalar(files));
			// "3" is the second link's key, so sign.pdf goes and plan.pdf stays.
			AppletHost.Post(a, new Hashtable { { ctl, "3" } }, "DeleteAttachment", ctl);
			Assert.Equal("plan.pdf", DataStore.Scalar(files));
		}
	}
}
