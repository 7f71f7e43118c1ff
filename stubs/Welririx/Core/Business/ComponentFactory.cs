// Stand-in for the platform's Welririx.Core.Business.ComponentFactory (class): called members only.
using System;

namespace Welririx.Core.Business
{
	public class ComponentFactory
	{
		public virtual object Name { get; set; }
	}
}
