// Stand-in for the platform's Welririx.Core.AccessControl.IAccessItem (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.Core.AccessControl
{
	public interface IAccessItem : IComponent
	{
		int AccessId { get; }
	}
}
