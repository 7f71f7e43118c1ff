// Stand-in for the platform's employee look-up (Welririx.Resources.EmployeePopupIDApplet): lists the employees
// (by name) and closes with the checked one, whose key is its employee ID.
using Welririx.Core;
using Welririx.Search;

namespace Welririx.Resources
{
	public class EmployeePopupIDApplet : SearchApplet
	{
		public EmployeePopupIDApplet()
		{
			DefaultTitle = "Employees";
		}

		/// <summary>Opens the look-up (modal or not), listing every employee.</summary>
		public Result InitView(bool modal)
		{
			return InitView(modal, PagePath + "/EmployeePopupID.ascx");
		}

		protected override Result InitialLoad()
		{
			Result res = base.InitialLoad();
			res += PerformSearch();
			return res;
		}
	}
}
