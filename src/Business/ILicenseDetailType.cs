/*
 * A detail type, read-only here; LicenseDetailType counts it as effective from its effective date
 * until before its expiry, and an unset date leaves that side open.
 */
using Welririx.Core.AccessControl;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseDetailType : IComponent
	{
		IFormula AddOnConditionFormula { get; }
		ILicenseProcessState AddOnProcessState { get; }
		bool IsEffective { get; }
		bool IsShownInStartLicense { get; }
		int LicenseDetailTypeKey { get; set; }
		IAccessItem AccessItem { get; }
		string ClassName { get; }
		string Description { get; }
	}
}
