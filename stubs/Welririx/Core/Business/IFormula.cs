// Stand-in for the platform's Welririx.Core.Business.IFormula (interface): called members only.
using System;

namespace Welririx.Core.Business
{
	public interface IFormula : IComponent
	{
		int HandlerKey { get; }
	}
}
