// Stand-in for the platform's Welririx.CDR.ICommonApplicant: an applicant of a CDR application.
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.CDR
{
	public interface ICommonApplicant : IComponent
	{
		ICommonApplication CommonApplication { get; set; }
		IContact Contact { get; }
		bool IsPrimary { get; set; }
		bool IsRespAccountHolder { get; set; }
		/// <summary>The applicant's key.</summary>
		new int PrimaryKey { get; set; }
		bool CompareApplicant(ICommonApplicant other);
	}
}
