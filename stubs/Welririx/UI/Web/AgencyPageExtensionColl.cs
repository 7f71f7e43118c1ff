// Stand-in for the platform's Welririx.UI.Web.AgencyPageExtensionColl (class): called members only.
using System.Collections;
using System;

namespace Welririx.UI.Web
{
	public class AgencyPageExtensionColl
	{
		public virtual IEnumerator GetEnumerator()
		{
			throw new NotImplementedException();
		}
	}
}
