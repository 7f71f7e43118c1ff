using System;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class ReviewTests : TestSite
	{
		private static int AddReviewRow(int license, string type)
		{
			DataStore.Execute("INSERT INTO Review (CommonApplication, ReviewType) VALUES (@p0, @p1)", license, type);
			return Convert.ToInt32(DataStore.Scalar("SELECT MAX(ReviewKey) FROM Review"));
		}

		[Fact]
		public void AReviewCreatedForALicenceGetsItsResultRecorded()
		{
			int license = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			VisualApplet create = AppletHost.Start("Welririx.CDR.TradeLicense.CreateTradeReviewApplet", "TL-1001");
			Assert.Equal("TL-1001", Show().GetControlValue("ebLicenseNumber"));

			Post(create, "OnSave", "_ctl0_ebReviewType", "Site plan", "_ctl0_ebAssignedTo", "E200");

			int review = Convert.ToInt32(DataStore.Scalar("SELECT ReviewKey FROM Review WHERE CommonApplication = @p0 AND ReviewType = 'Site plan'", license));
			VisualApplet record = AppletHost.Start("Welririx.CDR.TradeLicense.TradeReviewRecordResultApplet", review);
			Show();
			Post(record, "OnRecordResults", "_ctl0_ddbReviewResult", "APPROVED");

			Assert.Null(AppletHost.Active);
			Assert.Equal("APPROVED", DataStore.Scalar("SELECT ReviewResult FROM Review WHERE ReviewKey = @p0", review));
		}

		[Fact]
		public void ResultsOfSeveralInspectionsAreRecordedAtOnce()
		{
			int license = AddLicenseRow("TL-1001", 3, "PENDING", 6);
			VisualApplet create = AppletHost.Start("Welririx.CDR.TradeLicense.CreateTradeInspectionApplet", "TL-1001");
			Show();
			Post(create, "OnSave", "_ctl0_ebInspectionType", "Health");
			create = AppletHost.Start("Welririx.CDR.TradeLicense.CreateTradeInspectionApplet", "TL-1001");
			Show();
			Post(create, "OnSave", "_ctl0_ebInspectionType", "Fire");
			int[] keys = { 2, 3 };

			VisualApplet record = AppletHost.Start("Welririx.CDR.TradeLicense.TradeInspectionRecordResultGroupApplet", (object)keys);
			Show();
			Post(record, "OnRecordResults", "_ctl0_ddbInspectionResult", "PASSED");

			Assert.Equal(2L, DataStore.Scalar("SELECT COUNT(*) FROM Inspection WHERE CommonApplication = @p0 AND InspectionResult = 'PASSED'", license));
		}

		[Fact]
		public void RecordingFromTheLicenceReviewListNeedsACheckedRow()
		{
			int license = AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddReviewRow(license, "Site plan");
			int second = AddReviewRow(license, "Signage");
			VisualApplet record = AppletHost.Start("Welririx.CDR.TradeLicense.TradeReviewRecordResultSearchApplet", license);
			Show();

			Post(record, "OnRecordResults", "_ctl0_ddbReviewResult", "DENIED");
			Assert.Contains("Select one or more rows in the list first.", record.Messages);

			Post(record, "OnRecordResults", "_ctl0_ddbReviewResult", "DENIED", "_ctl0_gReviews", "1");
			Assert.Equal(1L, DataStore.Scalar("SELECT COUNT(*) FROM Review WHERE ReviewResult = 'DENIED'"));
			Assert.Equal("DENIED", DataStore.Scalar("SELECT ReviewResult FROM Review WHERE ReviewKey = @p0", second));
		}
	}
}
