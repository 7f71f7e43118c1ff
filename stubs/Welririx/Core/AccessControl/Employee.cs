// Stand-in for the platform's employees (Welririx.Core.AccessControl.Employee): an employee ID, whether the
// employee is a supervisor, and the hire and expiry dates.
using Welririx.Core.Business;
using System;

namespace Welririx.Core.AccessControl
{
	[ComponentTable("Employee", "EmployeeID")]
	public class Employee : Component, IEmployee
	{
		public string EmployeeID { get; set; }
		public string Name { get; set; }
		public bool IsSupervisor { get; set; }
		public DateTime HireDate { get; set; }
		public DateTime ExpireDate { get; set; }

		/// <summary>The employee, by ID.</summary>
		public override Result Load()
		{
			return LoadByKey();
		}
	}
}
