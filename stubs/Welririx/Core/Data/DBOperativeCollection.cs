// Stand-in for the platform's Welririx.Core.Data.DBOperativeCollection: the conditions of a filter, joined by AND.
using System.Collections;

namespace Welririx.Core.Data
{
	public class DBOperativeCollection : IEnumerable
	{
		private readonly ArrayList items = new ArrayList();

		public DBOperativeCollection()
		{
		}
		public virtual int Count { get { return items.Count; } }
		public virtual DBOperative this[int index] { get { return (DBOperative)items[index]; } }
		public virtual void Add(object operative)
		{
			items.Add(operative);
		}
		public virtual void RemoveAt(int index)
		{
			items.RemoveAt(index);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
