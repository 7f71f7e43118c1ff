// Stand-in for the platform's Welririx.UI.Web.VisualDelegateCollection: the child applets of an applet.
using System.Collections;
using System.Collections.Generic;

namespace Welririx.UI.Web
{
	public class VisualDelegateCollection : IEnumerable
	{
		private readonly List<VisualDelegate> items = new List<VisualDelegate>();

		public VisualDelegateCollection()
		{
		}
		public virtual void Add(VisualDelegate child)
		{
			items.Add(child);
		}
		public void Remove(int appletID)
		{
			items.RemoveAll(d => d.AppletID == appletID);
		}
		public VisualDelegate[] ToArray()
		{
			return items.ToArray();
		}
		public virtual IEnumerator GetEnumerator()
		{
			return items.ToArray().GetEnumerator();
		}
		public virtual int Count { get { return items.Count; } }
	}
}
