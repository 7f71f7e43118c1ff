// Stand-in for the platform's Welririx.Resources.IIdentity: the name and contractor number of a contact.
using Welririx.Core.Business;

namespace Welririx.Resources
{
	public interface IIdentity : IComponent
	{
		int IdentityKey { get; }
		string LastName { get; set; }
		string FirstName { get; set; }
		string ContractorId { get; set; }
	}
}
