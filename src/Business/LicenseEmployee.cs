using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// An employee working under a licence.
	/// </summary>
	public class LicenseEmployee : Component, ILicenseEmployee
	{
		public int LicenseEmployeeKey { get; set; }
		public ITradeLicense TradeLicense { get; set; }
		public IEmployee Employee { get; set; }
	}

	/// <summary>
	/// The employees of a licence.
	/// </summary>
	public class LicenseEmployeeCollection : ComponentCollection
	{
	}
}
