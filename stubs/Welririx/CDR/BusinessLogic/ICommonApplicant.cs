// Stand-in for the platform's Welririx.CDR.BusinessLogic.ICommonApplicant: an applicant as the CDR business
// logic reads it.
namespace Welririx.CDR.BusinessLogic
{
	public interface ICommonApplicant : Welririx.CDR.ICommonApplicant
	{
	}
}
