/*
 * Exercises periodic inspection schedules from the inspections tab of the trade licence viewer. A
 * schedule edit applet is opened from the tab and saved with form values. The test then checks the
 * viewer's grid and the PeriodicInspectionSchedule and TimeSchedule rows. Saving hands control
 * back to the viewer applet, so later posts go to the viewer rather than to the edit applet.
 */
using System.Collections;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class InspectionScheduleTests : TestSite
	{
		private const string Schedules = "_ctl0_uccTabPages_gInspectionSchedules";
		/// <summary>
		/// Starting date box inside the nested time schedule control; dates are posted as
		/// month/day/year and read back as text timestamps.
		/// </summary>
		private const string StartingDate = "_ctl0_UserControlContainer1_ebStartingDate";

		/// <summary>
		/// Opens the licence viewer on the key, selects its inspections tab and returns the viewer
		/// applet.
		/// </summary>
		private static VisualApplet InspectionsTab(int key)
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", key);
			Show();
			return LicenseViewerTests.Click(a, "Rule_swpInspections", "_ctl0_uccTabPages_tpgInspections");
		}

		[Fact]
		public void AScheduleIsAddedThenItsStartMovedWhichMovesItsNextDate()
		{
			int key = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet viewer = InspectionsTab(key);
			VisualApplet edit = Post(viewer, "OnAddInspectionSchedule");
			Assert.Equal("/TradeInformationViewerScheduleEdit.aspx", edit.ViewPage);

			// A six-month interval starting on 03/01/2025; the first next-scheduled date equals
			// that starting date.
			Post(edit, "OnSaveInspectionSchedule", "_ctl0_ebInspectionType", "FIRE", "_ctl0_ebAssignTo", "E200", StartingDate, "03/01/2025",
				"_ctl0_UserControlContainer1_ebInterval", "6", "_ctl0_UserControlContainer1_ddbFrequency", "Months");

			Assert.Same(viewer, AppletHost.Active);
			Assert.Equal("FIRE", ((Welririx.UI.Web.Controls.GridState)viewer.GetControlValue(Schedules)).Table.Rows[0]["PeriodicInspectionSchedule.InspectionType.Code"]);
			Assert.Equal(new object[] { 2L, 2L, "E200", "2025-03-01 00:00:00" },
				DataStore.Query("SELECT InspectionType, PeriodicInspectionScheduleSetup, AssignedTo, NextScheduled FROM PeriodicInspectionSchedule").Rows[0].ItemArray);
			Assert.Equal(6L, DataStore.Scalar("SELECT Interval FROM TimeSchedule WHERE Frequency = 'Months'"));

			// Row 0 of the schedule grid is checked, and the edit handler opens the same edit page
			// for it.
			edit = AppletHost.Post(viewer, new Hashtable { { Schedules, "0" } }, "OnEditInspectionSchedule", Schedules);
			// Only the starting date is posted, and both the schedule's next date and the time
			// schedule's start move to it.
			Post(edit, "OnSaveInspectionSchedule", StartingDate, "04/15/2025");

			Assert.Equal("2025-04-15 00:00:00", DataStore.Scalar("SELECT NextScheduled FROM PeriodicInspectionSchedule"));
			Assert.Equal("2025-04-15 00:00:00", DataStore.Scalar("SELECT StartingDate FROM TimeSchedule"));
		}

		[Fact]
		public void AnInspectionTypeNotSetUpForTheLicenceTypeIsRefused()
		{
			// Licence type 3 has no schedule setup for FIRE, so the save fails on the type field
			// and stores nothing.
			int key = AddLicenseRow("TL-1001", 3, "ACTIVE", 7);
			VisualApplet edit = Post(InspectionsTab(key), "OnAddInspectionSchedule");

			Post(edit, "OnSaveInspectionSchedule", "_ctl0_ebInspectionType", "FIRE", StartingDate, "03/01/2025");

			Assert.Equal("No Periodic Inspection Schedule defined for this inspection type", edit.ValidationMessages["_ctl0_ebInspectionType"]);
			Assert.Equal(0L, DataStore.Scalar("SELECT COUNT(*) FROM PeriodicInspectionSchedule"));
		}
	}
}
