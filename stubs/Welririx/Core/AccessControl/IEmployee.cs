// Stand-in for the platform's Welririx.Core.AccessControl.IEmployee: an employee as the module reads it.
using System;
using Welririx.Core.Business;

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
