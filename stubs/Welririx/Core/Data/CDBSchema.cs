// Stand-in for the platform's Welririx.Core.Data.CDBSchema: the entities a search joins, by common ID (the store
// joins a filter's references by their common IDs).
using System.Collections.Generic;

namespace Welririx.Core.Data
{
	public class CDBSchema
	{
		private readonly List<string> commonIds = new List<string>();

		public List<string> CommonIDs { get { return commonIds; } }
	}
}
