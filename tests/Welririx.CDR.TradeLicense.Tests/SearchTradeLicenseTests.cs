/*
 * Tests the standalone trade licence search applet. A search posts criteria from the search edit
 * control, the results land in a grid, and their licence numbers are compared in sorted order. A
 * search also switches the page to its List tab.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.CDR.TradeLicense.Tests
{
	public class SearchTradeLicenseTests : TestSite
	{
		private const string Grid = "_ctl0_SearchEdit_gdSearch";

		/// <summary>
		/// Sorts the numbers so the assertions do not depend on the grid's row order.
		/// </summary>
		private static List<string> Numbers(VisualApplet a)
		{
			GridState g = (GridState)a.GetControlValue(Grid);
			return g.Table.Rows.Cast<DataRow>().Select(r => (string)r["TradeLicense.LicenseNumber"]).OrderBy(n => n).ToList();
		}

		[Fact]
		public void SearchByPartOfTheNumberListsTheMatchingLicencesAndTurnsToTheList()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			AddLicenseRow("TL-2001", 2, "ACTIVE", 4);
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Assert.Equal("/SearchTradeLicenses.ascx", Show().ViewPage);

			// A fragment from the middle of the number is enough: 100 finds TL-1001 and TL-1002
			// but not TL-2001.
			Post(a, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "100");

			Assert.Equal(new[] { "TL-1001", "TL-1002" }, Numbers(a));
			Assert.Contains(a.Commands, c => c is CmdSetCurrentTab && ((CmdSetCurrentTab)c).Tab == "List");
		}

		[Fact]
		public void CriteriaThroughReferencesFilterTheRows()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 3, "PENDING", 5);
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();

			// Type and milestone codes are matched through the licence's references, and only
			// TL-1002 is both FOOD and APPLIED.
			Post(a, "PerformSearch", "_ctl0_SearchEdit_ebApplType", "FOOD", "_ctl0_SearchEdit_ebProcessState", "APPLIED");

			Assert.Equal(new[] { "TL-1002" }, Numbers(a));
		}

		[Fact]
		public void LicencesInAStatusTheUserMayNotLookUpAreLeftOut()
		{
			AddLicenseRow("TL-1001", 2, "ACTIVE", 4);
			AddLicenseRow("TL-1002", 2, "SUSPENDED", 4);
			// The limited user may not look up the SUSPENDED licence, so it is left out even
			// though its number matches.
			SignIn("limited");
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();

			Post(a, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL");

			Assert.Equal(new[] { "TL-1001" }, Numbers(a));
		}

		[Fact]
		public void ClearEmptiesTheForm()
		{
			VisualApplet a = AppletHost.Start("Welririx.CDR.TradeLicense.SearchTradeLicenseApplet");
			Show();
			Post(a, "PerformSearch", "_ctl0_SearchEdit_ebApNumber", "TL");

			// Clear empties the number box even after a search has run.
			Post(a, "OnClickClear");

			Assert.Equal("", a.GetControlValue("_ctl0_SearchEdit_ebApNumber"));
		}
	}
}
