// Stand-in for the platform's Welririx.Core.Business.IComponentCode (interface): called members only.
using System;

namespace Welririx.Core.Business
{
	public interface IComponentCode : IComponent
	{
		string Code { get; set; }
	}
}
