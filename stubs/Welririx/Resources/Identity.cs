// Stand-in for the platform's contact identities (Welririx.Resources.Identity): names and contractor number.
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
	public class Identity : Component, IIdentity
	{
		public int IdentityKey { get; set; }
		public string LastName { get; set; }
		public string FirstName { get; set; }
		public string CompanyName { get; set; }
		public string ContractorId { get; set; }

		/// <summary>Stores a new identity.</summary>
		internal Result Add()
		{
			IdentityKey = 1;
			return Insert();
		}

		public string FullName
		{
			get { return (FirstName + " " + LastName).Trim() + (CompanyName.Length > 0 ? " (" + CompanyName + ")" : ""); }
		}
	}
}
