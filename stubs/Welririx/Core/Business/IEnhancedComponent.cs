// Stand-in for the platform's Welririx.Core.Business.IEnhancedComponent (interface): called members only.
using System;

namespace Welririx.Core.Business
{
	public interface IEnhancedComponent : IComponent
	{
		object ChildProperty { get; set; }
		string MonikerName { get; }
		object ParentProperty { get; set; }
		Result CopyFrom(IEnhancedComponent enhancedComponent);
	}
}
