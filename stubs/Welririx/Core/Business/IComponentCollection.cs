// Stand-in for the platform's Welririx.Core.Business.IComponentCollection: a loadable list of components.
using System.Collections;

namespace Welririx.Core.Business
{
	public interface IComponentCollection : IEnumerable
	{
		int Count { get; }
		Result Load();
		Result Add(IComponent item);
		Result Clear();
	}
}
