// Stand-in for the platform's Welririx.Core.Business.IReadOnlyComponent (interface): called members only.
using System;

namespace Welririx.Core.Business
{
	public interface IReadOnlyComponent : IComponent
	{
		Result Load();
	}
}
