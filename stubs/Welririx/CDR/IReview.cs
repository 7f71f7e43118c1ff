// Stand-in for the platform's Welririx.CDR.IReview: a review of an application (here a licence), with its result.
using Welririx.Core.Business;

namespace Welririx.CDR
{
	public interface IReview : IComponent
	{
		IComponentCode ReviewResult { get; }
	}
}
