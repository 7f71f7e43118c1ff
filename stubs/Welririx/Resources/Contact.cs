// Stand-in for the platform's contact directory (Welririx.Resources.Contact): a contact row that refers to its
// identity (name, company, contractor number).
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Resources
{
	public class Contact : Component, IContact
	{
		public int ContactKey { get; set; }
		public IIdentity Identity { get; set; }
		public string Phone { get; set; }
		public string Email { get; set; }
		public string Address { get; set; }

		/// <summary>Stores a new contact with its identity.</summary>
		public Result Add()
		{
			Identity identity = (Identity)Identity;
			Result res = identity.Add();
			if (res.IsSuccess)
			{
				ContactKey = 1;
				res = Insert();
			}
			return res;
		}

		public override string ToString()
		{
			Identity i = Identity as Identity;
			return i == null ? "" : i.FullName;
		}
	}
}
