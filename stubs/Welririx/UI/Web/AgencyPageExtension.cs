// Stand-in for the platform's Welririx.UI.Web.AgencyPageExtension (class): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.UI.Web
{
	public class AgencyPageExtension
	{
		public virtual IComponent ParentComponent { get; set; }
	}
}
