// Stand-in for the platform's Welririx.CDR.ICommonApplication: an application of any CDR product, with its
// applicants (contact links) and its type.
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR
{
	public interface ICommonApplication : IComponent
	{
		IApplication Application { get; }
		ICommonApplicationType CommonApplicationType { get; }
		ICommonApplicantCollection ContactLinks { get; }
		Result GetPrimaryApplicant(ref ICommonApplicant oPrimary);
	}
}
