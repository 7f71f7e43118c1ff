// Stand-in for the platform's Welririx.Resources.IContact: a person or company in the contact directory.
using Welririx.Core.Business;

namespace Welririx.Resources
{
	public interface IContact : IComponent
	{
		int ContactKey { get; set; }
		IIdentity Identity { get; }
	}
}
