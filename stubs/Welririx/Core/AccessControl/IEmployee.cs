// Stand-in for the platform's Welririx.Core.AccessControl.IEmployee: an employee as the module reads it.
using Welririx.Core.Business;
using System;

namespace Welririx.Core.AccessControl
{
	public interface IEmployee : IComponent
	{
		string EmployeeID { get; set; }
		DateTime ExpireDate { get; }
		bool IsSupervisor { get; }
		DateTime HireDate { get; }
	}
}
