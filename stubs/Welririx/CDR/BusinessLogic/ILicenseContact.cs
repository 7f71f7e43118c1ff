// Stand-in for the platform's Welririx.CDR.BusinessLogic.ILicenseContact: a licence contact as the CDR business
// logic reads it.
namespace Welririx.CDR.BusinessLogic
{
	public interface ILicenseContact : ICommonApplicant
	{
		int ApplicantKey { get; set; }
		bool IsLicensee { get; set; }
	}
}
