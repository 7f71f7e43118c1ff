// Stand-in for the platform's component list of an applet (CompList): its components by ID. Control binds
// ("TradeLicense.LicenseType.LicenseType") start with one of these IDs.
using System.Collections;

namespace Welririx.Core.Business
{
	public class ComponentList : IEnumerable
	{
		private readonly Hashtable items = new Hashtable();

		public virtual T GetById<T>(string id)
		{
			object o = items[id];
			return o is T ? (T)o : default(T);
		}
		public virtual object GetByID(string id)
		{
			return id == null ? null : items[id];
		}
		/// <summary>(ID, component), (component, ID), or (class name, ID), which creates the component for the signed-in user.</summary>
		public virtual void Add(object first, object second)
		{
			string firstName = first as string;
			string secondName = second as string;
			if (firstName != null && secondName != null)
			{
				items[secondName] = ServerApplication.NewComponent(firstName, null, Welririx.UI.Web.AppletHost.CurrentUser);
			}
			else if (firstName != null)
			{
				items[firstName] = second;
			}
			else
			{
				items[secondName] = first;
			}
		}
		/// <summary>Reserves an ID with no component yet.</summary>
		public virtual void Add(string id)
		{
			items[id] = null;
		}
		public virtual void Clear()
		{
			items.Clear();
		}
		public virtual void RemoveByID(string id)
		{
			items.Remove(id);
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
