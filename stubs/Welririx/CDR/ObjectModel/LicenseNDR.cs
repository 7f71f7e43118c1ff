// Stand-in for the platform's Welririx.CDR.ObjectModel.LicenseNDR: the table of licences published to the licence
// register.
namespace Welririx.CDR.ObjectModel
{
	public class LicenseNDR
	{
		public const string LICENSE_NDR_TABLE = "LicenseNDR";
	}
}
