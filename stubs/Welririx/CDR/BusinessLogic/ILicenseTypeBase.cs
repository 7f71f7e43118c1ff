// Stand-in for the platform's Welririx.CDR.BusinessLogic.ILicenseTypeBase (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.BusinessLogic
{
	public interface ILicenseTypeBase : IComponent
	{
		string LicenseType { get; set; }
		int LicenseTypeKey { get; set; }
	}
}
